/*
 * Describes one license file for the selection list. The constructor derives an Id from the file
 * name, keeps the bare file name, and reads the file as XML to record which area settings elements
 * it contains. Reading is best-effort: a missing, unreadable or malformed file leaves
 * FachbereicheInfo null instead of throwing.
 */
namespace VelbeTia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public class LicenseInfo
    {
        public LicenseInfo(string filename)
        {
            var Str = Path.GetFileNameWithoutExtension(filename);
            if (Str != null) 
            {
                // Id is the text after the first underscore, e.g. "lic_42_a.xml" gives "42_a";
                // with no underscore, or one at position 0, Id stays null.
                var i = Str.IndexOf("_"); 
                if (i > 0)
                    Id = Str.Substring(i + 1);
            }
            var name = Path.GetFileName(filename);
            this.Filename = name;
                
            try
            {
                var strName = filename;
                if (File.Exists(filename))
                {
                    var fStr = new FileStream(strName, FileMode.Open, FileAccess.Read);
                    var _dom = GetXmlDocument(fStr);
                    fStr.Close();
                    if (_dom != null)
                    {
                        var res = _dom.DocumentElement;
                        if (res != null)
                        {
                            var nameTable = new NameTable();
                            
                            var myNsMgr = new XmlNamespaceManager(nameTable);
                            myNsMgr.AddNamespace("lic", "http://www.galsania.de/schema/mobil/galsania-mobil-license");
                            var fbList = new List<string>();

                            // Each element is searched anywhere in the document within the license
                            // namespace, and found elements add LM, FM or TAM in that fixed order,
                            // e.g. "(Fachbereiche: LM, TAM)"; finding none gives "(Fachbereiche:
                            // )".
                            if (res.SelectSingleNode("//lic:LmFachbereichSettings", myNsMgr) != null)
                                fbList.Add("LM");
                            if (res.SelectSingleNode("//lic:FmFachbereichSettings", myNsMgr) != null)
                                fbList.Add("FM");
                            if (res.SelectSingleNode("//lic:TamFachbereichSettings", myNsMgr) != null)
                                fbList.Add("TAM");

                            this.FachbereicheInfo = "(Fachbereiche: " + String.Join(", ", fbList)+")";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public string Id { get; set; }
        public string Filename { get; set; }
        public string FachbereicheInfo { get; set; }
        
        private XmlDocument GetXmlDocument(Stream xmlStream)
        {
            if (xmlStream == null)
                return null;
            try
            {
                var doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(xmlStream);
                return doc;
            }
            catch (Exception)
            {
            }
            // Load failures return null, so the constructor skips parsing.
            return null;
        }
    }
}
