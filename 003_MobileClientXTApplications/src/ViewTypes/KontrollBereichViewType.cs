/*
 * View model for one control area: a name, its list of control points and state flags, each
 * announced through INotifyPropertyChanged. EntnahmePlatz is derived, either as a fixed catalog
 * entry when the area stands for the whole site, or from the assigned BetriebsAbteilung.
 * HasVorbelegteVerstoesse is computed from the control points. It is re-announced when the list is
 * replaced, when IsKontrolliert or HasVerstoss is set, and on explicit request. The list is a
 * plain List, so callers that change it in place must call the Raise… methods themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewTypes
{
    public class KontrollBereichViewType : INotifyPropertyChanged
    {
        private string name;
        private List<KontrollPunktBaseViewType> kontrollPunkte;
        private bool isKontrolliert;
        private bool hasVerstoss;
        private bool isVisible;
        private bool isNeuerKontrollBereich;
        private bool isGesamteBetriebsStaette;
        public KontrollBereichViewType()
        {
            // The list starts empty, so HasVorbelegteVerstoesse returns false until points are
            // added.
            KontrollPunkte = new List<KontrollPunktBaseViewType>();
            isNeuerKontrollBereich = false;
            isVisible = true;
        }
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The place of the area in the catalog tree of places.
        /// </summary>
        public EntnahmeplatzCatalogEntry Node { get { return EntnahmePlatz; } }

        public EntnahmeplatzCatalogEntry EntnahmePlatz
        {
            get
            {
                // This check comes first, so the whole-site flag takes precedence over any
                // BetriebsAbteilung. Each call creates a new entry with a fixed Id, so two reads
                // are different objects and share only that Id.
                if (IsGesamteBetriebsStaette)
                    return new EntnahmeplatzCatalogEntry {Id = "2DC807CD48E7457E87B98A680C85922F"};
                if (BetriebsAbteilung != null) 
                    return BetriebsAbteilung.EntnahmeplatzCatalogEntry;
                // Gives null when the area is neither the whole site nor linked to a
                // BetriebsAbteilung.
                return null;
            }
        }

        public BetriebsAbteilung BetriebsAbteilung
        {
            get;
            set;
        }

        public KontrollBereichBase KontrollBereich
        {
            get;
            set;
        }

        public List<KontrollPunktBaseViewType> KontrollPunkte
        {
            get
            {
                return kontrollPunkte;
            }
            set
            {
                if (kontrollPunkte != value)
                {
                    kontrollPunkte = value;
                    RaisePropertyChanged("KontrollPunkte");
                    // The derived flag is read from this list, so replacing the list also
                    // re-announces it.
                    RaisePropertyChanged("HasVorbelegteVerstoesse");
                }
            }
        }

        /// <summary>
        /// Lets callers announce changes made to the list in place, which the setter cannot see. It
        /// does not re-announce HasVorbelegteVerstoesse; RaiseVorbelegteVerstoesseChanged does
        /// that.
        /// </summary>
        public void RaiseKontrollPunkteChanged()
        {
            RaisePropertyChanged("KontrollPunkte");
        }

        public bool IsKontrolliert
        {
            get
            {
                return isKontrolliert;
            }
            set
            {
                if (isKontrolliert != value)
                {
                    isKontrolliert = value;
                    RaisePropertyChanged("IsKontrolliert");
                }
                // This is raised even when the value is unchanged, so setting the same value still
                // refreshes bindings on the derived flag.
                RaisePropertyChanged("HasVorbelegteVerstoesse");
            }
        }

        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                if (isVisible != value)
                {
                    isVisible = value;
                    RaisePropertyChanged("IsVisible");
                }
            }
        }

        public bool HasVerstoss
        {
            get
            {
                return hasVerstoss;
            }
            set
            {
                if (hasVerstoss != value)
                {
                    hasVerstoss = value;
                    RaisePropertyChanged("HasVerstoss");
                }
                // As with IsKontrolliert, the derived flag is announced on every set, changed or
                // not.
                RaisePropertyChanged("HasVorbelegteVerstoesse");
            }
        }

        public bool IsNeuerKontrollBereich
        {
            get
            {
                return isNeuerKontrollBereich;
            }
            set
            {
                if (isNeuerKontrollBereich != value)
                {
                    isNeuerKontrollBereich = value;
                    RaisePropertyChanged("IsNeuerKontrollBereich");
                }
            }
        }

        /// <summary>
        /// Bei diesem Kontrollbereich handelt es sich um einen, welcher von der Betriebsstätte selbst vorgegeben wird ("Gesamte Betriebsstätte")
        /// </summary>
        public bool IsGesamteBetriebsStaette
        {
            get
            {
                return isGesamteBetriebsStaette;
            }
            set
            {
                if (isGesamteBetriebsStaette != value)
                {
                    isGesamteBetriebsStaette = value;
                    RaisePropertyChanged("IsGesamteBetriebsStaette");
                }
            }
        }

        public bool HasVorbelegteVerstoesse
        {
            get
            {
                // This is true when at least one control point has IsVorbelegterVerstoss set. It
                // is evaluated on each read.
                return KontrollPunkte.Any(x => x.IsVorbelegterVerstoss);
            }
        }

        public void RaiseVorbelegteVerstoesseChanged()
        {
            RaisePropertyChanged("HasVorbelegteVerstoesse");
        }

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(String propertyName)
        {
            // Copying the handler to a local first means that an unsubscribe between the null
            // check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
