/*
 * Builds view models together with their views from a MEF container. CreateViewWithViewModel finds
 * the view class by reflection and builds it from container exports. It then builds the view
 * model, passing that view as the first argument and exports for the rest, both through
 * CreateWithExports. CreateForDynamicTypedViewModel handles two fixed view model types with direct
 * constructor calls and rejects every other type.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Waf.Applications;
using System.Windows;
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
        /// Creates the view model together with its view: the view model's constructor names the view
        /// interface first; the view is the class of this assembly implementing it, and where several do, the one
        /// named like the view model (XViewModel: XView or XWindow). All other constructor parameters of both are
        /// taken from the container.
        /// </summary>
        public TViewModelClass CreateViewWithViewModel<TViewModelClass>() where TViewModelClass : ViewModel
        {
            // Sorting descending by the attribute flag puts a constructor marked
            // [ImportingConstructor] first. Without one, the first constructor that reflection
            // returns is used.
            var viewModelConstructor = typeof(TViewModelClass).GetConstructors()
                .OrderByDescending(c => c.GetCustomAttributes(typeof(ImportingConstructorAttribute), false).Any())
                .First();
            var viewInterface = viewModelConstructor.GetParameters().First().ParameterType;
            var viewTypes = typeof(ViewFactoryService).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && viewInterface.IsAssignableFrom(t)).ToList();
            // Replace removes every "ViewModel" in the name, so OrderListViewModel becomes
            // OrderList and matches OrderListView or OrderListWindow. The name is consulted only
            // when more than one class implements the view interface.
            var viewName = typeof(TViewModelClass).Name.Replace("ViewModel", "");
            var viewType = viewTypes.Count == 1 ? viewTypes[0] : viewTypes.FirstOrDefault(t => t.Name == viewName + "View" || t.Name == viewName + "Window");
            if (viewType == null)
            {
                throw new NotSupportedException(string.Format("No view implements {0} for the ViewModel Class {1}", viewInterface.Name, typeof(TViewModelClass).Name));
            }

            // The view is built through its constructor with the most parameters, and every
            // parameter is filled from the container.
            var view = CreateWithExports(viewType.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First(), null);
            return (TViewModelClass)CreateWithExports(viewModelConstructor, view);
        }

        private object CreateWithExports(ConstructorInfo constructor, object first)
        {
            var parameters = constructor.GetParameters();
            var arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // Index 0 takes the supplied view when one is given. Every other parameter is
                // resolved through the container's GetExportedValue<T>() for its type, which
                // throws unless exactly one export matches. Errors thrown inside Invoke arrive
                // wrapped in a TargetInvocationException.
                arguments[i] = (i == 0 && first != null)
                    ? first
                    : GetExportedValueMethod.MakeGenericMethod(parameters[i].ParameterType).Invoke(container, null);
            }
            return constructor.Invoke(arguments);
        }

        /// <summary>
        /// The overload with no parameters is the generic GetExportedValue&lt;T&gt;(), closed for
        /// each parameter type in CreateWithExports.
        /// </summary>
        private static readonly MethodInfo GetExportedValueMethod =
            typeof(ExportProvider).GetMethod("GetExportedValue", Type.EmptyTypes);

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

            // rt was built as exactly the requested type, so the as cast returns that view model.
            return rt as TViewModelType;
        }
    }
}
