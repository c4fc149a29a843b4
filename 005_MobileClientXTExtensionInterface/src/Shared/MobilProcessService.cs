/*
 * Tracks the current mobile process in static state with a one-step undo: SetProcess saves the
 * previous value before replacing it, and ResetProcess restores that saved value.
 */
namespace MobileClientXT.ExtensionInterface.Shared
{
    public static class MobilProcessService
    {
        public static void SetProcess(MobilProcess process, bool safeExit = false)
        {
            processBackup = Process;
            Process = process;

            SafeExit = safeExit || process == MobilProcess.None;
        }

        public static MobilProcess Process { get; private set; }

        public static bool SafeExit { get; private set; }

        public static void ResetProcess()
        {
            Process = processBackup;

            // Only a restore to None forces SafeExit to true; otherwise SafeExit keeps its current
            // value. Calling ResetProcess twice restores the same backup twice.
            if (Process == MobilProcess.None)
                SafeExit = true;
        }

        private static MobilProcess processBackup;

        public enum MobilProcess
        {
            None = 0,
            EditBetrieb,
            Kontrolle,
            Probenahme,
            Probenplan,
            Risikobeurteilung,
            Weiteretaetigkeit
        }
    }
}
