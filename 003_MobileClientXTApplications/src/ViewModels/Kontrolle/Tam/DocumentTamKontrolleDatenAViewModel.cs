/*
 * Adds display fields for a selected responsible person and for a second group of person data to
 * the shared data-A view model of a control form. When the base class refreshes the selected
 * person, the override rebuilds the five responsible-person strings from that record, or clears
 * them when none is selected. The trader fields and the two unchanged-flags are changed only
 * through their public setters. Every setter skips equal values and otherwise raises a change
 * notification named with nameof, so bound views update only on real changes.
 */
using System;
using System.Linq;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Tam
{
    public class DocumentTamKontrolleDatenAViewModel : DocumentKontrolleBaseDatenAViewModel
    {
        private string verantwortlicherFunktion;
        private string verantwortlicherGeburtsdatum;
        private string verantwortlicherGeburtsort;
        private string verantwortlicherWohnanschrift;
        private string verantwortlicherTelefon;
        private bool isVerantwortlicherAngabenUnveraendert;
        private string gewerbetreibenderVorname;
        private string gewerbetreibenderNachname;
        private string gewerbetreibenderGeburtsdatum;
        private string gewerbetreibenderGeburtsort;
        private string gewerbetreibenderWohnanschrift;
        private string gewerbetreibenderTelefon;
        private bool isGewerbetreibenderAngabenUnveraendert;

        public DocumentTamKontrolleDatenAViewModel(IDocumentKontrolleBaseDatenAView view, IConfigurationService configurationService)
            : base(view, configurationService)
        {
        }

        /// <summary>
        /// Runs the base refresh first so SelectedVerantwortlicher reflects the current selection
        /// before it is read. Without a selection, all five display fields become null rather than
        /// empty strings.
        /// </summary>
        protected override void SetVerantwortlicherInfo()
        {
            base.SetVerantwortlicherInfo();

            if (SelectedVerantwortlicher == null)
            {
                VerantwortlicherFunktion = null;
                VerantwortlicherGeburtsdatum = null;
                VerantwortlicherGeburtsort = null;
                VerantwortlicherWohnanschrift = null;
                VerantwortlicherTelefon = null;
                return;
            }

            // Joins the function names with commas and then strips the outer commas and spaces.
            // For example, Leiter and Koch give ",Leiter,Koch" and then "Leiter,Koch"; an empty
            // list gives "".
            VerantwortlicherFunktion = SelectedVerantwortlicher.PersonalFunktionen
                .Aggregate("",
                    (current, pf) => current + "," + pf.Name).Trim(',', ' ');
            // A missing birth date gives an empty string, not null; a date of 5 March 1980 is
            // shown as 05.03.1980.
            VerantwortlicherGeburtsdatum = SelectedVerantwortlicher.Geburtsdatum == null
                ? ""
                : SelectedVerantwortlicher.Geburtsdatum.Value.ToString("dd.MM.yyyy");
            VerantwortlicherGeburtsort = SelectedVerantwortlicher.Geburtsort;
            // The trim removes the separator when one side of the address is empty. With no street
            // or house number, ", 12345 Ort" becomes "12345 Ort"; with every part empty the result
            // is "".
            VerantwortlicherWohnanschrift =
                $"{SelectedVerantwortlicher.Strasse} {SelectedVerantwortlicher.Hausnummer}, {SelectedVerantwortlicher.Plz} {SelectedVerantwortlicher.Ort}".Trim(',', ' ');
            VerantwortlicherTelefon = SelectedVerantwortlicher.Telefon;
        }

        /// <summary>
        /// The equality check stops a notification when the same string is assigned again, for
        /// example when SetVerantwortlicherInfo runs twice for the same person.
        /// </summary>
        public string VerantwortlicherFunktion
        {
            get { return verantwortlicherFunktion; }
            set
            {
                if (verantwortlicherFunktion == value) return;
                verantwortlicherFunktion = value;
                RaisePropertyChanged(nameof(VerantwortlicherFunktion));
            }
        }

        public string VerantwortlicherGeburtsdatum
        {
            get { return verantwortlicherGeburtsdatum; }
            set
            {
                if (verantwortlicherGeburtsdatum == value) return;
                verantwortlicherGeburtsdatum = value;
                RaisePropertyChanged(nameof(VerantwortlicherGeburtsdatum));
            }
        }

        public string VerantwortlicherGeburtsort
        {
            get { return verantwortlicherGeburtsort; }
            set
            {
                if (verantwortlicherGeburtsort == value) return;
                verantwortlicherGeburtsort = value;
                RaisePropertyChanged(nameof(VerantwortlicherGeburtsort));
            }
        }

        public string VerantwortlicherWohnanschrift
        {
            get { return verantwortlicherWohnanschrift; }
            set
            {
                if (verantwortlicherWohnanschrift == value) return;
                verantwortlicherWohnanschrift = value;
                RaisePropertyChanged(nameof(VerantwortlicherWohnanschrift));
            }
        }

        public string VerantwortlicherTelefon
        {
            get { return verantwortlicherTelefon; }
            set
            {
                if (verantwortlicherTelefon == value) return;
                verantwortlicherTelefon = value;
                RaisePropertyChanged(nameof(VerantwortlicherTelefon));
            }
        }

        /// <summary>
        /// Plain flag with no link to the responsible-person strings; changing it does not clear or
        /// refill them.
        /// </summary>
        public bool IsVerantwortlicherAngabenUnveraendert
        {
            get { return isVerantwortlicherAngabenUnveraendert; }
            set
            {
                if (isVerantwortlicherAngabenUnveraendert == value) return;
                isVerantwortlicherAngabenUnveraendert = value;
                RaisePropertyChanged(nameof(IsVerantwortlicherAngabenUnveraendert));
            }
        }

        /// <summary>
        /// The trader group repeats the same notify-on-change pattern; unlike the
        /// responsible-person fields, no method here derives these values from a domain record.
        /// </summary>
        public string GewerbetreibenderVorname
        {
            get { return gewerbetreibenderVorname; }
            set
            {
                if (gewerbetreibenderVorname == value) return;
                gewerbetreibenderVorname = value;
                RaisePropertyChanged(nameof(GewerbetreibenderVorname));
            }
        }

        public string GewerbetreibenderNachname
        {
            get { return gewerbetreibenderNachname; }
            set
            {
                if (gewerbetreibenderNachname == value) return;
                gewerbetreibenderNachname = value;
                RaisePropertyChanged(nameof(GewerbetreibenderNachname));
            }

        }

        public string GewerbetreibenderGeburtsdatum
        {
            get { return gewerbetreibenderGeburtsdatum; }
            set
            {
                if (gewerbetreibenderGeburtsdatum == value) return;
                gewerbetreibenderGeburtsdatum = value;
                RaisePropertyChanged(nameof(GewerbetreibenderGeburtsdatum));
            }
        }

        public string GewerbetreibenderGeburtsort
        {
            get { return gewerbetreibenderGeburtsort; }
            set
            {
                if (gewerbetreibenderGeburtsort == value) return;
                gewerbetreibenderGeburtsort = value;
                RaisePropertyChanged(nameof(GewerbetreibenderGeburtsort));
            }
        }

        public string GewerbetreibenderWohnanschrift
        {
            get { return gewerbetreibenderWohnanschrift; }
            set
            {
                if (gewerbetreibenderWohnanschrift == value) return;
                gewerbetreibenderWohnanschrift = value;
                RaisePropertyChanged(nameof(GewerbetreibenderWohnanschrift));
            }
        }

        public string GewerbetreibenderTelefon
        {
            get { return gewerbetreibenderTelefon; }
            set
            {
                if (gewerbetreibenderTelefon == value) return;
                gewerbetreibenderTelefon = value;
                RaisePropertyChanged(nameof(GewerbetreibenderTelefon));
            }
        }

        public bool IsGewerbetreibenderAngabenUnveraendert
        {
            get { return isGewerbetreibenderAngabenUnveraendert; }
            set
            {
                if (isGewerbetreibenderAngabenUnveraendert == value) return;
                isGewerbetreibenderAngabenUnveraendert = value;
                RaisePropertyChanged(nameof(IsGewerbetreibenderAngabenUnveraendert));
            }
        }
    }
}
