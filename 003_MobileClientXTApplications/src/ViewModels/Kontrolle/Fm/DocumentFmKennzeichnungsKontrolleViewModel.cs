/*
 * Moves KennzeichnungsKontrolle positions between an FmKontrolle and editable view types, in both
 * directions. InternalBindToViewModel maps each stored position into a
 * FmKennzeichnungsKontrollPositionViewType and replaces its catalog values with entries from the
 * local catalogs. It also links the view type to its Kontrollpunkt inside the Kontrollbereich
 * flagged IsKennzeichnungsKontrollWrapper. InternalBindToModel does the reverse: it empties that
 * Bereich and the Kontrolle's position list, then rebuilds both from the view types, one
 * Kontrollpunkt per position. The catalogs are read from their backing fields during binding, so
 * they need values before a Kontrolle is bound for those lookups to have anything to find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.ViewTypes.Fm;
using MobileClientXT.Applications.Views.Kontrolle.Fm;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Fm
{
    public class DocumentFmKennzeichnungsKontrolleViewModel : DocumentKennzeichnungsKontrolleBaseViewModel
    {
        #region fields

        /// <summary>
        /// InternalBindToViewModel and HandleKennzPosInvArtChanged read these backing fields
        /// directly rather than through the properties.
        /// </summary>
        private IList<FuttermittelartCatalogEntry> _futtermittelArtenCatalog;
        private IList<LaenderCatalogEntry> _herkunftsLandCatalog;
        private IList<HerstellerCatalogEntry> _herstellerCatalog;
        /// <summary>
        /// Haendler and Transporteur are kept as IEnumerable, and Hersteller is an IList, so any of
        /// the three can be handed to a position's InvAddressesCatalog.
        /// </summary>
        private IEnumerable<HaendlerCatalogEntry> _haendlerCatalog;
        private IEnumerable<TransporteurCatalogEntry> _transporteurCatalog;
        private IEnumerable<InverkehrbringerArtenCatalogEntry> _inverkehrbringerArtenCatalog;

        #endregion

        /// <summary>
        /// Registers both AutoMapper directions between FmKennzeichnungsKontrollPosition and its
        /// view type. InternalBindToViewModel uses model to view and InternalBindToModel uses view
        /// to model. The maps go to the static Mapper, so they are registered again with each new
        /// instance.
        /// </summary>
        public DocumentFmKennzeichnungsKontrolleViewModel(IDocumentFmKennzeichnungsKontrolleView view)
            : base(view)
        {
            Mapper.CreateMap<FmKennzeichnungsKontrollPosition, FmKennzeichnungsKontrollPositionViewType>();
            Mapper.CreateMap<FmKennzeichnungsKontrollPositionViewType, FmKennzeichnungsKontrollPosition>();

            // do not remove this, otherwise binding does not get initialized correctly and results in
            // e.g. fuettermittelArtenCatalog being empty after initialization of this object
            isValid = true;
            // Plugs the null-normalising handler below into the delegate the base class exposes
            // for a change of the selected position.
            HandleSelectedKennzeichnungsKontrollPositionChanged = DoHandleSelectedKennzeichnungsKontrollPositionChanged;
        }

        #region properties 

        /// <summary>
        /// Like the other catalog properties, the setter raises PropertyChanged only when a
        /// different list reference is assigned; changing items inside the same list raises
        /// nothing.
        /// </summary>
        public IList<FuttermittelartCatalogEntry> FuttermittelArtenCatalog
        {
            get { return _futtermittelArtenCatalog; }
            set
            {
                if (_futtermittelArtenCatalog != value)
                {
                    _futtermittelArtenCatalog = value;
                    RaisePropertyChanged("FuttermittelArtenCatalog");
                }
            }
        }

        public IList<LaenderCatalogEntry> HerkunftsLandCatalog
        {
            get { return _herkunftsLandCatalog; }
            set
            {
                if (_herkunftsLandCatalog != value)
                {
                    _herkunftsLandCatalog = value;
                    RaisePropertyChanged("HerkunftsLandCatalog");
                }
            }
        }

        public IList<HerstellerCatalogEntry> HerstellerCatalog
        {
            get { return _herstellerCatalog; }
            set
            {
                if (_herstellerCatalog != value)
                {
                    _herstellerCatalog = value;
                    RaisePropertyChanged("HerstellerCatalog");
                }
            }
        }

        public IEnumerable<HaendlerCatalogEntry> HaendlerCatalog
        {
            get { return _haendlerCatalog; }
            set
            {
                if (_haendlerCatalog != value)
                {
                    _haendlerCatalog = value;
                    RaisePropertyChanged("HaendlerCatalog");
                }
            }
        }

        public IEnumerable<TransporteurCatalogEntry> TransporteurCatalog
        {
            get { return _transporteurCatalog; }
            set
            {
                if (_transporteurCatalog != value)
                {
                    _transporteurCatalog = value;
                    RaisePropertyChanged("TransporteurCatalog");
                }
            }
        }

        public IEnumerable<InverkehrbringerArtenCatalogEntry> InverkehrbringerArtenCatalog
        {
            get { return _inverkehrbringerArtenCatalog; }
            set
            {
                if (_inverkehrbringerArtenCatalog != value)
                {
                    _inverkehrbringerArtenCatalog = value;
                    RaisePropertyChanged("InverkehrbringerArtenCatalog");
                }
            }
        }

        #endregion

        /// <summary>
        /// Normalises a newly selected position so that Hersteller, HerkunftsLand and
        /// Inverkehrbringer without a value end up null with their empty-text flag set. The
        /// argument is cast with as, so anything other than an
        /// FmKennzeichnungsKontrollPositionViewType, including null, makes kzPos null and the first
        /// property access throws.
        /// </summary>
        private void DoHandleSelectedKennzeichnungsKontrollPositionChanged(KennzeichnungsKontrollPositionBaseViewType viewType)
        {
            var kzPos = viewType as FmKennzeichnungsKontrollPositionViewType;

            // what if hersteller catalog is null thus no auto completion. empty textbox state occurring
            if (kzPos.Hersteller == null)
            {
                // Assigning a throwaway instance and then null makes the property change twice
                // instead of not at all. A setter that only reacts to a changed value therefore
                // still runs, even though the value starts and ends as null.
                kzPos.Hersteller = new HerstellerCatalogEntry();
                kzPos.Hersteller = null;
                kzPos.IsHerstellerTextEmpty = true;
            }

            if (kzPos.HerkunftsLand == null)
            {
                // Same throwaway-then-null sequence as for Hersteller, paired with the
                // HerkunftsLand empty-text flag.
                kzPos.HerkunftsLand = new LaenderCatalogEntry();
                kzPos.HerkunftsLand = null;
                kzPos.IsHerkunftsLandTextEmpty = true;
            }

            if (kzPos.Inverkehrbringer == null)
            {
                // Same sequence again, paired with the Inverkehrbringer address empty-text flag.
                kzPos.Inverkehrbringer = new CatalogEntryWithAddress();
                kzPos.Inverkehrbringer = null;
                kzPos.IsInvAddressTextEmpty = true;
            }
        }

        /// <summary>
        /// Picks a position's address catalog from its selected InverkehrbringerArt; each view type
        /// gets this as its AfterInvArtChangedAction in InternalBindToViewModel. ExternalId 11
        /// gives the Hersteller catalog, 12 the Haendler catalog and 14 the Transporteur catalog. A
        /// null entry or any other ExternalId, for example 13, leaves vt.InvAddressesCatalog as it
        /// was.
        /// </summary>
        public void HandleKennzPosInvArtChanged(FmKennzeichnungsKontrollPositionViewType vt,
            InverkehrbringerArtenCatalogEntry inverkehrbringerArtenCatalogEntry)
        {
            // Hersteller
            if (inverkehrbringerArtenCatalogEntry != null)
            {
                if (inverkehrbringerArtenCatalogEntry.ExternalId == 11)
                {
                    vt.InvAddressesCatalog = this._herstellerCatalog;
                }

                // Haendler
                if (inverkehrbringerArtenCatalogEntry.ExternalId == 12)
                {
                    vt.InvAddressesCatalog = this._haendlerCatalog;
                }

                // Transporteur
                if (inverkehrbringerArtenCatalogEntry.ExternalId == 14)
                {
                    vt.InvAddressesCatalog = this._transporteurCatalog;
                }
            }
        }


        #region overrides

        /// <summary>
        /// Expects an FmKontrolle; the as cast yields null for any other type, and the next line
        /// then throws.
        /// </summary>
        protected override void InternalBindToViewModel(KontrolleBase instance)
        {
            var kontrolle = instance as FmKontrolle;

            // Only the first Bereich flagged as wrapper is used, and the lambda's as cast assumes
            // every Bereich is an FmKontrollBereich.
            var kzkBereich = kontrolle.KontrollBereiche.FirstOrDefault(kb =>
                    (kb as FmKontrollBereich).IsKennzeichnungsKontrollWrapper);

            foreach (var kennzeichnungsKontrollPos in kontrolle.KennzeichnungsKontrollPositionList)
            {
                var fmKzkPosViewType = new FmKennzeichnungsKontrollPositionViewType();
                // Set before InverkehrbringerArt is assigned further down, so the callback is
                // already in place if that assignment triggers it.
                fmKzkPosViewType.AfterInvArtChangedAction = HandleKennzPosInvArtChanged;

                // Copies the stored position's members onto the new view type using the
                // model-to-view map registered in the constructor.
                Mapper.Map(kennzeichnungsKontrollPos, fmKzkPosViewType);

                // Set IsCustomHerstellerText flag for ViewType after initial loading of data from db.
                fmKzkPosViewType.IsCustomHerstellerText =
                    !string.IsNullOrEmpty(fmKzkPosViewType.HerstellerCustomText);

                // Set IsCustomInverkehrbringerText flag for ViewType after initial loading of data from db
                fmKzkPosViewType.IsCustomInverkehrbringerText =
                    !string.IsNullOrEmpty(fmKzkPosViewType.InverkehrbringerCustomText);

                // Looks up each stored catalog value in the matching local catalog via
                // FindCatEntryInLocalCat and assigns the result, overriding whatever the mapping
                // put into these properties.
                fmKzkPosViewType.FuttermittelArt = this.FindCatEntryInLocalCat(_futtermittelArtenCatalog,
                    kennzeichnungsKontrollPos.FuttermittelArt);
                fmKzkPosViewType.HerkunftsLand = this.FindCatEntryInLocalCat(_herkunftsLandCatalog,
                    kennzeichnungsKontrollPos.HerkunftsLand);
                fmKzkPosViewType.Hersteller = this.FindCatEntryInLocalCat(_herstellerCatalog,
                    kennzeichnungsKontrollPos.Hersteller);

                fmKzkPosViewType.InverkehrbringerArt = this.FindCatEntryInLocalCat(_inverkehrbringerArtenCatalog,
                    kennzeichnungsKontrollPos.InverkehrbringerArt);

                // abbrechen wenn kein inv art catalog gefunden wirde, sonst wird hier fmKzkPosViewType.InvAddressesCatalog ueberschrieben was zu leerer ComboBox.SelectedItem fuehrt
                if (fmKzkPosViewType.InvAddressesCatalog != null)
                {
                    // Matches the catalog entry Id against the stored InverkehrbringerId;
                    // FirstOrDefault yields null when no entry matches.
                    fmKzkPosViewType.Inverkehrbringer =
                        fmKzkPosViewType.InvAddressesCatalog.FirstOrDefault(
                            cat => String.Equals(cat.Id, kennzeichnungsKontrollPos.InverkehrbringerId));
                }

                // Suche und verknuepfe den passenden KP zur KZ Position.
                if (kzkBereich != null && kzkBereich.KontrollPunkte != null)
                {
                    // Search will be performed by KP ID.
                    KontrollPunktBase kp = kzkBereich.KontrollPunkte.FirstOrDefault(
                        kpt => String.Equals(kpt.Id, (kennzeichnungsKontrollPos as KennzeichnungsKontrollPositionBase).KontrollPunktId));

                    // Binden des KP an die View Type.
                    fmKzkPosViewType.KpViewType.BindToViewModel(kp);

                    // If no check point has the stored id, kp is null and no catalog entry is assigned.
                    if (kp != null)
                    {
                        // KontrollPunkteCatalog is passed for both catalog parameters.
                        fmKzkPosViewType.KpViewType.AssignKontrollPunktCatalogEntry(kp.KontrollPunkteCatalogEntry,
                           this.KontrollPunkteCatalog, this.KontrollPunkteCatalog);
                    }
                }

                // hack: if SortimentsPosition.Deleted == 1 then a further pre-link
                // is skipped, because the view.OK.IsEnabled is not set to true
                if (fmKzkPosViewType.SortimentsPosition != null && fmKzkPosViewType.SortimentsPosition.Deleted == 1)
                {
                    // Only the view type loses the deleted SortimentsPosition; the stored position
                    // object is not touched here.
                    fmKzkPosViewType.SortimentsPosition = null;
                }

                KennzeichnungsKontrollPositionList.Add(fmKzkPosViewType);
            }

            // first item is selected by default
            this.SelectedKennzeichnungsKontrollPosition = this.KennzeichnungsKontrollPositionList.FirstOrDefault();
        }

        /// <summary>
        ///     Adds reference from kontrollpunkt to kennzeichnungsKontrollPosition
        ///     options.
        /// </summary>
        /// <param name="instance">kontrolle instance</param>
        /// <returns>kontrolle instance</returns>
        protected override KontrolleBase InternalBindToModel(KontrolleBase instance)
        {
            // As in InternalBindToViewModel, anything other than an FmKontrolle makes kontrolle
            // null, and the next access throws.
            var kontrolle = instance as FmKontrolle;

            // search for KZ KP aka Wrapper Element
            var kzkBereich = kontrolle.KontrollBereiche.FirstOrDefault(kb =>
                (kb as FmKontrollBereich).IsKennzeichnungsKontrollWrapper);

            // Either way the wrapper Bereich ends up present in the Kontrolle. An existing one
            // loses its Kontrollpunkte, which the loop below rebuilds, one per position.
            if (kzkBereich == null)
            {
                // create KZ KB if it doesnt exists already
                kzkBereich = new FmKontrollBereich
                {
                    IsKennzeichnungsKontrollWrapper = true
                };
                kontrolle.KontrollBereiche.Add(kzkBereich);
            }
            else
            {
                // clear kz kp list for re-convert of pre-linked kz pos and kp
                // and convert of new entries...
                kzkBereich.KontrollPunkte.Clear();
            }

            // The wrapper is flagged as checked on every call, even when the position list is
            // empty.
            kzkBereich.IsKontrolliert = true;

            // clear kzkPositionList for re-conversion
            kontrolle.KennzeichnungsKontrollPositionList.Clear();

            // Rebuilds model objects from the view types in list order; the cast assumes every
            // entry is the Fm view type.
            foreach (var kennzeichnungsKontrollPositionVt in KennzeichnungsKontrollPositionList)
            {
                var kzkPosVt = (kennzeichnungsKontrollPositionVt as FmKennzeichnungsKontrollPositionViewType);
                
                // Reuses the Kontrollpunkt already linked to the view type, or starts a new
                // FmKontrollPunkt when there is none.
                KontrollPunktBase kontrollPunkt = kzkPosVt.KpViewType.KontrollPunkt ?? new FmKontrollPunkt();
                // The as cast turns a BindToModel result that is not an FmKontrollPunkt into null,
                // and the next line then throws.
                kontrollPunkt = kzkPosVt.KpViewType.BindToModel(kontrollPunkt) as FmKontrollPunkt;
                
                // Every Kontrollpunkt is marked Added, reused ones included, in line with the
                // wrapper's Kontrollpunkt list having been cleared for a full rewrite.
                kontrollPunkt.PersistenceState = ObjectState.Added;
                // Initialize runs before kontrollPunkt.Id is read for the position's
                // KontrollPunktId further down.
                kontrollPunkt.Initialize();

                if (kzkPosVt.FuttermittelArt != null)
                {
                    // GroupName takes the Futtermittelart name only when one is selected;
                    // otherwise the Kontrollpunkt keeps what BindToModel gave it.
                    kontrollPunkt.GroupName = kzkPosVt.FuttermittelArt.Name;
                }

                kzkBereich.KontrollPunkte.Add(kontrollPunkt);

                // Verknuepfen des VT KP mit KP.
                kzkPosVt.KpViewType.KontrollPunkt = kontrollPunkt;

                // link KP to KZK
                FmKennzeichnungsKontrollPosition fmKzkPos = new FmKennzeichnungsKontrollPosition
                {
                    PersistenceState = ObjectState.Added
                };

                fmKzkPos.Initialize();
                // The link is set before Mapper.Map, so any member the map also fills would
                // override it.
                fmKzkPos.KontrollPunktId = kontrollPunkt.Id;
                // Copies the view type's values onto the new model position through the
                // view-to-model map registered in the constructor.
                Mapper.Map(kzkPosVt, fmKzkPos);

                // "clear" temporary custom strings if IsCustom flags are false
                // nulling catalog entries to avoid foreign key constraint error
                if (kzkPosVt.IsCustomHerstellerText)
                {
                    // Example: with IsCustomHerstellerText true and both a catalog Hersteller and
                    // custom text set, only the custom text is kept. With the flag false, only the
                    // catalog entry is kept.
                    fmKzkPos.Hersteller = null;
                }
                else
                {
                    fmKzkPos.HerstellerCustomText = null;
                }

                if (kzkPosVt.IsCustomInverkehrbringerText)
                {
                    // Inverkehrbringer follows the same rule, except that the catalog link is
                    // cleared through InverkehrbringerId rather than an entry property.
                    fmKzkPos.InverkehrbringerId = null;
                }
                else
                {
                    fmKzkPos.InverkehrbringerCustomText = null;
                }
                
                kontrolle.KennzeichnungsKontrollPositionList.Add(fmKzkPos);
            }

            // Returns the same object it was given, changed in place.
            return instance;
        }

        #endregion
    }
}
