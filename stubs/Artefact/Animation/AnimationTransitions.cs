// Small working replacement for Artefact.Animation, written for this project: the easing curves the views pick.
// Each maps the elapsed share of the duration (0..1) to the share of the way to the end value.
using System;

namespace Artefact.Animation
{
    public delegate double PercentHandler(double percent);

    public static class AnimationTransitions
    {
        internal static readonly PercentHandler Linear = t => t;

        public static readonly PercentHandler CubicEaseIn = t => t * t * t;

        public static readonly PercentHandler CubicEaseOut = t => Math.Pow(t - 1, 3) + 1;

        public static readonly PercentHandler CubicEaseInOut = t => t < 0.5 ? 4 * t * t * t : Math.Pow(2 * t - 2, 3) / 2 + 1;

        public static readonly PercentHandler QuintEaseOut = t => Math.Pow(t - 1, 5) + 1;

        public static readonly PercentHandler ExpoEaseOut = t => t >= 1 ? 1 : 1 - Math.Pow(2, -10 * t);

        public static readonly PercentHandler CircEaseOut = t => Math.Sqrt(1 - (t - 1) * (t - 1));

        public static readonly PercentHandler BackEaseOut = t =>
        {
            const double overshoot = 1.70158;
            var u = t - 1;
            return u * u * ((overshoot + 1) * u + overshoot) + 1;
        };

        public static readonly PercentHandler BounceEaseOut = t =>
        {
            if (t < 1 / 2.75)
            {
                return 7.5625 * t * t;
            }

            if (t < 2 / 2.75)
            {
                t -= 1.5 / 2.75;
                return 7.5625 * t * t + 0.75;
            }

            if (t < 2.5 / 2.75)
            {
                t -= 2.25 / 2.75;
                return 7.5625 * t * t + 0.9375;
            }

            t -= 2.625 / 2.75;
            return 7.5625 * t * t + 0.984375;
        };
    }
}
