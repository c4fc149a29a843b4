/*
 * Maps an FmProbenahme to editable form state and back: a list of 30 extra order rows plus a set
 * of selected investigation profiles. BindToViewModel reloads the profile catalog, keeps or
 * creates the row list, and restores the selected profiles from the semicolon-joined
 * SerializedProfile. BindToModel turns both sources into the sample's UntersuchungsAuftraege and
 * writes SerializedProfile again, so the two methods form a round trip. The first row's mapper
 * gets a handler that picks a default catalog entry once its entries load, then removes itself.
 * PrepareCopyValues resets rows and profiles for a copied form.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.ExtensionInterface.Shared.UntersuchungsProfile;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;
using MobileXT.syveVel.untersuchungsauftrag;
using System;

namespace MobileXT.syveVel.untersuchungsauftrag
{
    public class AttachmentFormBBUntersuchungsauftragViewModel : DocumentFormBase<FmProbenahme>
    {       
        /// <summary>
        /// Constructor initializes view model with its view.
        /// </summary>
        /// <param name="view">The view which provides display capabilities.</param>
        /// <param name="catalogEntryRepository">The catalog entry repository for catalog entry related actions.</param>
        public AttachmentFormBBUntersuchungsauftragViewModel(IDocumentFormBaseView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            // The collection is created here so it is never null, since BindToModel reads its
            // Count without a check; the handler keeps UProfileText in step with it.
            SelectedUProfiles = new ObservableCollection<UntersuchungsAuftragsProfil>();
            SelectedUProfiles.CollectionChanged += SelectedUProfilesOnCollectionChanged;
        }

        private UAuftragZusatzList<UAuftragZusatz> uAuftragZusatzList;
        [SerializeModelProperty(IsExportProperty = false)]
        public UAuftragZusatzList<UAuftragZusatz> UAuftragZusatzList
        {
            get { return uAuftragZusatzList; }
            set
            {
                if (uAuftragZusatzList != value)
                {
                    uAuftragZusatzList = value;
                    RaisePropertyChanged("UAuftragZusatzList");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Betriebsadresse { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry UZiel { get; set; }

        private string uProfileText;
        [SerializeModelProperty]
        public string UProfileText
        {
            get { return uProfileText; }
            set
            {
                if (uProfileText != value)
                {
                    uProfileText = value;
                    RaisePropertyChanged("UProfileText");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string SerializedProfile { get; set; }

        private List<UntersuchungsAuftragsProfil> uProfilList;
        public List<UntersuchungsAuftragsProfil> UProfilList
        {
            get { return uProfilList; }
            set
            {
                if (uProfilList != value)
                {
                    uProfilList = value;
                    RaisePropertyChanged("UProfilList");
                }
            }
        }

        private ObservableCollection<UntersuchungsAuftragsProfil> selectedUProfiles;
        public ObservableCollection<UntersuchungsAuftragsProfil> SelectedUProfiles
        {
            get { return selectedUProfiles; }
            set
            {
                if (selectedUProfiles != value)
                {
                    selectedUProfiles = value;
                    RaisePropertyChanged("SelectedUProfiles");
                }
            }
        }

        private void SelectedUProfilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Example: profiles named "P1" and "P2" give "P1, P2"; an empty selection gives an
            // empty string.
            UProfileText = string.Join(", ", SelectedUProfiles.Select(val => val.Name));
        }

        public override void BindToViewModel(FmProbenahme fmProbenahme)
        {
            base.BindToViewModel(fmProbenahme);

           // The whole profile catalog is reloaded on each bind, and the restore below matches
           // saved names against this list.
           UProfilList = catalogEntryRepository.ListAllUntersuchungsAuftragsProfile().ToList();

            // An existing row list is kept and refreshed against the repository; otherwise 30
            // empty rows are created. Both branches read index 0, so the list must hold at least
            // one row.
            if (UAuftragZusatzList != null)
            {
                UAuftragZusatzList.Refresh(catalogEntryRepository);
                UAuftragZusatzList[0].UAuftragMapper.PropertyChanged += UAuftragMapperOnPropertyChanged;
            }
            else
            {
                UAuftragZusatzList = new UAuftragZusatzList<UAuftragZusatz>();
                UAuftragZusatzList.AddEmptyUAuftragZusatzItems(30, catalogEntryRepository);
                UAuftragZusatzList[0].UAuftragMapper.PropertyChanged += UAuftragMapperOnPropertyChanged;
            }

            // Every row's mapper is filtered to catalog entries whose Auswahl flag is set.
            this.uAuftragZusatzList.ForEach(uAuf => uAuf.UAuftragMapper.UpdateFilter(u => u.Auswahl));

            // Example: "P1;P2" splits into ["P1","P2"], and each catalog profile with one of those
            // names is added in catalog order; saved names missing from the catalog are dropped.
            // The handler is detached during the adds, so UProfileText is not rebuilt here.
            if (SerializedProfile != null)
            {
                var profile = SerializedProfile.Split(';');
                SelectedUProfiles.CollectionChanged -= SelectedUProfilesOnCollectionChanged;
                UProfilList.ForEach(prof =>
                {
                    if (profile.Any(tp => tp == prof.Name))
                    {
                        SelectedUProfiles.Add(prof);
                    }
                });
                SelectedUProfiles.CollectionChanged += SelectedUProfilesOnCollectionChanged;
            }

            this.CurrentAccount = fmProbenahme.Account;
        }

        private void UAuftragMapperOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // "Item[]" is the name raised when the mapper's indexed content changes. Until the
            // mapper is loaded the handler stays attached; once loaded it sets code "010103" only
            // if nothing is selected, then unsubscribes, so it acts once per subscription.
            if (propertyChangedEventArgs.PropertyName == "Item[]" && UAuftragZusatzList[0].UAuftragMapper.IsLoaded)
            {
                if (UAuftragZusatzList[0].UAuftragMapper.SelectedEntry == null)
                {
                    UAuftragZusatzList[0].UAuftragMapper.SafeSetValue(cat => cat.FirstOrDefault(e => e.Code == "010103"));
                }
                UAuftragZusatzList[0].UAuftragMapper.PropertyChanged -= UAuftragMapperOnPropertyChanged;
            }
        }

        public override void BindToModel(FmProbenahme fmProbenahme)
        {
            var untersuchungsAuftraege = new List<UntersuchungsAuftrag>();

            if (UAuftragZusatzList != null)
            {
                // Rows whose conversion returns null are left out.
                untersuchungsAuftraege.AddRange(from itm in this.UAuftragZusatzList select itm.ConvertToUntersuchungsAuftrag() into itm where itm != null select itm);          
            }

            // SerializedProfile is rewritten on every save, so clearing all profiles clears it
            // too.
            if (SelectedUProfiles.Count > 0)
            {
                // Each selected profile appends every order that the catalog lists for it, with
                // units copied from the catalog entry; orders shared by two profiles appear twice.
                foreach (var u in SelectedUProfiles)
                {
                    untersuchungsAuftraege.AddRange(
                        catalogEntryRepository.FindAllUntersuchungsAuftraegeByProfil(u.Name).Select(up => new UntersuchungsAuftrag
                                {Untersuchung = up, Masseinheit = up.EinheitenCatalogEntry, BezugsMasseinheit = up.BezugsMasseinheitCatalogEntry}));
                }
            }

            // Example: selected "P1" and "P2" give "P1;P2", the format BindToViewModel splits on.
            SerializedProfile = string.Join(";", SelectedUProfiles.Select(s => s.Name));

            fmProbenahme.UntersuchungsAuftraege = untersuchungsAuftraege;
            // Labor is always set to the catalog entry with code "122104", whatever the form
            // holds.
            fmProbenahme.Labor = this.catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>("122104");
            // The base call comes after the sample's fields are set.
            base.BindToModel(fmProbenahme);
        }

        public override void InitialValues()
        {
            // The four Betrieb fields are joined with single spaces, so an empty field leaves a
            // double space; DomainModel.Betrieb must not be null.
            Betriebsadresse = string.Format("{0} {1} {2} {3}", DomainModel.Betrieb.Bezeichnung, DomainModel.Betrieb.Zusatzbezeichnung, DomainModel.Betrieb.StrasseHausnummer, DomainModel.Betrieb.PlzOrt);
        }

        public override void PrepareCopyValues()
        {
            base.PrepareCopyValues();
            // Clearing fires CollectionChanged, so UProfileText becomes empty. The rows are then
            // rebuilt as in BindToViewModel's new-list branch, which needs the list that
            // BindToViewModel has already set.
            SelectedUProfiles.Clear();
            UAuftragZusatzList.Clear();
            UAuftragZusatzList.AddEmptyUAuftragZusatzItems(30, catalogEntryRepository);
            UAuftragZusatzList[0].UAuftragMapper.PropertyChanged += UAuftragMapperOnPropertyChanged;
            this.uAuftragZusatzList.ForEach(uAuf => uAuf.UAuftragMapper.UpdateFilter(u => u.Auswahl));
        }
    }
}
