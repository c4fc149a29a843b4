/*
 * Adds the choice of a free order from a catalog to the general control data of an Fm control.
 * Selecting an order sets the file reference text: an entry whose code is "None" clears it and
 * allows manual editing, while any other entry fills it from the user's personal number, the order
 * code and the current year and locks the mask. The binding methods carry the chosen order's code
 * to and from the FmKontrolle's AuftragId.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Fm
{
    public class DocumentFmKontrolleDatenAViewModel : DocumentKontrolleBaseDatenAViewModel
    {
        public DocumentFmKontrolleDatenAViewModel(IDocumentKontrolleBaseDatenAView view, IConfigurationService configurationService)
            : base(view, configurationService)
        {
        }
        
        bool isAuftragEnabled;
        public override bool IsAuftragEnabled
        {
            get { return isAuftragEnabled; }
            set
            {
                if (isAuftragEnabled != value)
                {
                    isAuftragEnabled = value;
                    RaisePropertyChanged("IsAuftragEnabled");
                }
            }
        }
        
        ObservableCollection<FreierAuftragCatalogEntry> freieAuftraege;
        public ObservableCollection<FreierAuftragCatalogEntry> FreieAuftraege
        {
            get { return freieAuftraege; }
            set
            {
                if (freieAuftraege != value)
                {
                    freieAuftraege = value;
                    RaisePropertyChanged("FreieAuftraege");
                }
            }
        }

        FreierAuftragCatalogEntry selectedAuftrag;
        public FreierAuftragCatalogEntry SelectedAuftrag
        {
            get { return selectedAuftrag; }
            set
            {
                if (selectedAuftrag != value)
                {
                    selectedAuftrag = value;
                    // The mask stays editable only when no order is chosen or the "None" entry is
                    // chosen; a real order locks it because the reference is then generated.
                    ViewCore.SetEnableAktenzeichenMask(value == null || selectedAuftrag.Code.Equals("None"));

                    // A null selection leaves Aktenzeichen as it was and only unlocks the mask.
                    if (selectedAuftrag != null)
                    {
                        if (selectedAuftrag.Code.Equals("None"))
                        {
                            Aktenzeichen = string.Empty;
                        }
                        else
                        {
                            // For personal number 17 and order code AB this gives "17/AB/"
                            // followed by the current year as four digits.
                            Aktenzeichen = string.Format("{0}/{1}/{2}", configurationService.GetFbUserSettings().Account.Personal.Nummer,
                                selectedAuftrag.Code, DateTime.Today.ToString("yyyy"));
                        }
                    }

                    RaisePropertyChanged("SelectedAuftrag");
                    // IsAuftragEnabled is notified again even though this setter does not change
                    // it, so bindings that depend on it are read again.
                    RaisePropertyChanged("IsAuftragEnabled");
                }
            }
        }

        public override void BindToViewModel(KontrolleBase instance)
        {
            // The order is chosen before the base binds, so the stored Aktenzeichen it sets last
            // replaces the one the selection builds. Matched by Code, as AuftragId holds the code.
            SelectedAuftrag = FreieAuftraege.FirstOrDefault(val => String.Equals(val.Code, ((FmKontrolle)instance).AuftragId));
            base.BindToViewModel(instance);
        }

        public override KontrolleBase BindToModel(KontrolleBase instance)
        {
            FmKontrolle fmKontrolle = (FmKontrolle)base.BindToModel(instance);
            // Stores only the code, which the lookup in BindToViewModel matches again; no
            // selection writes null.
            fmKontrolle.AuftragId = SelectedAuftrag != null ? SelectedAuftrag.Code : null;
            return fmKontrolle;
        }
    }
}
