namespace MobileClientXT.Presentation.Views
{
/// <summary>
///     Ressource class
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class SelectFilesViewRes {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    ///     Initializes a new instance of the SelectFilesViewRes class.
    /// </summary>
    internal SelectFilesViewRes() {
    }
    
    /// <summary>
    ///    Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.SelectFilesViewRes", typeof(SelectFilesViewRes).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    /// <summary>
    ///    Overrides the current thread's CurrentUICulture property for all
    ///    resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }
    
    public static string Accept {
        get {
            return ResourceManager.GetString("Accept", resourceCulture);
        }
    }

    public static string Accept_Tooltip {
        get {
            return ResourceManager.GetString("Accept_Tooltip", resourceCulture);
        }
    }

    public static string AddFile_Tooltip {
        get {
            return ResourceManager.GetString("AddFile_Tooltip", resourceCulture);
        }
    }

    public static string AusgewaehlteDateien {
        get {
            return ResourceManager.GetString("AusgewaehlteDateien", resourceCulture);
        }
    }
    
    public static string Bemerkung {
        get {
            return ResourceManager.GetString("Bemerkung", resourceCulture);
        }
    }
    
    public static string DateiSpeichern {
        get {
            return ResourceManager.GetString("DateiSpeichern", resourceCulture);
        }
    }
    
    public static string Directory_Title {
        get {
            return ResourceManager.GetString("Directory_Title", resourceCulture);
        }
    }
    
    public static string DirectoryFile_Title {
        get {
            return ResourceManager.GetString("DirectoryFile_Title", resourceCulture);
        }
    }
    
    public static string Loading {
        get {
            return ResourceManager.GetString("Loading", resourceCulture);
        }
    }

    public static string LocalSize_Tooltip {
        get {
            return ResourceManager.GetString("LocalSize_Tooltip", resourceCulture);
        }
    }
    
    public static string NotAvailable_Tooltip {
        get {
            return ResourceManager.GetString("NotAvailable_Tooltip", resourceCulture);
        }
    }
    
    public static string Path {
        get {
            return ResourceManager.GetString("Path", resourceCulture);
        }
    }
    
    public static string ProzessAbbrechen {
        get {
            return ResourceManager.GetString("ProzessAbbrechen", resourceCulture);
        }
    }

    public static string ProzessAbbrechen_Tooltip {
        get {
            return ResourceManager.GetString("ProzessAbbrechen_Tooltip", resourceCulture);
        }
    }

    public static string selectFilter_Title {
        get {
            return ResourceManager.GetString("selectFilter_Title", resourceCulture);
        }
    }

    public static string ShowFilter_Tooltip {
        get {
            return ResourceManager.GetString("ShowFilter_Tooltip", resourceCulture);
        }
    }

    public static string Upload_Tooltip {
        get {
            return ResourceManager.GetString("Upload_Tooltip", resourceCulture);
        }
    }
    
    public static string Zuruck {
        get {
            return ResourceManager.GetString("Zuruck", resourceCulture);
        }
    }
    
    public static string Zuruck_Tooltip {
        get {
            return ResourceManager.GetString("Zuruck_Tooltip", resourceCulture);
        }
    }
}
}
