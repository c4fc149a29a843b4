/*
 * Generic base view model that binds a domain object to a WPF view, with dynamic member access,
 * validation reporting and catalog mapping. It sets itself as the view's DataContext, caches the
 * domain type's properties, and lets bindings read and write those properties by name through
 * DynamicObject, which forwards them to DomainModel. BindToViewModel and BindToModel move values
 * between the model, the registered IPropertyBinder mappers and, when the domain type has extended
 * properties, a serialized property group keyed by the concrete view model's type name. IsValid
 * reports validity changes together with the combined error text from DataErrorSupport and the
 * mappers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Waf.Applications;
using System.Windows.Threading;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.ExtensionInterface.Shared
{
    using System.Linq;
    using System.Threading;

    public class ViewModelBase<TDomain, TViewInterface> : DynamicObject, IDataErrorInfo, INotifyPropertyChanged where TViewInterface : IView
    {
        protected ICatalogEntryRepository catalogEntryRepository;

        protected bool isValid;
        private readonly TViewInterface view;

        private readonly DataErrorSupport dataErrorSupport;
        protected TDomain DomainModel;
        private readonly PropertyInfo[] objectProperties;

        #region Properties

        public event PropertyChangedEventHandler PropertyChanged;

        public TDomain BoundModel
        {
            get { return DomainModel; }
        }

        /// <summary>
        /// Mappers added through RegisterCatalogMapper; list order is the order in which they read
        /// and write during binding.
        /// </summary>
        private List<IPropertyBinder> registeredCatalogMappers = new List<IPropertyBinder>();


        #endregion

        #region Constructors

        protected ViewModelBase(TViewInterface view, ICatalogEntryRepository catalogEntryRepository)
        {
            this.catalogEntryRepository = catalogEntryRepository;

            isValid = true;
            dataErrorSupport = new DataErrorSupport(this);

            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            this.view = view;

            // On a WPF dispatcher thread, the DataContext assignment is queued with BeginInvoke,
            // so it runs after the current work, including derived constructors, completes; on
            // other threads it is set at once.
            if (SynchronizationContext.Current is DispatcherSynchronizationContext)
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => this.view.DataContext = this));
            }
            else
            {
                view.DataContext = this;
            }

            if (objectProperties == null)
            {
                // The lookup includes non-public instance properties, and TryGetMember and
                // TrySetMember then expose all of them by name.
                objectProperties = typeof(TDomain).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// A plain delegate field, so any code holding the view model can assign or invoke it
        /// directly.
        /// </summary>
        public ViewModelValidityChangedEventHandler ViewModelValidityChanged;


        #endregion

        #region @ IDataErrorInfo Members

        /// <summary>
        /// gets the error message for the property
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return dataErrorSupport.Error; }
        }

        /// <summary>
        /// gets the error message for the property with the given name
        /// </summary>
        string IDataErrorInfo.this[string memberName]
        {
            get { return dataErrorSupport[memberName]; }
        }

        protected DataErrorSupport DataErrorSupport
        {
            get { return dataErrorSupport; }
        }

        /// <summary>
        /// Status des Formulars in Abhängigkeit der enthaltenen Eingaben und Regeln
        /// </summary>
        public bool IsValid
        {
            get { return isValid; }
            set
            {
                // The callback runs on every assignment, even when the value is unchanged, and
                // receives the new value with the merged error text.
                if (ViewModelValidityChanged != null)
                {
                    StringBuilder errorMessage = new StringBuilder(dataErrorSupport.Error);
                    foreach (IPropertyBinder item in registeredCatalogMappers)
                    {
                        IDataErrorInfo errorInfo = item as IDataErrorInfo;
                        if (errorInfo != null && !string.IsNullOrEmpty(errorInfo.Error))
                        {
                            // Each mapper error goes on its own line after the view model's own
                            // error text; mappers without IDataErrorInfo, or with an empty error,
                            // add nothing.
                            errorMessage.Append(Environment.NewLine + errorInfo.Error);
                        }
                    }
                    ViewModelValidityChanged(this, value, errorMessage.ToString());
                }

                // Unlike the callback above, the stored flag and PropertyChanged change only when
                // the value actually differs.
                if (isValid != value)
                {
                    isValid = value;
                    this.RaisePropertyChanged("IsValid");
                }
            }
        }

        #endregion

        protected void RegisterCatalogMapper(IPropertyBinder catMapper)
        {
            // Null mappers are ignored. A mapper registered twice reads and writes twice, and each
            // Remove call drops only one entry.
            if (catMapper == null)
            {
                return;
            }

            registeredCatalogMappers.Add(catMapper);
        }

        protected void UnregisterCatalogMapper(IPropertyBinder catMapper)
        {
            if (catMapper == null)
            {
                return;
            }

            registeredCatalogMappers.Remove(catMapper);
        }

        public virtual void BindToViewModel(TDomain sourceModel)
        {
            this.DomainModel = sourceModel;

            if (typeof(IExtendedPropertiesProvider).ImplementsInterface(typeof(TDomain)))
            {
                // The property group stored under this view model's full type name is deserialized
                // onto this instance before the mappers run, so the second mapper pass below sees
                // the restored values.
                ModelPropertySerializationService.Deserialize(((IExtendedPropertiesProvider)sourceModel).ExtendedPropertiesContainer.GetPropertyGroup(this.GetType().FullName), this);
            }    

            //// bind model values first, afterwards the values from the view model
            this.registeredCatalogMappers.ForEach(a => a.ReadProperty(sourceModel));
            this.registeredCatalogMappers.ForEach(a => a.ReadProperty(this));
        }


        public virtual void BindToModel(TDomain targetModel)
        {
            //// first step, write catalog values to model
            this.registeredCatalogMappers.ForEach(a => a.WriteProperty(targetModel));

            //// write view model values now
            this.registeredCatalogMappers.ForEach(a => a.WriteProperty(this));

            // Serialization runs after the mappers have written into the view model, and the group
            // is stored under the same full type name that BindToViewModel reads back.
            if (typeof(IExtendedPropertiesProvider).ImplementsInterface(typeof(TDomain)))
            {
                ((IExtendedPropertiesProvider)targetModel).ExtendedPropertiesContainer.AddPropertyGroup(ModelPropertySerializationService.Serialize(this), this.GetType().FullName);
            }
        }


        public TViewInterface View
        {
            get { return this.view; }
        }


        /// <summary>
        /// Same view as View, exposed to derived classes such as DocumentFormBase, which cast it to
        /// IPrintableView.
        /// </summary>
        protected TViewInterface ViewCore
        {
            get { return this.view; }
        }

        /// <summary>
        /// Always returns this instance; assignments are ignored.
        /// </summary>
        public object DataContext
        {
            get { return this; }
            set { /* do nothing */ }
        }


        /// <summary>
        /// Raises the PropertyChanged event for the given property name.
        /// </summary>
        protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // When propertyName is omitted, CallerMemberName fills in the caller's member name;
            // for example, inside the setter of Foo it becomes "Foo".
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Tests the get member.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Dynamic reads of a domain property name return its value from DomainModel, or null
            // before a model is bound. Unknown names fall back to DynamicObject, which reports
            // failure.
            PropertyInfo prop = objectProperties.FirstOrDefault(p => p.Name == binder.Name);
            if (prop != null)
            {
                result = DomainModel != null ? prop.GetValue(DomainModel, null) : null;
                return true;
            }
            return base.TryGetMember(binder, out result);
        }

        /// <summary>
        /// Tests the set member.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var prop = objectProperties.FirstOrDefault(p => p.Name == binder.Name);
            if (prop != null)
            {
                if (DomainModel != null)
                {
                    // String input for a non-string property is converted with the property type's
                    // TypeConverter when possible; for example, "42" becomes 42 for an int
                    // property. Otherwise the string is passed on unchanged to SetValue.
                    if (value != null && value.GetType() == typeof(string) && prop.PropertyType != typeof(string))
                    {
                        TypeConverter tc = TypeDescriptor.GetConverter(prop.PropertyType);
                        if (tc.CanConvertFrom(value.GetType()))
                        {
                            value = tc.ConvertFrom(value);
                        }
                    }
                    var type = prop.PropertyType;
                    // Reference types and Nullable<T> accept null; null for any other value type
                    // throws NotSupportedException before SetValue is reached.
                    var isNullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
                    if (value == null && !isNullable)
                    {
                        throw new NotSupportedException();
                    }

                    prop.SetValue(DomainModel, value, null);
                }
                // The notification uses the dynamic member name and fires even when no model is
                // bound and nothing was stored.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(binder.Name));
                }

                return true;
            }
            return base.TrySetMember(binder, value);
        }

        /// <summary>
        /// oriented from NotificationObject from PRISM
        /// </summary>
        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> selectorExpression)
        {
            if (selectorExpression == null)
            {
                throw new ArgumentNullException("selectorExpression");
            }

            // Only a direct member access such as () => Name is accepted, and the accessed
            // member's name is the one raised.
            MemberExpression body = selectorExpression.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("The body must be a member expression");
            }

            RaisePropertyChanged(body.Member.Name);
        }

        protected bool SetField<T>(ref T field, T value, Expression<Func<T>> selectorExpression)
        {
            // Returns false and raises nothing when the default comparer finds the values equal;
            // otherwise it stores the new value and notifies for the selected property.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(selectorExpression);
            return true;
        }
    }
}
