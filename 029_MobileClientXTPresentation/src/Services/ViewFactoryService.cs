using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Dynamic;
using System.Windows;
using MobileClientXT.Applications.Common;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten;
using MobileClientXT.Applications.Views.Betriebsbesuch;
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Presentation.Views.Betriebsbesuch;
using MobileClientXT.Presentation.Views.Weiteretaetigkeiten;
using MobileClientXT.Applications.Services;

namespace MobileClientXT.Presentation.Services
{
    /// <summary>
    /// Creates the edit view models for visit and activity records, each paired with a new view.
    /// </summary>
    [Export(typeof (IViewFactoryService))]
    public class ViewFactoryService : IViewFactoryService
    {
        private readonly CompositionContainer container;

        [ImportingConstructor]
        public ViewFactoryService(CompositionContainer container, IXpsHelperService xpsHelperService)
        {
            this.container = container;
        }

        /// <summary>
        /// Only EditBetriebsBesuchViewModel and EditWeitereTaetigkeitViewModel are supported, and
        /// any other type throws NotSupportedException. Each call creates a new view and view model
        /// and resolves their services from the container again.
        /// </summary>
        public TViewModelType CreateForDynamicTypedViewModel<TViewModelType>() where TViewModelType : DynamicObject
        {
            Object rt = null;

            if (typeof(TViewModelType) == typeof(EditBetriebsBesuchViewModel))
            {
                var view = new EditBetriebsBesuchView(container.GetExportedValue<IMessageWindowService>());
                rt = new EditBetriebsBesuchViewModel(view, container.GetExportedValue<ICatalogEntryRepository>());
            }
            else if (typeof (TViewModelType) == typeof (EditWeitereTaetigkeitViewModel)) 
            {
                var view = new EditWeitereTaetigkeitView(container.GetExportedValue<IMessageWindowService>());
                rt = new EditWeitereTaetigkeitViewModel(view,
                    container.GetExportedValue<ICatalogEntryRepository>());
            }
            else 
            {
                throw new NotSupportedException(string.Format("This ViewModel Class {0} ist not supported", typeof(TViewModelType).Name));
            }

            return rt as TViewModelType;
        }
    }
}
