// Small working replacement for WAF's System.Waf.Applications.Controller, written for this project from its
// callers: a base class for controllers that listens to change events without keeping their sources alive.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace System.Waf.Applications
{
    public abstract class Controller
    {
        // The weak event managers hold the handlers weakly; the controller keeps them as long as it lives.
        private readonly List<Delegate> weakEventHandlers = new List<Delegate>();

        protected void AddWeakEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }
            if (handler == null) { throw new ArgumentNullException(nameof(handler)); }
            EventHandler<PropertyChangedEventArgs> weakHandler = (sender, e) => handler(sender, e);
            weakEventHandlers.Add(weakHandler);
            PropertyChangedEventManager.AddHandler(source, weakHandler, string.Empty);
        }

        protected void AddWeakEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }
            if (handler == null) { throw new ArgumentNullException(nameof(handler)); }
            EventHandler<NotifyCollectionChangedEventArgs> weakHandler = (sender, e) => handler(sender, e);
            weakEventHandlers.Add(weakHandler);
            CollectionChangedEventManager.AddHandler(source, weakHandler);
        }
    }
}
