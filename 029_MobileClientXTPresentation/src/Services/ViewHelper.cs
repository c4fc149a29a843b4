namespace MobileClientXT.Presentation.Services
{
    using System;
    using System.Security.Permissions;
    using System.Threading;
    using System.Waf.Applications;
    using System.Windows.Threading;

    using NLog;

    /// <summary>
    ///   Helper to work with views
    /// </summary>
    public static class ViewHelper
    {
        /// <summary>
        ///   The logger instance
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The ugly method which returns the ViewModel of the current view.
        /// </summary>
        /// <param name="view">The view instance</param>
        /// <returns>A ViewModel even it's the wrong </returns>
        public static T GetMobilViewModel<T>(this IView view) where T : class
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            var viewModel = view.DataContext as T;
            if (viewModel != null)
            {
                return viewModel;
            }

            // The number in the message is a fixed marker that makes this log entry easy to find.
            logger.Warn("ViewModel (DataContext) differs from expected ViewModel, trying to wait for assignment with DoEvents. 20170209101956");

            //// MVVM Layer - Interplay of ViewModel and View
            //// fallback handling for assigned DataContext via a "DoDoispatcherEvents.
            //// see http://www.codeproject.com/Articles/247662/Handle-UI-layer-synchronously-even-when-the-MVVM-p
            //// http://stackoverflow.com/questions/10252240/wpf-c-sharpen-interplay-of-viewmodel-and-view-mvvm-layer/10266169#10266169

            var dispatcherSyncContext = SynchronizationContext.Current as DispatcherSynchronizationContext;
            // DoEvents is tried only on a WPF dispatcher thread; anywhere else the DataContext is
            // read right away.
            if (dispatcherSyncContext != null)
            {
                try
                {
                    DoEvents();
                }
                catch (Exception ex)
                {
                    logger.Error("Cannot do Events! 20160720142326", ex);
                }
            }

            // This may still return null, or a view model of an unexpected type, if the assignment
            // has not happened yet.
            return view.DataContext as T;
        }

        /// <summary>
        /// Does the events.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        internal static void DoEvents()
        {
            var frame = new DispatcherFrame();
            // The callback runs at Background priority, below input and rendering, so all pending
            // work of higher priority runs first.
            Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background,
                new DispatcherOperationCallback(ExitFrame),
                frame);
            // This blocks in a nested message loop until ExitFrame clears Continue, which allows
            // re-entrant UI code to run meanwhile.
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Exit the frame.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <returns> value for <code>DispatcherOperationCallback</code> callback.</returns>
        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            // The return value is ignored; the callback signature requires one.
            return null;
        }
    }
}
