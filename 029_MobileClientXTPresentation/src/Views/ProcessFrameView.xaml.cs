/*
 * Code-behind for the process frame that plays transition storyboards around the step presenter
 * and turns touch gestures into view model commands. Each Fade method starts one storyboard from
 * the view's resources, then keeps calling DispatcherService.Yield until the shared completion
 * flag is set, so it returns only after a Completed event; it then clears the flag for the next
 * call. Two-finger pinches pass their scale to SwipePinch. A finished drag without scaling and
 * longer than 50 on an axis selects SwipeNext, SwipeBack, SwipeUp or SwipeDown by its dominant
 * direction. On load the presenter grows from 0.7 to full scale.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;

using Artefact.Animation;

namespace MobileClientXT.Presentation.Views
{
	/// <summary>
	/// Interaction logic for ProcessFrameView.xaml
	/// </summary>
	[Export(typeof(IProcessFrameView))]
	public partial class ProcessFrameView : IProcessFrameView
	{


		/// <summary>
		/// Animation beim beenden
		/// </summary>
		private Storyboard fadeOutStoryboard;

		private Storyboard fadeInStoryboard;


		private Storyboard fadeOutHorizontalStoryboard;
		private Storyboard fadeInHorizontalStoryboard;
		private Storyboard stepBackFadeOutHorizontalStoryboard;
		private Storyboard stepBackFadeInHorizontalStoryboard;


		private Storyboard topFadeOutStoryboard;
		private Storyboard topFadeInStoryboard;
		/// <summary>
		/// Set by StoryBoardCompleted when any of the eight storyboards finishes, and cleared by
		/// the Fade method that waited on it; all storyboards share this single flag.
		/// </summary>
		private bool animCompleted;

		public ProcessFrameView()
		{
			this.InitializeComponent();
			this.animCompleted = false;
			// Each resource key must exist and hold a Storyboard: otherwise the as-cast yields
			// null and the following Completed subscription throws.
			this.fadeOutStoryboard = this.Resources["StepPresenterFadeOut"] as Storyboard;
			this.fadeOutStoryboard.Completed += this.StoryBoardCompleted;
			this.fadeInStoryboard = this.Resources["StepPresenterFadeIn"] as Storyboard;
			this.fadeInStoryboard.Completed += this.StoryBoardCompleted;

			this.fadeOutHorizontalStoryboard = this.Resources["StepPresenterHorizontalFadeOut"] as Storyboard;
			this.fadeOutHorizontalStoryboard.Completed += this.StoryBoardCompleted;
			this.fadeInHorizontalStoryboard = this.Resources["StepPresenterHorizontalFadeIn"] as Storyboard;
			this.fadeInHorizontalStoryboard.Completed += this.StoryBoardCompleted;

			this.stepBackFadeOutHorizontalStoryboard = this.Resources["StepBackPresenterHorizontalFadeOut"] as Storyboard;
			this.stepBackFadeOutHorizontalStoryboard.Completed += this.StoryBoardCompleted;
			this.stepBackFadeInHorizontalStoryboard = this.Resources["StepBackPresenterHorizontalFadeIn"] as Storyboard;
			this.stepBackFadeInHorizontalStoryboard.Completed += this.StoryBoardCompleted;

			this.topFadeOutStoryboard = this.Resources["StepPresenterVerticalFadeOut"] as Storyboard;
			this.topFadeOutStoryboard.Completed += this.StoryBoardCompleted;
			this.topFadeInStoryboard = this.Resources["StepPresenterVerticalFadeIn"] as Storyboard;
			this.topFadeInStoryboard.Completed += this.StoryBoardCompleted;

		}

		/// <summary>
		///     Gets the view model.
		/// </summary>
		private ProcessFrameViewModel ViewModel
		{
			get { return ViewHelper.GetMobilViewModel<ProcessFrameViewModel>(this); }
		}

		/// <summary>
		///     Fades in to horizontal.
		/// </summary>
		public void FadeInHorizontal()
		{
			this.fadeInHorizontalStoryboard.Begin();
			// The loop ends only once a Completed handler has set animCompleted, so the caller
			// returns after the animation; since every storyboard sets the same flag, the first
			// completion of any of them ends the wait.
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			// Clearing the flag makes the next Fade call wait again instead of returning at once.
			this.animCompleted = false;
		}

		/// <summary>
		///     Fades the out horizontal.
		/// </summary>
		public void FadeOutHorizontal()
		{
			// Same start, wait and clear pattern as FadeInHorizontal, here and in each Fade method
			// below.
			this.fadeOutHorizontalStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}

		/// <summary>
		///     Fades the in top.
		/// </summary>
		public void FadeInTop()
		{
			this.topFadeInStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}

		/// <summary>
		///     Fades the out top.
		/// </summary>
		public void FadeOutTop()
		{
			this.topFadeOutStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}

		/// <summary>
		///     Fades the in.
		/// </summary>
		public void FadeIn()
		{
			this.fadeInStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}

		/// <summary>
		///     Fades the out.
		/// </summary>
		public void FadeOut()
		{
			this.fadeOutStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}


		/// <summary> 
		///     Fades the in horizontal.
		/// </summary>
		public void BackFadeInHorizontal()
		{
			// The step-back pair uses its own storyboards but the same shared completion flag.
			this.stepBackFadeInHorizontalStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}

		/// <summary>
		///     Fades the out horizontal.
		/// </summary>
		public void BackFadeOutHorizontal()
		{
			this.stepBackFadeOutHorizontalStoryboard.Begin();
			while (!this.animCompleted)
			{
				DispatcherService.Yield(this);
			}
			this.animCompleted = false;
		}
		/// <summary>
		/// Storyboards the completed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void StoryBoardCompleted(object sender, EventArgs e)
		{
			this.animCompleted = true;
		}
		/// <summary>
		/// Presenters the manipulation delta.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.ManipulationDeltaEventArgs"/> instance containing the event data.</param>
		private void Presenter_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
		{
			// Fewer than two touch points is not treated as a pinch, and the event stays
			// unhandled.
			if (e.Manipulators.Count() < 2)
			{
				return;
			}
			// When SwipePinch is missing or cannot run, only ShowWipe without an image is called,
			// but the event is still marked handled.
			if (this.ViewModel.SwipePinch != null && this.ViewModel.SwipePinch.CanExecute(null))
			{
				// Equal cumulative and delta X scale means no earlier delta changed the scale. For
				// example, a first delta of 0.9 gives a cumulative 0.9 and picks the zoom-out
				// image, while a following delta of 0.95 makes the cumulative 0.855 and picks
				// none. A delta of exactly 1 picks no image.
				if (e.CumulativeManipulation.Scale.X.Equals(e.DeltaManipulation.Scale.X))
				{
					if (e.DeltaManipulation.Scale.X < 1)
					{
						ShowWipe("/Resources/images/zoomout.png");
					}
					else if (e.DeltaManipulation.Scale.X > 1)
					{
						ShowWipe("/Resources/images/zoomin.png");
					}

				}
				// The command receives the per-event X scale factor, not the cumulative one, so it
				// sees one relative step per event.
				this.ViewModel.SwipePinch.Execute(e.DeltaManipulation.Scale.X);
			}
			else
				ShowWipe();
			e.Handled = true;
		}

		/// <summary>
		/// Handles the ManipulationCompleted event of the Presenter control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.ManipulationCompletedEventArgs"/> instance containing the event data.</param>
		private void Presenter_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
		{
			try
			{
				// A swipe counts only when the total scale product is exactly 1 (no pinch) and the
				// drag exceeds 50 on at least one axis; anything else cancels the manipulation.
				if (((e.TotalManipulation.Scale.X*e.TotalManipulation.Scale.Y).Equals(1))
				    && (Math.Abs(e.TotalManipulation.Translation.X) > 50 ||
				        Math.Abs(e.TotalManipulation.Translation.Y) > 50))
				{
					e.Handled = true;

					// The larger axis wins: (-80, 20) goes horizontal and, being negative, to
					// SwipeNext; (30, 120) goes vertical and, being positive, to SwipeDown. Equal
					// magnitudes fall to the vertical branch.
					if (Math.Abs(e.TotalManipulation.Translation.X) > Math.Abs(e.TotalManipulation.Translation.Y))
					{
						if (e.TotalManipulation.Translation.X < 0)
						{
							if (this.ViewModel.SwipeNext != null && this.ViewModel.SwipeNext.CanExecute(null))
							{
								ShowWipe("/Resources/images/next.png");
								this.ViewModel.SwipeNext.Execute(null);
							}
							else
								ShowWipe();
						}
						else
						{
							if (this.ViewModel.SwipeBack != null && this.ViewModel.SwipeBack.CanExecute(null))
							{
								ShowWipe("/Resources/Images/back.png");
								this.ViewModel.SwipeBack.Execute(null);
							}
							else
							{
								ShowWipe();
							}

						}
					}
					else
					{
						// In WPF screen coordinates a negative Y is an upward drag, which selects
						// SwipeUp.
						if (e.TotalManipulation.Translation.Y < 0)
						{
							if (this.ViewModel.SwipeUp != null && this.ViewModel.SwipeUp.CanExecute(null))
							{
								ShowWipe("/Resources/Images/up_swipe.png");
								this.ViewModel.SwipeUp.Execute(null);
							}
							else
							{
								ShowWipe();
							}
						}
						else
						{
							if (this.ViewModel.SwipeDown != null && this.ViewModel.SwipeDown.CanExecute(null))
							{
								ShowWipe("/Resources/Images/down_swipe.png");
								this.ViewModel.SwipeDown.Execute(null);
							}
							else
							{
								ShowWipe();
							}
						}
					}
				}
				else
					e.Cancel();
			}
			catch (Exception)
			{
			}
		}




		private static void ShowWipe(string resource = null)
		{
		}

		/// <summary>
		/// Handles the OnLoaded event of the ProcessFrameView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void ProcessFrameView_OnLoaded(object sender, RoutedEventArgs e)
		{
			CommonUtils.CanContinueLoading(GetType(), DataContext);

			// The presenter's RenderTransform must be a TransformGroup whose first child is a
			// ScaleTransform; otherwise the as-casts give null and the scale assignments throw.
			var processStepPresenterRenderTransformScaleyScale =
				((processStepPresenter.RenderTransform) as TransformGroup).Children[0] as ScaleTransform;

			// The scale starts at 0.7 on both axes and is then eased to 1 with a quintic ease-out
			// and a duration argument of 0.3.
			processStepPresenterRenderTransformScaleyScale.ScaleY = 0.7;
			processStepPresenterRenderTransformScaleyScale.ScaleX = 0.7;

			ArtefactAnimator.AddEase(processStepPresenterRenderTransformScaleyScale,
			                         new object[] {"scalex", "scaley"},
			                         new object[] {1, 1},
			                         0.3, AnimationTransitions.QuintEaseOut);
		}
	}
}
