/*
 * Models one feed-sampling assortment line whose feed type drives the rest of its state. Setting
 * FuttermittelArt can fill an empty Bezeichnung from the catalog name and switches the additive
 * list on or off by the feed code. Each change raises notifications so the two validation rules,
 * registered in the constructor on the base's error support, are evaluated again. Zusatzstoffe
 * exposes its stored list only while additives are enabled, and both rules report an error only
 * when validation is on and GetIsMandatoryField names the field as mandatory.
 */
using System;
using System.Collections.ObjectModel;
using MobileClientXT.Domain.Catalogs;
using System.Collections.Specialized;

namespace MobileClientXT.Domain
{
    public class FmSortimentsPosition : SortimentsPositionBase
    {
        private FuttermittelartCatalogEntry futtermittelArt;
        private bool isZusatzStoffeEnabled;
        private ObservableCollection<FuttermittelartCatalogEntry> zusatzstoffe;
        private ObservableCollection<TierartenCatalogEntry> tierarten;
        private string bemerkung;

        public FmSortimentsPosition()
        {
            Zusatzstoffe = new ObservableCollection<FuttermittelartCatalogEntry>();
            Zusatzstoffe.CollectionChanged += new NotifyCollectionChangedEventHandler(this.ZusatzstoffeChanged);

            Tierarten = new ObservableCollection<TierartenCatalogEntry>();
            Tierarten.CollectionChanged += new NotifyCollectionChangedEventHandler(this.TierartenChanged);

            if (this.dataErrorSupport != null)
            {
                dataErrorSupport.AddValidationRule("FuttermittelArt", this.ValidateFuttermittel);
                dataErrorSupport.AddValidationRule("Tierarten", this.ValidateTierarten);
            }
        }

        /// <summary>
        /// After the base switches validation off, notifications for the two validated properties
        /// let listeners re-query their errors.
        /// </summary>
        public override void DisableValidation()
        {
            base.DisableValidation();

            RaisePropertyChanged("FuttermittelArt");
            RaisePropertyChanged("Tierarten");
        }

        public FuttermittelartCatalogEntry FuttermittelArt
        {
            get { return futtermittelArt; }
            set
            {
                if (futtermittelArt != value)
                {
                    // A null value clears the feed type but leaves Bezeichnung and
                    // IsZusatzStoffeEnabled as they were.
                    if (value != null)
                    {
                        // The catalog name fills Bezeichnung only when it is empty, so a name
                        // already entered is kept.
                        if (string.IsNullOrEmpty(this.Bezeichnung))
                        {
                            this.Bezeichnung = value.Name;
                        }
                        if (value.Code != null)
                        {
                            // Example: code 0215 or 0301 enables additives, 0101 disables them; a
                            // null code keeps the current setting.
                            this.IsZusatzStoffeEnabled = value.Code.StartsWith("02") || value.Code.StartsWith("03");
                        }
                    }
                    futtermittelArt = value;
                    RaisePropertyChanged("FuttermittelArt");
                    // Tierarten is raised too because its validation depends on the feed code.
                    RaisePropertyChanged("Tierarten");
                }
            }
        }

        /// <summary>
        /// Returns an empty string for no error; with no GetIsMandatoryField delegate the field is
        /// treated as optional.
        /// </summary>
        private string ValidateFuttermittel(object objectInstance, string memberName)
        {
            if (disableValidation == false && FuttermittelArt == null)
            {
                if (this.GetIsMandatoryField != null && this.GetIsMandatoryField("SortimentFuttermittelArt"))
                {
                    return "Eine Futtermittelart muss zugeordnet werden";
                }
            }
            return "";
        }

        public bool IsZusatzStoffeEnabled
        {
            get
            {
                return isZusatzStoffeEnabled;
            }
            set
            {
                if (isZusatzStoffeEnabled != value)
                {
                    isZusatzStoffeEnabled = value;
                    RaisePropertyChanged("IsZusatzStoffeEnabled");
                    // The Zusatzstoffe getter depends on this flag, so its consumers are told to
                    // read it again.
                    RaisePropertyChanged("Zusatzstoffe");
                }
            }
        }

        public ObservableCollection<FuttermittelartCatalogEntry> Zusatzstoffe
        {
            get
            {
                // While disabled, each read returns a fresh empty collection, and items added to
                // it are lost; the stored list is kept and comes back once the flag is true.
                if (IsZusatzStoffeEnabled == false)
                {
                    return new ObservableCollection<FuttermittelartCatalogEntry>();
                }
                return zusatzstoffe;
            }
            set
            {
                if (zusatzstoffe != value)
                {
                    zusatzstoffe = value;
                    RaisePropertyChanged("Zusatzstoffe");
                }
            }
        }

        private void ZusatzstoffeChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("Zusatzstoffe");
        }

        public ObservableCollection<TierartenCatalogEntry> Tierarten
        {
            get { return tierarten; }
            set
            {
                if (tierarten != value)
                {
                    tierarten = value;
                    RaisePropertyChanged("Tierarten");
                }
            }
        }

        private void TierartenChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("Tierarten");
        }

        private string ValidateTierarten(object objectInstance, string memberName)
        {
            // A null collection never fails; the rule applies only to an empty one.
            if (disableValidation == false && Tierarten != null && Tierarten.Count == 0)
            {
                // Example: with no feed type or with code 0201, an empty list fails if mandatory;
                // with code 0301 or a null code it passes.
                if (FuttermittelArt == null || (FuttermittelArt != null && FuttermittelArt.Code != null && FuttermittelArt.Code.StartsWith("02")))
                {
                    if (this.GetIsMandatoryField != null && this.GetIsMandatoryField("SortimentTierarten"))
                    {
                        return "Eine Tierart muss ausgewählt werden (bei Mischfuttermitteln)";
                    }
                }
            }
            return "";
        }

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
    }
}
