/*
 * Holds one editable row of an examination order: a chosen order catalog entry, its unit and
 * reference unit, and four free-text values, each raising PropertyChanged only on a real change.
 * The three catalog mappers are null until InitializeMappers runs, and the UAuf setter skips
 * prefilling for any mapper that is still null. When UAuf changes to a non-null entry and
 * CanPrefill is true, the setter pushes that entry's unit and reference unit through the two unit
 * mappers. ConvertToUntersuchungsAuftrag turns a filled row into a domain order, or returns null
 * for rows without a usable order entry.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.ExtensionInterface.Shared.UntersuchungsProfile
{
    [Serializable]
    public class UAuftragZusatz : INotifyPropertyChanged
    {

        /// <summary>
        /// Prefilling is on from the start, so a new row takes its units from the order entry as
        /// soon as one is chosen.
        /// </summary>
        public UAuftragZusatz()
        {
            CanPrefill = true;
        }
        /// <summary>
        /// Each mapper is given a callback that assigns through the matching property setter, so
        /// change events and prefill logic run for mapped values. Calling this again replaces all
        /// three mappers.
        /// </summary>
        public void InitializeMappers(ICatalogEntryRepository catalogEntryRepository)
        {
            UAuftragMapper = new VmCatalogMapper<UntersuchungsAuftragCatalogEntry, UAuftragZusatz>(catalogEntryRepository, d => d.UAuf, null, entry => UAuf = entry, null, null) { SelectFromList = true };
            EinheitMapper = new VmCatalogMapper<EinheitenCatalogEntry, UAuftragZusatz>(catalogEntryRepository, d => d.Einheit, null, entry => Einheit = entry, null, null) { SelectFromList = true };
            BezugsMasseinheitMapper = new VmCatalogMapper<BezugsMasseinheitCatalogEntry, UAuftragZusatz>(catalogEntryRepository, d => d.BezugsEinheit, null, entry => BezugsEinheit = entry, null, null) { SelectFromList = true };
        }

        /// <summary>
        /// Plain property without change notification; the list groups rows by it and treats rows
        /// with an empty id separately.
        /// </summary>
        public string ProfileId { get; set; }

        /// <summary>
        /// Excluded from XML, like the other two mappers; the constructor does not create them, so
        /// after deserializing they stay null until InitializeMappers is called.
        /// </summary>
        [XmlIgnore]
        public VmCatalogMapper<UntersuchungsAuftragCatalogEntry, UAuftragZusatz> UAuftragMapper { get; set; }

        private UntersuchungsAuftragCatalogEntry uAuf;
        public UntersuchungsAuftragCatalogEntry UAuf
        {
            get { return uAuf; }
            set
            {
                // Assigning the current value does nothing: no event and no prefill.
                if (uAuf != value)
                {
                    uAuf = value;
                    RaisePropertyChanged("UAuf");

                    // Clearing UAuf leaves the units as they are. With CanPrefill false, as the
                    // list sets it during its refresh, units already stored on the row are not
                    // replaced by the entry's defaults.
                    if (CanPrefill && uAuf != null)
                    {
                        if (EinheitMapper != null)
                            EinheitMapper.SafeSetValue(cat => uAuf.EinheitenCatalogEntry);
                        if (BezugsMasseinheitMapper != null)
                            BezugsMasseinheitMapper.SafeSetValue(cat => uAuf.BezugsMasseinheitCatalogEntry);
                    }

                }
            }
        }

        /// <summary>
        /// Serialized with the row. The list turns it off during its refresh and back on once the
        /// restored entries have passed through the mappers.
        /// </summary>
        public bool CanPrefill { get; set; }


        [XmlIgnore]
        public VmCatalogMapper<EinheitenCatalogEntry, UAuftragZusatz> EinheitMapper { get; set; }

        private EinheitenCatalogEntry einheit;
        public EinheitenCatalogEntry Einheit
        {
            get { return einheit; }
            set
            {
                if (einheit != value)
                {
                    einheit = value;
                    RaisePropertyChanged("Einheit");
                }
            }
        }
        [XmlIgnore]
        public VmCatalogMapper<BezugsMasseinheitCatalogEntry, UAuftragZusatz> BezugsMasseinheitMapper { get; set; }

        private BezugsMasseinheitCatalogEntry bezugsEinheit;
        public BezugsMasseinheitCatalogEntry BezugsEinheit
        {
            get { return bezugsEinheit; }
            set
            {
                if (bezugsEinheit != value)
                {
                    bezugsEinheit = value;
                    RaisePropertyChanged("BezugsEinheit");
                }
            }
        }

        #region Properties

        private string deklariert;
        public string Deklariert
        {
            get { return deklariert; }
            set
            {
                if (deklariert != value)
                {
                    deklariert = value;
                    RaisePropertyChanged("Deklariert");
                }
            }
        }

        private string gefunden;
        public string Gefunden
        {
            get { return gefunden; }
            set
            {
                if (gefunden != value)
                {
                    gefunden = value;
                    RaisePropertyChanged("Gefunden");
                }
            }
        }

        private string abweichung;
        public string Abweichung
        {
            get { return abweichung; }
            set
            {
                if (abweichung != value)
                {
                    abweichung = value;
                    RaisePropertyChanged("Abweichung");
                }
            }
        }

        private string bemerkung;
        public string Bemerkung
        {
            get { return bemerkung; }
            set
            {
                if (bemerkung != value)
                {
                    bemerkung = value;
                    RaisePropertyChanged("Bemerkung");
                }
            }
        }
        #endregion


        /// <summary>
        /// True only when all four texts are null or empty and no catalog entry is set; a row with
        /// just Bemerkung "x" is not empty. Derived row types may override it.
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                return (string.IsNullOrEmpty(bemerkung) && string.IsNullOrEmpty(abweichung) && string.IsNullOrEmpty(Gefunden) && string.IsNullOrEmpty(Deklariert) && BezugsEinheit == null && UAuf == null && Einheit == null);
            }
        }

        public UntersuchungsAuftrag ConvertToUntersuchungsAuftrag()
        {
            // A row with texts but no order entry, or whose entry has a null or empty Id, yields
            // null, so callers must handle null results. Gefunden and Abweichung are not carried
            // into the result.
            if (IsEmpty || UAuf == null || string.IsNullOrEmpty(UAuf.Id) )
                return null;

            return new UntersuchungsAuftrag() 
            { 
                Bemerkung = this.Bemerkung
                , DeklarierterWert = this.Deklariert
                , Untersuchung = this.UAuf
                , BezugsMasseinheit = this.BezugsEinheit
                , Masseinheit = this.Einheit
            };
        }


        #region INotifyPropertyChanged Implementierung
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is read once into a local, so a subscriber leaving between the null
            // check and the call cannot cause a null reference.
            var PropertyChanged = this.PropertyChanged;   // macht es threadsafe <-> ReSharper
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
