/*
 * Declares what a documentation controller over a DomainType subtype offers: starting a new or an
 * edit run with options, showing a finish page with extra action buttons, an action called after
 * storing, and access to the current object and a store delegate for TaetigkeitBase.
 */
using MobileClientXT.Domain;
using System;

namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    public interface IDocumentationControllerBaseFuctions<TDomainType> where TDomainType : DomainType
    {
        /// <summary>
        /// Afteraction festlegen
        /// </summary>
        Action<TDomainType> AfterStoredAction { get; set; }
        void ClearFurtherActions();
        void AddFinishPageFurtherAction(Action furtherAction, string buttonTitle);
        void StartNew(DocumentationNewOptions options);
        void StartEdit(TDomainType editabledObject, DocumentationEditOptions editOptions = null);
        void ShowFinishPage(TransitionDirection direction);
        Action<TaetigkeitBase> GetStoreDelegate();
        void SetCurrentObject(object currentObj);
        TDomainType GetCurrent();
    }
}
