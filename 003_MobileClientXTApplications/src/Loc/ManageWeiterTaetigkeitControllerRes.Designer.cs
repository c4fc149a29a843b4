namespace MobileClientXT.Applications.Loc
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ManageWeiterTaetigkeitControllerRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ManageWeiterTaetigkeitControllerRes()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.ManageWeiterTaetigkeitControllerRes", typeof(ManageWeiterTaetigkeitControllerRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string BearbeitungBeenden
        {
            get
            {
                return ResourceManager.GetString("BearbeitungBeenden", resourceCulture);
            }
        }

        internal static string BearbeitungBeenden_Title
        {
            get
            {
                return ResourceManager.GetString("BearbeitungBeenden_Title", resourceCulture);
            }
        }

        internal static string BearbeitungsModus
        {
            get
            {
                return ResourceManager.GetString("BearbeitungsModus", resourceCulture);
            }
        }

        internal static string BearbeitungsModusErzwingen
        {
            get
            {
                return ResourceManager.GetString("BearbeitungsModusErzwingen", resourceCulture);
            }
        }

        internal static string HEADING_OPEN_LIST
        {
            get
            {
                return ResourceManager.GetString("HEADING_OPEN_LIST", resourceCulture);
            }
        }

        internal static string HEADING_TRANSMITTED_LIST
        {
            get
            {
                return ResourceManager.GetString("HEADING_TRANSMITTED_LIST", resourceCulture);
            }
        }

        internal static string NAV_BACK
        {
            get
            {
                return ResourceManager.GetString("NAV_BACK", resourceCulture);
            }
        }

        internal static string ProzessAbbrechen
        {
            get
            {
                return ResourceManager.GetString("ProzessAbbrechen", resourceCulture);
            }
        }

        internal static string ProzessAbbrechen_Title
        {
            get
            {
                return ResourceManager.GetString("ProzessAbbrechen_Title", resourceCulture);
            }
        }

        internal static string Unterschriftswarnung
        {
            get
            {
                return ResourceManager.GetString("Unterschriftswarnung", resourceCulture);
            }
        }

        internal static string Unterschriftswarnung_Title
        {
            get
            {
                return ResourceManager.GetString("Unterschriftswarnung_Title", resourceCulture);
            }
        }

        internal static string WTEntfernen
        {
            get
            {
                return ResourceManager.GetString("WTEntfernen", resourceCulture);
            }
        }

        internal static string WTEntfernen_Title
        {
            get
            {
                return ResourceManager.GetString("WTEntfernen_Title", resourceCulture);
            }
        }

        internal static string WTEntfernenAddOn
        {
            get
            {
                return ResourceManager.GetString("WTEntfernenAddOn", resourceCulture);
            }
        }
    }
}
