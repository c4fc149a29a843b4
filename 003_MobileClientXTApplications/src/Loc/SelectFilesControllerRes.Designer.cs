namespace MobileClientXT.Applications.Loc
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SelectFilesControllerRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SelectFilesControllerRes()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.SelectFilesControllerRes", typeof(SelectFilesControllerRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static string All
        {
            get
            {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }

        public static string All_Description
        {
            get
            {
                return ResourceManager.GetString("All_Description", resourceCulture);
            }
        }

        public static string All_Name
        {
            get
            {
                return ResourceManager.GetString("All_Name", resourceCulture);
            }
        }

        public static string BigData
        {
            get
            {
                return ResourceManager.GetString("BigData", resourceCulture);
            }
        }

        public static string BigData_Title
        {
            get
            {
                return ResourceManager.GetString("BigData_Title", resourceCulture);
            }
        }

        public static string DateiauswahlAbbrechen
        {
            get
            {
                return ResourceManager.GetString("DateiauswahlAbbrechen", resourceCulture);
            }
        }

        public static string DateiauswahlAbbrechen_Title
        {
            get
            {
                return ResourceManager.GetString("DateiauswahlAbbrechen_Title", resourceCulture);
            }
        }

        public static string DeletePermanent
        {
            get
            {
                return ResourceManager.GetString("DeletePermanent", resourceCulture);
            }
        }

        public static string DeletePermanent_Title
        {
            get
            {
                return ResourceManager.GetString("DeletePermanent_Title", resourceCulture);
            }
        }

        public static string File_Description
        {
            get
            {
                return ResourceManager.GetString("File_Description", resourceCulture);
            }
        }

        public static string File_Name
        {
            get
            {
                return ResourceManager.GetString("File_Name", resourceCulture);
            }
        }

        public static string HEADING_DIRECTORY_SELECT
        {
            get
            {
                return ResourceManager.GetString("HEADING_DIRECTORY_SELECT", resourceCulture);
            }
        }

        public static string HEADING_FILE_SELECT
        {
            get
            {
                return ResourceManager.GetString("HEADING_FILE_SELECT", resourceCulture);
            }
        }

        public static string Image
        {
            get
            {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }

        public static string Image_Description
        {
            get
            {
                return ResourceManager.GetString("Image_Description", resourceCulture);
            }
        }

        public static string Image_Name
        {
            get
            {
                return ResourceManager.GetString("Image_Name", resourceCulture);
            }
        }

        public static string Office
        {
            get
            {
                return ResourceManager.GetString("Office", resourceCulture);
            }
        }

        public static string Office_Description
        {
            get
            {
                return ResourceManager.GetString("Office_Description", resourceCulture);
            }
        }

        public static string Office_Name
        {
            get
            {
                return ResourceManager.GetString("Office_Name", resourceCulture);
            }
        }

        public static string ProzessAbbrechen
        {
            get
            {
                return ResourceManager.GetString("ProzessAbbrechen", resourceCulture);
            }
        }

        public static string ProzessAbbrechen_Title
        {
            get
            {
                return ResourceManager.GetString("ProzessAbbrechen_Title", resourceCulture);
            }
        }

        public static string Unknown
        {
            get
            {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        public static string Unknown_Description
        {
            get
            {
                return ResourceManager.GetString("Unknown_Description", resourceCulture);
            }
        }

        public static string Unknown_Name
        {
            get
            {
                return ResourceManager.GetString("Unknown_Name", resourceCulture);
            }
        }
    }
}
