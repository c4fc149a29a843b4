/*
 * Static hub for starting text-block entry: callers raise StartTextBlockEvent with TextEventArgs,
 * and subscribers handle it. The enabled flag and ProcessString are shared global state.
 */
namespace MobileClientXT.ExtensionInterface.Shared
{
    using System;

    using Foundation;

    using MobileClientXT.ExtensionInterface.EventArguments;

    public static class TextBlockService
    {
        public static bool IsTextBlockEnabled { get; set; }

        public static event EventHandler<TextEventArgs> StartTextBlockEvent;

        public static void RaiseStartTextBlockEvent(object sender, TextEventArgs e)
        {
            // Copying the delegate first means the null check and the call use the same handler
            // list, even if a subscriber detaches in between.
            EventHandler<TextEventArgs> handler = StartTextBlockEvent;
            if (handler != null)
                handler(sender, e);
        }

        public static string ProcessString
        {
            get
            {
                if (MobilProcessService.Process == MobilProcessService.MobilProcess.None)
                    return null;

                // Example: with Process set to Kontrolle, the result is the name of
                // FbGlobal.Current, a hyphen, then Kontrolle; with None, the result is null.
                return string.Format("{0}-{1}", FbGlobal.Current.ToString("F"), MobilProcessService.Process.ToString("F"));
            }
        }
    }
}
