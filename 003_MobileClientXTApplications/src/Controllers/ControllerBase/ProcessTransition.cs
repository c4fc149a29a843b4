/*
 * Holds what one process step needs: the view to show, an optional heading, a function to run and
 * the commands tied to swipe gestures. The constructor fills the first three. SetSwipeCommand
 * builds up the swipe table one entry at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    public class ProcessTransition
    {
        protected object targetView;
        protected string targetTitle;
        private static Func<Object, Object> aos;

        public Dictionary<SwipeFunction, ICommand> SwipeCommands { get; set; }

        public ProcessTransition(object targetView, string processHeading = null, Func<object, object> execute = null)
        {
            this.targetView = targetView;
            this.targetTitle = processHeading;
            // Without a function, Execute ignores its argument and returns null, so callers can
            // invoke it without a null check.
            this.Execute = execute ?? new Func<object, object>(a => null);
        }

        public object TargetView { get { return this.targetView;} set { targetView = value;} }
        public string ProcessHeading { get { return this.targetTitle;} set { targetTitle = value;} }
        public Func<object, object> Execute { get; set; }

        public void SetSwipeCommand(SwipeFunction swipeFunction, ICommand attachedFunction, bool reset=false)
        {
            // The table is created on first use, and also when reset is true, which drops every
            // earlier entry.
            if (SwipeCommands == null|| reset)
            {
                this.SwipeCommands = new Dictionary<SwipeFunction, ICommand>();    
            }
            // Removing before adding replaces an existing command for the same gesture, where Add
            // alone would throw on the duplicate key.
            if (SwipeCommands.ContainsKey(swipeFunction))
            {
                SwipeCommands.Remove(swipeFunction);
            }
            SwipeCommands.Add(swipeFunction, attachedFunction);
        }
    }
}
