/*
 * Holds what a frame view binds to while it shows one process step at a time: the current Betrieb,
 * a step title, the step's view object and five swipe commands. Each property raises a change
 * notification so the view can rebind. Every setter except CurrentBetrieb skips the notification
 * when the new value equals the old one, by reference or by string equality. The animation methods
 * only forward to the view, which performs the fade and slide effects; the view model keeps no
 * animation state of its own.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels
{
    [Export]
    public class ProcessFrameViewModel : ViewModel<IProcessFrameView>
    {
        private Betrieb currentBetrieb;
        private string processStepTitle;
        private object currentProcessStepView;
        private ICommand swipeNext;
        private ICommand swipeBack;
        private ICommand swipeUp;
        private ICommand swipeDown;
        private ICommand swipePinch;

        [ImportingConstructor]
        public ProcessFrameViewModel(IProcessFrameView view)
            : base(view)
        {
            // Starts as an empty string rather than null, so a bound title shows blank text until
            // a step sets one.
            processStepTitle = "";
        }
        public Betrieb CurrentBetrieb
        {
            get { return currentBetrieb; }
            // Raises the notification on every assignment, even when the same Betrieb is assigned
            // again.
            set { currentBetrieb = value; RaisePropertyChanged("CurrentBetrieb"); }
        }


        public string ProcessStepTitle
        {
            get { return processStepTitle; }
            set
            {
                if (processStepTitle != value)
                {
                    processStepTitle = value;
                    RaisePropertyChanged("ProcessStepTitle");
                }
            }
        }

        public object CurrentProcessStepView
        {
            get { return currentProcessStepView; }
            set
            {
                // Compares by reference, so assigning a different view object, even one of the
                // same kind, still notifies.
                if (currentProcessStepView != value)
                {
                    currentProcessStepView = value;
                    RaisePropertyChanged("CurrentProcessStepView");
                }
            }
        }

        public ICommand SwipeNext
        {
            get { return swipeNext; }
            set
            {
                if (swipeNext != value)
                {
                    swipeNext = value;
                    RaisePropertyChanged("SwipeNext");
                }
            }
        }

        public ICommand SwipeBack
        {
            get { return swipeBack; }
            set
            {
                if (swipeBack != value)
                {
                    swipeBack = value;
                    RaisePropertyChanged("SwipeBack");
                }
            }
        }

        public ICommand SwipeUp
        {
            get { return swipeUp; }
            set
            {
                if (swipeUp != value)
                {
                    swipeUp = value;
                    RaisePropertyChanged("SwipeUp");
                }
            }
        }

        public ICommand SwipeDown
        {
            get { return swipeDown; }
            set
            {
                if (swipeDown != value)
                {
                    swipeDown = value;
                    RaisePropertyChanged("SwipeDown");
                }
            }
        }

        public ICommand SwipePinch
        {
            get { return swipePinch; }
            set
            {
                if (swipePinch != value)
                {
                    swipePinch = value;
                    RaisePropertyChanged("SwipePinch");
                }
            }
        }

        /// <summary>
        /// Clears the backing fields directly instead of going through the setters, so no
        /// notification is raised and a bound view keeps the command it last read until one of
        /// these properties is set again.
        /// </summary>
        public void ResetSwipes()
        {
            swipeNext = null;
            swipeBack = null;
            swipeUp = null;
            swipeDown = null;
            swipePinch = null;
        }


        #region Animation

        /// <summary>
        /// Each animation method makes exactly one call on the view; pairing an out-animation with
        /// the matching in-animation is left to the caller.
        /// </summary>
        public void FadeOutCurrentProcessStep()
        {
            ViewCore.FadeOut();
        }

        public void FadeInNextProcessStep()
        {
            ViewCore.FadeIn();
        }

        public void SlideOutCurrentProcessStepToTheLeft()
        {
            ViewCore.FadeOutHorizontal();
        }

        public void SlideInNextProcessStep()
        {
            ViewCore.FadeInHorizontal();
        }

        public void SlideOutCurrentProcessStepToTheRight()
        {
            ViewCore.BackFadeOutHorizontal();
        }

        public void SlideInPreviousProcessStep()
        {
            ViewCore.BackFadeInHorizontal();
        }

        public void SlideOutCurrentProcessStepToTheTop()
        {
            ViewCore.FadeOutTop();
        }

        public void SlideInIntermediateProcessStep()
        {
            ViewCore.FadeInTop();
        }

        #endregion

    }
}
