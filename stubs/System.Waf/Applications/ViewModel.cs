// Small working replacement for WAF's System.Waf.Applications.ViewModel and ViewModel<TView>, written for this
// project from its callers: a view model that knows its view and makes itself the view's DataContext.
using System.Threading;
using System.Waf.Foundation;
using System.Windows.Threading;

namespace System.Waf.Applications
{
    public abstract class ViewModel : Model
    {
        private readonly IView view;

        protected ViewModel(IView view)
        {
            if (view == null) { throw new ArgumentNullException(nameof(view)); }
            this.view = view;
            // On a WPF dispatcher thread the DataContext is set once the derived constructors have run
            // (views that need it earlier wait for it); elsewhere it is set at once.
            if (SynchronizationContext.Current is DispatcherSynchronizationContext)
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => view.DataContext = this));
            }
            else
            {
                view.DataContext = this;
            }
        }

        /// <summary>The view this view model belongs to.</summary>
        public object View { get { return view; } }
    }

    public abstract class ViewModel<TView> : ViewModel where TView : IView
    {
        private readonly TView view;

        protected ViewModel(TView view) : base(view)
        {
            this.view = view;
        }

        /// <summary>The view, typed by its interface.</summary>
        protected TView ViewCore { get { return view; } }
    }
}
