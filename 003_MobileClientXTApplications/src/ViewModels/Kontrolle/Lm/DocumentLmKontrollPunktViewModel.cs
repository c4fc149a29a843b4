/*
 * Specialises the Kontrollpunkt view model for Lm: it supplies LmKontrollBereich and
 * LmKontrollPunkt as new instances and returns a filter that keeps only non-checklist
 * Kontrollbereiche.
 */
using System;

using MobileClientXT.Domain;

using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Lm
{
    public class DocumentLmKontrollPunktViewModel : DocumentKontrolleBasePunktViewModel
    {
        public DocumentLmKontrollPunktViewModel(IDocumentKontrolleBasePunktView view,
            IAttachedFileRepository fileRepository, IConfigurationService configurationService)
            : base(view, fileRepository, configurationService)
        {
        }

        #region overrides

        public override KontrollBereichBase ProvideNewKontrollBereichInstance()
        {
            return new LmKontrollBereich();
        }

        public override KontrollPunktBase ProvideNewKontrollPunktInstance()
        {
            return new LmKontrollPunkt();
        }

        /// <summary>
        /// Creates new filter method, which differentiates if a KontrollBereich
        /// is a checklist-KontrollBereich or not
        /// </summary>
        /// <returns></returns>
        public override Func<KontrollBereichBase, bool> GetKontrollbereichFilter()
        {
            // The filter keeps a Bereich only when IsChecklistenKontrollBereich is false. The as
            // cast means any Bereich that is not an LmKontrollBereich makes the filter throw.
            return kb => !(kb as LmKontrollBereich).IsChecklistenKontrollBereich;
        }

        #endregion
    }
}
