/*
 * Edit-form view model for a Kontrolle that could not be carried out. It hides the Pruefbericht
 * and Aktenzeichen fields and keeps a free-text Bemerkung. On top of what the base class binds, it
 * copies that text and IsNichtKontrolliert between the form and a KontrolleBase, and when writing
 * back it also fills Bezeichnung with a localized text carrying the start date.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using System.Waf.Applications;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{  
	public class DocumentNonConductableKontrolleDatenAViewModel : DocumentKontrolleBaseDatenAViewModel
    {
        I18N i18N;
        private string bemerkung;
        
        public DocumentNonConductableKontrolleDatenAViewModel(IDocumentKontrolleBaseDatenAView view, IConfigurationService configurationService)
            : base(view, configurationService)
        {
            i18N = new I18N("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");
        }
       

        /// <summary>
        /// Returns an error text only when Aktenzeichen is null or empty and the license's
        /// Fachbereich settings mark KontrolleAktenzeichen as mandatory. The settings are read only
        /// for an empty value, and the empty string means valid.
        /// </summary>
        public override string ValidateAktenzeichen(object objectInstance, string memberName)
        {
            return string.IsNullOrEmpty(Aktenzeichen) && configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleAktenzeichen") ? "Ein Aktenzeichen muss angegeben werden" : "";
        }

        public override bool IsShowPruefbericht
        {
            get { return false; }
        }

        public override bool IsShowAktenzeichen
        {
            get { return false; }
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

        public override void BindToViewModel(KontrolleBase instance)
        {
            base.BindToViewModel(instance);
            IsNichtKontrolliert = instance.IsNichtKontrolliert;
            Bemerkung = instance.Bemerkung;
        }

        public override KontrolleBase BindToModel(KontrolleBase instance)
        {
            KontrolleBase model = base.BindToModel(instance);
            model.Bemerkung = bemerkung;
            // StartTime is read from the model returned by base.BindToModel, and {0:d} formats it
            // as a short date in the current culture before it goes to i18N.Loc with the key and
            // the German text.
            model.Bezeichnung = i18N.Loc("Zeitbereich", "Nicht durchführbare Kontrolle", string.Format("{0:d}", model.StartTime));
            return model;
        }
    }
}
