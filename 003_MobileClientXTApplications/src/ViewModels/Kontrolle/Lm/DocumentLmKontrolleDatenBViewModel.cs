/*
 * Extends the shared DatenB page model for LM Kontrollen with an attachment flag, an attachment
 * count and a product class chosen from a catalog. Turning the flag on or off forces the count
 * into a matching value. Binding calls the base first and then casts the Kontrolle to LmKontrolle,
 * so any other subtype throws InvalidCastException. ProduktklasseCatalog must be set before
 * binding when the Kontrolle has a product class.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Domain;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Lm
{
    public class DocumentLmKontrolleDatenBViewModel : DocumentKontrolleBaseDatenBViewModel
    {

        #region Construction and Initialization

        public DocumentLmKontrolleDatenBViewModel(IDocumentKontrolleBaseDatenBView view)
            : base(view)
        { }
        #endregion

        #region Attributes

        private bool isAnlagenVorhanden;
        private int anzahlAnlagen;
        private IEnumerable<ProduktklasseMarktkontrolleCatalogEntry> produktklasseCatalog;
        private ProduktklasseMarktkontrolleCatalogEntry selectedProduktklasse;

        #endregion

        #region Properties

        public bool IsAnlagenVorhanden
        {
            get { return isAnlagenVorhanden; }
            set
            {
                if (isAnlagenVorhanden != value)
                {
                    isAnlagenVorhanden = value;
                    RaisePropertyChanged("IsAnlagenVorhanden");
                    // Keeps the count consistent with the flag: turning it on with a count of 0
                    // gives 1, a count of 3 stays 3; turning it off gives 0.
                    AnzahlAnlagen = isAnlagenVorhanden ? AnzahlAnlagen > 1 ? AnzahlAnlagen : 1 : 0;
                }
            }
        }

        public int AnzahlAnlagen
        {
            get { return anzahlAnlagen; }
            set
            {
                if (anzahlAnlagen != value)
                {
                    anzahlAnlagen = value;
                    RaisePropertyChanged("AnzahlAnlagen");
                }
            }
        }
        public IEnumerable<ProduktklasseMarktkontrolleCatalogEntry> ProduktklasseCatalog
        {
            get { return produktklasseCatalog; }
            set
            {
                if (produktklasseCatalog != value)
                {
                    produktklasseCatalog = value;
                    RaisePropertyChanged("ProduktklasseCatalog");
                }
            }
        }
        public ProduktklasseMarktkontrolleCatalogEntry SelectedProduktklasse
        {
            get { return selectedProduktklasse; }
            set
            {
                if (selectedProduktklasse != value)
                {
                    selectedProduktklasse = value;
                    RaisePropertyChanged("SelectedProduktklasse");
                }
            }
        }

        #endregion

        #region IModelBinder

        public override void BindToViewModel(KontrolleBase instance)
        {
            base.BindToViewModel(instance);
            var lmKontrolle = (LmKontrolle)instance;
            // The order matters: setting the flag first may coerce the count, and the next line
            // then writes the stored value. Example: stored 4 with count 0 sets the count to 1,
            // then 4.
            IsAnlagenVorhanden = lmKontrolle.AnzahlAnlagen > 0;
            AnzahlAnlagen = lmKontrolle.AnzahlAnlagen;
            // Matched by Id so the selection is the catalog's own instance; null when the
            // Kontrolle has no product class or the catalog lacks it.
            SelectedProduktklasse = lmKontrolle.Produktklasse != null ? ProduktklasseCatalog.FirstOrDefault(pk => pk.Id == lmKontrolle.Produktklasse.Id) : null;

        }

        public override KontrolleBase BindToModel(KontrolleBase instance)
        {
            // The base fills the shared fields first; the returned object is cast to LmKontrolle,
            // which throws for any other type.
            LmKontrolle kontrolle = (LmKontrolle)base.BindToModel(instance);
            kontrolle.AnzahlAnlagen = anzahlAnlagen;
            kontrolle.Produktklasse = SelectedProduktklasse;

            return kontrolle;
        }

        #endregion
    }
}
