/*
 * Adds an internal-service measure flag and a sample count to the second page of control data for
 * an Fm control. Binding copies the flag and the number of sampling entries from the FmKontrolle,
 * and CalcProbenanzahl later writes that stored count into the base class's samples-taken value.
 */
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Fm
{
    public class DocumentFmKontrolleDatenBViewModel : DocumentKontrolleBaseDatenBViewModel
    {
        /// <summary>
        /// Set during BindToViewModel from the number of sampling entries, and shown only when
        /// CalcProbenanzahl is called; until a bind has run, it stays 0.
        /// </summary>
        int probenAnzahl;

        public DocumentFmKontrolleDatenBViewModel(IDocumentKontrolleBaseDatenBView view)
            : base(view)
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

        bool isMassnahmeInnendienst;
        public bool IsMassnahmeInnendienst
        {
            // Reads true only when the order is also enabled, while the setter compares the raw
            // field; a change to IsAuftragEnabled does not raise a notification for this property.
            get { return isMassnahmeInnendienst && isAuftragEnabled; }
            set
            {
                if (isMassnahmeInnendienst != value)
                {
                    isMassnahmeInnendienst = value;
                    RaisePropertyChanged("IsMassnahmeInnendienst");
                }
            }
        }

        public override void BindToViewModel(KontrolleBase instance)
        {
            // The base class binds first, and then the Fm-specific values are copied from the same
            // instance, which must be an FmKontrolle.
            base.BindToViewModel(instance);
            FmKontrolle fmKontrolle = (FmKontrolle)instance;
            IsMassnahmeInnendienst = fmKontrolle.IsMassnahmeInnendienst;
            probenAnzahl = fmKontrolle.FmProbenahmenList.Count;
        }

        public override KontrolleBase BindToModel(KontrolleBase instance)
        {
            FmKontrolle fmKontrolle = (FmKontrolle)base.BindToModel(instance);
            // Saves the combined getter, so a flag of true with IsAuftragEnabled false is written
            // back as false.
            fmKontrolle.IsMassnahmeInnendienst = IsMassnahmeInnendienst;
            return fmKontrolle;
        }

        public void CalcProbenanzahl()
        {
            // Overwrites the samples-taken value with the count captured at the last bind, not
            // with the current length of the sampling list.
            ProbenEntnommenWert = probenAnzahl;
        }
    }
}
