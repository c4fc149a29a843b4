/*
 * Sets up the process-step view model for control points of the Fm kind. It supplies new Fm
 * instances to its base class through factory overrides, and it returns a filter that hides
 * control areas flagged as marking-control wrappers or as checklist areas.
 */
using System;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Fm
{
    public class DocumentFmKontrollPunktViewModel : DocumentKontrolleBasePunktViewModel
    {
        public DocumentFmKontrollPunktViewModel(IDocumentKontrolleBasePunktView view, IAttachedFileRepository fileRepository, IConfigurationService configurationService)
     : base(view, fileRepository, configurationService)
        {
        }

        public override KontrollBereichBase ProvideNewKontrollBereichInstance()
        {
            return new FmKontrollBereich();
        }

        public override KontrollPunktBase ProvideNewKontrollPunktInstance()
        {
            return new FmKontrollPunkt();
        }

        public override Func<KontrollBereichBase, bool> GetKontrollbereichFilter()
        {
            // Every area passed in must be an FmKontrollBereich, because the as cast gives null
            // for any other type and reading a flag from it then throws a NullReferenceException.
            return kb => !(kb as FmKontrollBereich).IsKennzeichnungsKontrollWrapper && 
                          !(kb as FmKontrollBereich).IsChecklistenKontrollBereich;
        }
    }
}
