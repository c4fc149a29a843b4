using System;
using System.IO;
using System.Runtime.Serialization;
using MobileClientXT.Foundation;
using NLog;

namespace MobileClientXT.UI.Shared.Services
{
    /// <summary>
    /// Hält eine Einstellung des Benutzers unter einem Schlüssel: <see cref="Container"/> wird beim Erzeugen aus
    /// der Datei "&lt;Schlüssel&gt;.settings" im Benutzerverzeichnis gelesen (oder neu angelegt) und mit
    /// <see cref="Store"/> dorthin zurückgeschrieben.
    /// </summary>
    public class SettingsHelper<T> where T : class, new()
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly string fileName;

        public SettingsHelper(string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(nameof(key));

            fileName = Path.Combine(CommonUtils.GetUserSettingsDirectory(), key.EnsureSafeFileName() + ".settings");
            Container = Load() ?? new T();
        }

        public T Container { get; private set; }

        public void Store()
        {
            using (var stream = File.Create(fileName))
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, Container);
            }
        }

        private T Load()
        {
            if (!File.Exists(fileName))
                return null;

            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    return new DataContractSerializer(typeof(T)).ReadObject(stream) as T;
                }
            }
            catch (Exception ex)
            {
                // Eine unlesbare Datei wird wie eine fehlende behandelt, beim nächsten Store() wird sie überschrieben.
                logger.Error(ex, "Einstellungen '{0}' konnten nicht gelesen werden", fileName);
                return null;
            }
        }
    }
}
