namespace MobileClientXT.Presentation.Splash;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Domain.Settings;
using Foundation;

/// <summary>
/// Interaktionslogik für SplashScreen.xaml
/// </summary>
public partial class SplashScreen : Window, ISplashable
{
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="SplashScreen"/>-Klasse.
    /// </summary>
    public SplashScreen()
    {
        this.InitializeComponent();

        this.txtVersion.Text = "Version " +
                               CommonUtils.GetShortApplicationVersion(null);

        // The build text is the revision number with a leading dot, shown after the version text.
        this.txtBuild.Text = string.Concat(".", CommonUtils.GetApplicationVersion().Revision);

        // A null result means the file gave no usable title, so the LicenseSettings logo texts are
        // used instead.
        var appTitle = ReadAppTitle();
        if (appTitle != null)
        {
            this.txtTitlePart1.Text = appTitle.Item1;
            this.txtTitlePart2.Text = appTitle.Item2;
        }
        else
        {
            var licenseSettings = new LicenseSettings();
            this.txtTitlePart1.Text = licenseSettings.LogoTextPart1;
            this.txtTitlePart2.Text = licenseSettings.LogoTextPart2;
        }

        // The final year is the current year at the moment the window is built.
        this.txtCopyright.Text = "Copyright (c) GALSANIA GmbH 2010-" + DateTime.Now.ToString("yyyy");
    }

    /// <summary>
    /// Reads the two LogoTextPart elements from the license file. If the command-line license file
    /// does not exist, it uses user-license.xml in the user settings directory. Any exception, such
    /// as a missing or unreadable file or invalid XML, is caught and gives null.
    /// </summary>
    private Tuple<string,string> ReadAppTitle()
    {
        try
        {
            var licenseFile = CommonUtils.CommandLine_LicenseFileName;

            if (!File.Exists(licenseFile))
            {
                licenseFile = Path.Combine(CommonUtils.GetUserSettingsDirectory(true), "user-license.xml");
            }

            var fileStream = new FileStream(licenseFile, FileMode.Open, FileAccess.Read);

            var doc = CommonUtils.GetXmlDocument(
                fileStream);

            fileStream.Close();

            if (doc == null)
            {
                return null;
            }

            var root = doc.DocumentElement;

            if (root != null)
            {
                var nsmgr = new XmlNamespaceManager(new NameTable());
                // The lic prefix maps the license schema namespace, so the XPath queries can match
                // namespaced elements.
                nsmgr.AddNamespace("lic", "http://www.galsania.de/schema/mobil/galsania-mobil-license");

                // The "//" path searches the whole document and returns the first matching
                // element.
                var logoTextPart1 = root.SelectSingleNode("//lic:LogoTextPart1", nsmgr);
                var logoTextPart2 = root.SelectSingleNode("//lic:LogoTextPart2", nsmgr);

                if (logoTextPart1 != null || logoTextPart2 != null)
                {
                    // A missing element becomes an empty string. Null is returned only when both
                    // parts are empty, so one part is enough to produce a title.
                    var title = new Tuple<string, string>(logoTextPart1 != null ? logoTextPart1.InnerText : "",
                            logoTextPart2 != null ? logoTextPart2.InnerText : "");

                    if (!string.IsNullOrEmpty(title.Item1) || !string.IsNullOrEmpty(title.Item2))
                    {
                        return title;
                    }

                }
            }
        }
        catch
        {}
        return null;
    }

    public void SetInfos(List<string> infos)
    {
      
    }
}
