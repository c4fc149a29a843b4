/*
 * A modal sync dialog exported through MEF as ISyncView, with a new instance per import.
 * ShowDialog sets the owner, scales window size and content by the user's UIScaleFactor, then
 * blocks until closed. Closing is refused while the view model's CancelCommand cannot execute, and
 * after close the view model's IsClosed flag is set.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MahApps.Metro.Controls;
using MobileClientXT.Presentation.Services;
using NLog;
using Point = System.Windows.Point;

namespace MobileClientXT.Presentation.Views
{
	[Export(typeof(ISyncView)), PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class SyncWindow : MetroWindow, ISyncView
	{

		#region Attributes

		//Constants
		private const string DICTIONARY = "Client:Presentation.Views.SyncWindowRes";
		private readonly IConfigurationService configurationService;

		#endregion

		#region Fields

		/// <summary>
		/// Base size before scaling; ScaleUIByFactor multiplies it and clamps it to the screen's
		/// work area.
		/// </summary>
		private int orgHeight = 500;
		private int orgWidth = 700;

		#endregion
		#region Constructors

		[ImportingConstructor]
		public SyncWindow(IConfigurationService configurationService)
		{
			InitializeComponent();
			this.configurationService = configurationService;
		}

		#endregion


		#region Properties

		private SyncViewModel ViewModel
		{
			get { return ViewHelper.GetMobilViewModel<SyncViewModel>(this); }
		}

		#endregion

		#region ISyncView Members

		public void ShowDialog(Object owner)
		{
			try
			{
				// A non-Window owner gives null, so the dialog opens without an owner.
				Owner = owner as Window;
			}
			catch (Exception)
			{
				
			}

			ScaleUIByFactor(configurationService.GetUserSettings().UIScaleFactor);

			base.ShowDialog();
		}


		#endregion

		public void ScaleUIByFactor(float factor)
		{
			// Example: factor 1.5 gives 750 by 1050; on a work area 1024 wide the width is clamped
			// to 1024.
			this.Height = Math.Min(orgHeight * factor, SystemParameters.WorkArea.Height);
			this.Width = Math.Min(orgWidth * factor, SystemParameters.WorkArea.Width);
			// Content is scaled by the same factor on both axes so the layout grows with the
			// window.
			uiScaler.ScaleX = factor;
			uiScaler.ScaleY = factor;
		}

		private void lbSyncJobInfos_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			lbSyncJobInfos.ScrollIntoView(lbSyncJobInfos.SelectedItem);
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// While CancelCommand cannot run, every close attempt, including the title bar button,
			// is cancelled.
			e.Cancel = !ViewModel.CancelCommand.CanExecute(null);
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Set only after the window has actually closed, letting the view model know the view
			// is gone.
			ViewModel.IsClosed = true;
		}

		private void SyncWindow_OnLoaded(object sender, RoutedEventArgs e)
		{
			//prevents loading of the view at designtimes and if the viewmodel is only bound temporary at runtime
			if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
			{
				return;
			}
		}
	}
}
