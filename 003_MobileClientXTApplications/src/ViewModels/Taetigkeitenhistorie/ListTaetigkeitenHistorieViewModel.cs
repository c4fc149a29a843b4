/*
 * Backs the activity history list. It exposes the elements to show, a selection collection, and a
 * list of attached files each paired with a text and a command. It also holds two selection
 * counters, a hosted output settings view, and back and delete commands. Most properties go
 * through SetProperty, which stores the value and raises PropertyChanged only when it differs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Domain;
using MobileClientXT.Applications.Views.Taetigkeitenhistorie;

namespace MobileClientXT.Applications.ViewModels.Taetigkeitenhistorie
{
    public class ListTaetigkeitenHistorieViewModel : ViewModel<IListTaetigkeitenHistorieView>
    {
        public ListTaetigkeitenHistorieViewModel(IListTaetigkeitenHistorieView view)
            : base(view)
        {
            // Both collections are created once here, so bindings start with non-null instances.
            // Their auto setters raise no PropertyChanged, and changes inside them are reported by
            // ObservableCollection itself.
            this.SelectedElements = new ObservableCollection<TaetigkeitHistorie>();
            Files = new ObservableCollection<Tuple<string, AttachedFile, ICommand>>();
        }

        private ICommand backCommand;
        public ICommand BackCommand
        {
            get { return backCommand; }
            set { this.SetProperty(ref this.backCommand, value, "BackCommand"); }
        }

        private ICommand deleteCommand;
        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
            set { this.SetProperty(ref this.deleteCommand, value, "DeleteCommand"); }
        }

        /// <summary>
        /// die Anzahl der ausgewählten Documente
        /// </summary>
        public int AnzahlSelectedDocuments
        {
            get { return this.anzahlSelectedDocuments; }
            set { this.SetProperty(ref this.anzahlSelectedDocuments, value, "AnzahlSelectedDocuments"); }
        }
        /// <summary>
        /// Not derived from SelectedElements here, so whoever changes the selection must also set
        /// this count.
        /// </summary>
        private int anzahlSelectedDocuments;

        
        /// <summary>
        /// die Anzahl der ausgewählten Druckvorlagen
        /// </summary>
        public int AnzahlSelectedFiles
        {
            get { return this.anzahlSelectedFiles; }
            set { this.SetProperty(ref this.anzahlSelectedFiles, value, "AnzahlSelectedFiles"); }
        }
        private int anzahlSelectedFiles;
        
        /// <summary>
        /// die Liste der Elemente zum Anzeigen
        /// </summary>
        public IEnumerable<TaetigkeitHistorie> ElementList
        {
            get { return this.elementList; }
            set { this.SetProperty(ref this.elementList, value, "ElementList"); }
        }
        private IEnumerable<TaetigkeitHistorie> elementList;

        public ObservableCollection<TaetigkeitHistorie> SelectedElements { get; set; }
        public ObservableCollection<Tuple<string, AttachedFile, ICommand>> Files { get; set; }

        private object documentOutputSettingsView;
        public object DocumentOutputSettingsView
        {
            get { return this.documentOutputSettingsView; }
            // Compared by reference, so a view object is announced only when a different instance
            // is assigned.
            set
            {
                if (this.documentOutputSettingsView != value)
                {
                    this.documentOutputSettingsView = value;
                    this.RaisePropertyChanged("DocumentOutputSettingsView");
                }
            }
        }
    }
}
