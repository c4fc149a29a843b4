using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Media;
using MobileClientXT.Applications.Services;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using NLog;

namespace MobileClientXT.ExtensionInterface
{
    /// <summary>
    /// Modus in dem eine Extension verwendet wird
    /// </summary>
    public enum ExtensionFormMode
    {
        /// <summary>Extension neu anlegen</summary>
        efrmNew,
        /// <summary>vorhandene Extension editieren</summary>
        efrmEdit,
        /// <summary>Extension kopieren</summary>
        efrmCopy,
        /// <summary>Anlage ist am Datensatz nicht ausgewählt</summary>
        efrmUndefined
    }

    /// <summary>
    /// Die Schnittstelle für einen einzelne Extension (auf einem Reiter) in einem WDIC
    /// </summary>
    public interface IExtensionFormProviderContainer<TDomainType>
    {
        /// <summary>
        /// Zeigt einen Titel bei jeder EF falls diese mit der Operation CORE_EXTENSIONFORM_BREAKDOWN im CORE nicht aufgeteilt wird
        /// </summary>
        string GetContainerTitle();

        /// <summary>
        /// Initalisiert diese EFC aus der Struktur vom WDIC heraus
        /// </summary>
        void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository,
                                                      IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, TDomainType domainObject,
                                                      ExtensionFormMode formMode);

        /// <summary>
        /// Erstellt eine Liste aller EF anhand der Metadata im Extensiondescriptor
        /// </summary>
        IList<Tuple<object, IExtensionFormProvider<TDomainType>>> GetFormProviders();

        /// <summary>
        /// Kann dazu verwendet werden weitere Dokumente hinzuzufügen
        /// (z.b. HTML-Files oder anderes). Die Dokumente werden bei einem SAVE
        /// im WDIC als AttachedDocuments übergeben.
        /// </summary>
        List<AttachedDocument> CreateCombinedAttachedDocuments();
    }

    /// <summary>
    /// Die Schnittstelle für einen UserController
    /// </summary>
	public interface IExtensionFormProvider<TDomainType>
    {
        /// <summary>
        /// Von der Containerstruktur aufzurufen
        /// </summary>
        object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService,
                                           IControlStylingService controlStylingService, TDomainType domainObject, ExtensionFormMode formMode);

        /// <summary>
        /// Wird bei Schließen der Extension aufgerufen
        /// </summary>
        void InvokeActionsBeforeViewUnloads();

        /// <summary>
        /// Schreibt Werte aus dem Domain-Objekt in die Controls
        /// </summary>
        void SetValues(TDomainType domainObject);

        /// <summary>
        /// Schreibt Werte aus der View in das Domain-Object
        /// </summary>
        TDomainType GetResult(TDomainType domainObject = default(TDomainType));

        /// <summary>
        /// Liefert ein Visual das ausgedruckt werden soll
        /// </summary>
        Visual CreatePrintableVisual();

        /// <summary>
        /// Kann dazu verwendet werden weitere Dokumente hinzuzufügen
        /// (z.b. HTML-Files oder anderes). Die Dokumente werden bei einem SAVE
        /// im WDIC als AttachedDocuments übergeben.
        /// </summary>
        List<AttachedDocument> CreateAttachedDocuments();

        /// <summary>
        /// Die im WDIC Metadata Dialog gewählte Metadata Auftrag resp. die Stammdaten mal diese setzen
        /// </summary>
        void SetAccount(Account value);

        /// <summary>
        /// Raised by the form provider so that the hosting container can react to changes.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// errors defaults to an empty string when the form is valid.
        /// </summary>
        event ViewModelValidityChangedEventHandler ViewModelValidityChanged;
        /// <summary>
        /// Called when a Betrieb is changed elsewhere, so the form can update values that depend on
        /// it.
        /// </summary>
        void HandleBetriebModified(Betrieb modifiedBetrieb);
    }

    /// <summary>
    /// The optional errors parameter gives callers a default of "" when no text is passed.
    /// </summary>
    public delegate void ViewModelValidityChangedEventHandler(object sender, bool isValid, string errors = "");
}
