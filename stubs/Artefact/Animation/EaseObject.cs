// Small working replacement for Artefact.Animation, written for this project: one running ease of one or more
// properties of a target. Property names: alpha (UIElement.Opacity), offsetx/offsety (TranslateTransform),
// scalex/scaley (ScaleTransform), marginbottom (FrameworkElement.Margin.Bottom). Complete is raised (percent 1)
// when the ease has reached its end values; a newer ease of the same target property takes that property over,
// and an ease left with no property of its own ends without Complete.
using System;
using System.Windows;
using System.Windows.Media;

namespace Artefact.Animation
{
    public delegate void EaseObjectHandler(EaseObject easeObject, double percent);

    public class EaseObject
    {
        private readonly string[] properties;
        private readonly double[] endValues;
        private readonly double?[] startValues;
        private readonly bool[] released;
        private readonly double seconds;
        private readonly PercentHandler ease;
        private readonly DateTime startTime;

        internal EaseObject(object target, string[] properties, double[] endValues, double seconds, PercentHandler ease, double delay)
        {
            Target = target;
            this.properties = properties;
            this.endValues = endValues;
            this.seconds = seconds;
            this.ease = ease;
            startValues = new double?[properties.Length];
            released = new bool[properties.Length];
            startTime = DateTime.Now.AddSeconds(delay);
        }

        public event EaseObjectHandler Complete;

        internal object Target { get; private set; }

        public EaseObject OnComplete(EaseObjectHandler handler)
        {
            Complete += handler;
            return this;
        }

        /// <summary>Leaves property to a newer ease of the same target.</summary>
        internal void Release(string property)
        {
            var index = Array.IndexOf(properties, property);
            if (index >= 0)
            {
                released[index] = true;
            }
        }

        /// <summary>Moves the properties to where they are at now; returns true when the ease has ended.</summary>
        internal bool Step(DateTime now)
        {
            if (Array.TrueForAll(released, r => r))
            {
                return true;
            }

            if (now < startTime)
            {
                return false;
            }

            var percent = seconds <= 0 ? 1 : Math.Min(1, (now - startTime).TotalSeconds / seconds);
            var progress = percent >= 1 ? 1 : ease(percent);
            for (var i = 0; i < properties.Length; i++)
            {
                if (released[i] || Target == null)
                {
                    continue;
                }

                if (startValues[i] == null)
                {
                    startValues[i] = GetValue(Target, properties[i]);
                }

                SetValue(Target, properties[i], startValues[i].Value + (endValues[i] - startValues[i].Value) * progress);
            }

            if (percent < 1)
            {
                return false;
            }

            Complete?.Invoke(this, 1);
            return true;
        }

        private static double GetValue(object target, string property)
        {
            switch (property)
            {
                case "alpha":
                    return ((UIElement)target).Opacity;
                case "offsetx":
                    return ((TranslateTransform)target).X;
                case "offsety":
                    return ((TranslateTransform)target).Y;
                case "scalex":
                    return ((ScaleTransform)target).ScaleX;
                case "scaley":
                    return ((ScaleTransform)target).ScaleY;
                case "marginbottom":
                    return ((FrameworkElement)target).Margin.Bottom;
                default:
                    throw new ArgumentException("Unknown ease property " + property);
            }
        }

        private static void SetValue(object target, string property, double value)
        {
            switch (property)
            {
                case "alpha":
                    ((UIElement)target).Opacity = value;
                    break;
                case "offsetx":
                    ((TranslateTransform)target).X = value;
                    break;
                case "offsety":
                    ((TranslateTransform)target).Y = value;
                    break;
                case "scalex":
                    ((ScaleTransform)target).ScaleX = value;
                    break;
                case "scaley":
                    ((ScaleTransform)target).ScaleY = value;
                    break;
                case "marginbottom":
                    var element = (FrameworkElement)target;
                    var margin = element.Margin;
                    margin.Bottom = value;
                    element.Margin = margin;
                    break;
                default:
                    throw new ArgumentException("Unknown ease property " + property);
            }
        }
    }
}
