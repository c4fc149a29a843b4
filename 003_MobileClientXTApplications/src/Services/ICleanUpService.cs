/*
 * Cleans up data for one MobilFachbereich and returns a database name that StartOptimizeDatabase
 * takes.
 */
using static MobileClientXT.Foundation.FbGlobal;

using System;

namespace MobileClientXT.Applications.Services
{
    public interface ICleanUpService
    {
        void CleanUp(MobilFachbereich fachbereich);
        String GetDatabaseToOptimize();
        void StartOptimizeDatabase(String dbName);
    }
}
