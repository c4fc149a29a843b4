using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Tests.Shared;

namespace MobileClientXT.Persistence.EF.Tests
{
    /// <summary>
    /// The Persistence parts composed by MEF as the program's App does it, with the LM database created and
    /// migrated by DataBaseProfileManager.SwitchTo in a new temporary folder (once for all tests of the class).
    /// </summary>
    public sealed class PersistenceFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "mcxt-ef-" + Guid.NewGuid().ToString("N"));
        public readonly CompositionContainer Container;

        public PersistenceFixture()
        {
            Directory.CreateDirectory(Folder);
            CommonUtils.CommandLine_UserDirectory = Folder;
            Container = PersistenceComposition.Create();
            FbGlobal.Current = FbGlobal.MobilFachbereich.LM;
            Container.GetExportedValue<IDataBaseProfileManager>().SwitchTo("LM", Folder, true);
        }

        public T Get<T>()
        {
            return Container.GetExportedValue<T>();
        }

        /// <summary>A Betrieb stored through the program's repository, for the activities that need one.</summary>
        public Betrieb NewBetrieb(string bezeichnung)
        {
            var betrieb = new Betrieb { Bezeichnung = bezeichnung, ExternalId = Guid.NewGuid().ToString("N") };
            Get<IBetriebRepository>().Store(betrieb);
            return betrieb;
        }

        public void Dispose()
        {
            Container.Dispose();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
