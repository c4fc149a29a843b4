/*
 * Lets the WPF dispatcher run queued work from inside a running UI-thread method. Yield and
 * ProcessUiTasks pump pending operations above Background priority. Refresh waits for
 * Render-priority work and then blocks for 100 ms.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace MobileClientXT.Presentation.Services
{
    public static class DispatcherService
    {
        /// <summary>
        /// Loops until ticks (100 ns units) have passed. Each pass synchronously queues an empty
        /// Background callback, so more urgent queued work runs first.
        /// </summary>
        public static void Yield(FrameworkElement element, long ticks = 1)
        {
            long v;
            var now = DateTime.Now;
            var nowPlusTicks = now.AddTicks(ticks);
            v = nowPlusTicks.Ticks;

            while (DateTime.Now.Ticks < v)
            {
                element.Dispatcher.Invoke(DispatcherPriority.Background, 
                    new DispatcherOperationCallback(
                        unused => null), null);
            }
        }

        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }

        public static void ProcessUiTasks()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(
                    delegate(object parameter)
                    {
                        frame.Continue = false;
                        return null;
                    }), null);
            // PushFrame returns once the Background callback runs, after the higher-priority work
            // queued on the calling thread's dispatcher.
            Dispatcher.PushFrame(frame);
        }

        static Action EmptyDelegate = delegate()
        {
            Thread.Sleep(100);
        };
    }
}
