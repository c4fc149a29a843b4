/*
 * Holds search options for the Rechtsnormen viewer. A new instance searches EU and national law,
 * and the other three flags start false.
 */
namespace MobileClientXT.Presentation.Views.Rechtsnormen
{
    public class RechtsnormenViewerSettings 
    {
        public RechtsnormenViewerSettings()
        {
            this.SearchEuRecht = true;
            this.SearchNationalesRecht = true;
        }


        public bool SearchEuRecht { get; set; }

        public bool SearchNationalesRecht { get; set; }

        public bool SearchKontrollpunkte { get; set; }

        public bool SearchFavoriten { get; set; }

        public bool SearchNorm { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public string SelectedKey { get; set; }
    }
}
