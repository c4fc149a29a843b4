/*
 * Models one text of a legal norm within a hierarchy. Each text belongs to a Rechtsnorm, points to
 * its Parent and holds HTML and plain content. It also carries a favourite mark that notifies
 * bound views when it changes.
 */
using System.ComponentModel;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain.Rechtsnormen
{
    /// <summary>
    /// Objektmodell gemäß Beschreibungsdatei '3012_Vorschriftendaten V1.3'
    /// </summary>
    public class RechtsnormText : ExternalAssociatedDomainType, IRechtsnormEntry, INotifyPropertyChanged
    {

        #region Constructor

        public RechtsnormText()
        {
            
        }
        #endregion

        #region Properties

        public string Name { get; set; }

        public string ShortName { get; set; }

        public Rechtsnorm Rechtsnorm { get; set; }

        public RechtsnormtextTyp RechtsnormtextTyp { get; set; }
        /// <summary>
        /// Ganzzalig in Stringform, nicht als int
        /// </summary>
        public string TextNummer { get; set; }

        public string Key { get; set; }

        public string ParentKey { get; set; }

        public int Pos { get; set; }

        /// <summary>
        /// HtmlContent and TextContent are separate values; neither is derived from the other here.
        /// </summary>
        public string HtmlContent { get; set; }

        public string TextContent { get; set; }

        public bool IsSanktion { get; set; }

        bool isFavorit;

        public bool IsFavorit
        {
            get { return isFavorit; }
            // Only IsFavorit raises PropertyChanged, so a bound view updates when the favourite
            // mark toggles. Changes to every other property, FavoritBemerkung included, send no
            // notification.
            set
            {
                isFavorit = value;
                RaisePropertyChanged("IsFavorit");
            }
        }

        public string FavoritBemerkung { get; set; }

        /// <summary>
        /// Backreference in die Hierarchie
        /// </summary>
        public RechtsnormText Parent { get; set; }
        #endregion
    }
}
