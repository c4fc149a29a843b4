/*
 * Shows and closes a splash window of type TSplashScreen on its own STA thread, so the window
 * keeps responding while the calling thread works. One static field per type argument holds the
 * current window, and both methods share it.
 */
namespace MobileClientXT.Presentation.Splash;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

public static class SplashHelper<TSplashScreen> where TSplashScreen : Window, ISplashable, new()
{
    /// <summary>
    /// Sets and gets the splash window.
    /// </summary>
    static TSplashScreen splashWindow;
    public static TSplashScreen SplashWindow
    {
        get
        {
            return SplashHelper<TSplashScreen>.splashWindow;
        }
        set
        {
            SplashHelper<TSplashScreen>.splashWindow = value;
        }
    }

	/// <summary>
	///  Shows the splashwindow.
	/// </summary>
	public static void ShowSplashWindow(Rect? centerOwnerRect = null, List<string> infos = null)
	{
		// The previous splash is closed through its own dispatcher because the window belongs to
		// the thread that created it.
		if (splashWindow != null)
		{
			var oldSplash = splashWindow;
			oldSplash.Dispatcher.BeginInvoke(new Action(() => oldSplash.Close()));
		}

        // The event makes the caller wait until the new window exists. SplashWindow is therefore
        // set when ShowSplashWindow returns, although the window may not be shown yet.
        var created = new ManualResetEventSlim(false);
        var thread = new Thread(infoList =>
		{
            // The static field is set from inside the new thread; ShowSplashWindow waits until
            // this line has run.
            SplashWindow = new TSplashScreen();
            created.Set();
            var splash = SplashWindow;
            splash.SetInfos(infoList as List<string>);
			
            if (centerOwnerRect.HasValue)
			{
				// Centers the splash over the given rectangle. For example, X 100, rectangle width
				// 800 and splash Width 400 give Left = 100 + (800 − 400) / 2 = 300.
				splashWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;

                splashWindow.Left = centerOwnerRect.Value.X + ((centerOwnerRect.Value.Width - splashWindow.Width) / 2);
                splashWindow.Top = centerOwnerRect.Value.Y + ((centerOwnerRect.Value.Height - splashWindow.Height) / 2);
			}

			// ShowDialog runs the splash thread's message loop until the window closes, and then
			// the thread ends.
			splashWindow.ShowDialog();
		});
		   // WPF windows need a thread with a single-threaded apartment.
		   thread.SetApartmentState(ApartmentState.STA);
           thread.Start(infos);
           created.Wait();
	}

	/// <summary>
	///  Closes the splashwindow.
	/// </summary>
    public static void CloseSplashWindow()
    {
        if (splashWindow != null)
        {
            var oldSplash = splashWindow;
            // Close is queued on the splash thread's dispatcher rather than called from this
            // thread.
            oldSplash.Dispatcher.BeginInvoke(new Action(() => oldSplash.Close()));

			if (splashWindow is IDisposable)
			{
				(splashWindow as IDisposable).Dispose();
			}
		}
    }
}
