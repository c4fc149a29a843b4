/*
 * Extends the shared data-B view model with attachment data for a TamKontrolle record. A presence
 * flag and a count are kept consistent in the view model, loaded from the record in
 * BindToViewModel and written back in BindToModel. Both bind methods cast the record to
 * TamKontrolle, so any other KontrolleBase type throws InvalidCastException.
 */
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Tam
{
    public class DocumentTamKontrolleDatenBViewModel : DocumentKontrolleBaseDatenBViewModel
    {
        private bool isAnlagenVorhanden;
        private int anzahlAnlagen;

        public DocumentTamKontrolleDatenBViewModel(IDocumentKontrolleBaseDatenBView view) : base(view)
        {
        }

        public bool IsAnlagenVorhanden
        {
            get { return isAnlagenVorhanden; }
            set
            {
                if (isAnlagenVorhanden == value) return;
                isAnlagenVorhanden = value;
                RaisePropertyChanged(nameof(IsAnlagenVorhanden));
                // Keeps the count in line with the flag. Turning the flag on keeps a count above 1
                // and otherwise sets 1; turning it off sets 0. For example, a count of 3 stays 3
                // when the flag is turned on, and a count of 0 becomes 1.
                AnzahlAnlagen = isAnlagenVorhanden ? AnzahlAnlagen > 1 ? AnzahlAnlagen : 1 : 0;
            }
        }

        public int AnzahlAnlagen
        {
            get { return anzahlAnlagen; }
            set
            {
                if (anzahlAnlagen == value)
                    return;

                anzahlAnlagen = value;
                RaisePropertyChanged(nameof(AnzahlAnlagen));
            }
        }

        public override void BindToViewModel(KontrolleBase instance)
        {
            base.BindToViewModel(instance);
            var tamKontrolle = (TamKontrolle)instance;

            // The flag is derived from the stored count and set first. Its setter may set a
            // provisional count, which the next line then replaces with the exact stored value.
            IsAnlagenVorhanden = tamKontrolle.AnzahlAnlagen > 0;
            AnzahlAnlagen = tamKontrolle.AnzahlAnlagen;
        }

        public override KontrolleBase BindToModel(KontrolleBase instance)
        {
            var tamKontrolle = (TamKontrolle)base.BindToModel(instance);

            // Only the count is written back; a count of 0 is how an empty attachment state is
            // stored.
            tamKontrolle.AnzahlAnlagen = anzahlAnlagen;
            return tamKontrolle;
        }
    }
}
