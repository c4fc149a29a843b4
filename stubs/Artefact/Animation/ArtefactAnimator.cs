// Small working replacement for Artefact.Animation, written for this project: starts eases and drives them with
// a DispatcherTimer on the calling (UI) thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace Artefact.Animation
{
    public static class ArtefactAnimator
    {
        private static readonly List<EaseObject> running = new List<EaseObject>();
        private static DispatcherTimer timer;

        /// <summary>
        /// Eases the named property (a string) or properties (an array) of target to values (one value or an array
        /// of values) within seconds, after delay seconds.
        /// </summary>
        public static EaseObject AddEase(object target, object properties, object values, double seconds, PercentHandler ease = null, double delay = 0)
        {
            var names = (properties as object[] ?? new[] { properties }).Select(p => p.ToString().ToLowerInvariant()).ToArray();
            var ends = (values as object[] ?? new[] { values }).Select(Convert.ToDouble).ToArray();
            var easeObject = new EaseObject(target, names, ends, seconds, ease ?? AnimationTransitions.Linear, delay);

            foreach (var other in running.Where(e => ReferenceEquals(e.Target, target)))
            {
                foreach (var name in names)
                {
                    other.Release(name);
                }
            }

            running.Add(easeObject);
            if (timer == null)
            {
                timer = new DispatcherTimer(TimeSpan.FromMilliseconds(15), DispatcherPriority.Render, OnTick, Dispatcher.CurrentDispatcher);
            }

            timer.Start();
            return easeObject;
        }

        private static void OnTick(object sender, EventArgs e)
        {
            var now = DateTime.Now;
            foreach (var easeObject in running.ToList())
            {
                if (easeObject.Step(now))
                {
                    running.Remove(easeObject);
                }
            }

            if (running.Count == 0)
            {
                timer.Stop();
            }
        }
    }
}
