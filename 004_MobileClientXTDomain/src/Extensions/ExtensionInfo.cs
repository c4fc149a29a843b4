using System;
using System.IO;
using System.Reflection;

namespace MobileClientXT.Domain.Extensions
{
    public class ExtensionInfo : ExtensionInfoBase
    {

        /// <summary>
        /// Binding the result, letting the user change the selection, and generating documents all
        /// default to on.
        /// </summary>
        public ExtensionInfo()
        {
            BindResultToDataModel = true;
            UserCanChangeSelection = true;
            GeneratesAttachedDocuments = true;

            try
            {
                // GetCallingAssembly names the assembly that called this constructor, which is
                // normally the extension that created the info. If the location cannot be read,
                // AssemblyName stays null.
                AssemblyName = Path.GetFileName(Assembly.GetCallingAssembly().Location);
            }
            catch (Exception)
            {
            }
        }

        public string AssemblyName { get; set; }

        /// <summary>
        /// Ob die Erweiterung standardmäßig immer verwendet werden soll
        /// </summary>
        public bool IsPreselected { get; set; }

        /// <summary>
        /// Legt fest, ob die Selektion in MobileBasics für diese Erweiterung geändert werden kann
        /// </summary>
        public bool UserCanChangeSelection { get; set; }

        /// <summary>
        /// Bestimmt ob das von der Erweiterung erzeugte Ergebnis in eine FormInstance... gebunden werden kann/soll
        /// Wird für Berichte bspw. verwendet
        /// </summary>
        public bool BindResultToDataModel { get; set; }

        /// <summary>
        /// Bestimmt, ob die Erweiterung FormInstances als AttachedDocuments generiert
        /// </summary>
        public bool GeneratesAttachedDocuments { get; set; }
    }
}
