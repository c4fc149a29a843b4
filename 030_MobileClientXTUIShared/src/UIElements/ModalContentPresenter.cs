/*
 * Builds its own template in code: a Grid holding the normal content and, above it, a
 * half-transparent Border that carries ModalContent. Both parts are bound to IsModal, so the
 * content is disabled and the overlay shown together. Switching IsModal on also queues
 * ModalContentShownEvent on the dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Zeigt seinen Inhalt und darüber, solange <see cref="IsModal"/> gesetzt ist, <see cref="ModalContent"/> auf einer
    /// abgedunkelten Fläche, die den Inhalt darunter sperrt. Ist der modale Inhalt sichtbar und angeordnet, folgt
    /// <see cref="ModalContentShownEvent"/>.
    /// </summary>
    public class ModalContentPresenter : ContentControl
    {
        /// <summary>
        /// Only a change to true schedules the shown event.
        /// </summary>
        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(ModalContentPresenter),
                new PropertyMetadata(false, (d, e) => ((ModalContentPresenter)d).OnIsModalChanged((bool)e.NewValue)));

        /// <summary>
        /// Typed as UIElement; as with any element, one instance can have only one visual parent at
        /// a time.
        /// </summary>
        public static readonly DependencyProperty ModalContentProperty =
            DependencyProperty.Register("ModalContent", typeof(UIElement), typeof(ModalContentPresenter), new PropertyMetadata(null));

        /// <summary>
        /// Bubbles, so ancestors of the presenter can handle it.
        /// </summary>
        public static readonly RoutedEvent ModalContentShownEvent =
            EventManager.RegisterRoutedEvent("ModalContentShown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ModalContentPresenter));

        public ModalContentPresenter()
        {
            // Children of a single-cell Grid overlap, and the later overlay is drawn above the
            // content.
            var grid = new FrameworkElementFactory(typeof(Grid));

            // A ContentPresenter in a ControlTemplate picks up the templated parent's Content on
            // its own.
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            // IsEnabled is the inverse of IsModal; a disabled subtree takes no input, which locks
            // the content while modal.
            content.SetBinding(IsEnabledProperty, new Binding("IsModal") { RelativeSource = RelativeSource.TemplatedParent, Converter = new InverseBooleanConverter() });
            grid.AppendChild(content);

            var overlay = new FrameworkElementFactory(typeof(Border));
            // Alpha 0x80 gives roughly half-transparent black. The overlay covers the whole grid
            // and takes the clicks meant for the content.
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)));
            // The converter maps false to Collapsed, so the overlay takes no space or input when
            // not modal.
            overlay.SetBinding(VisibilityProperty, new Binding("IsModal") { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
            var modalContent = new FrameworkElementFactory(typeof(ContentPresenter));
            modalContent.SetBinding(ContentPresenter.ContentProperty, new Binding("ModalContent") { RelativeSource = RelativeSource.TemplatedParent });
            overlay.AppendChild(modalContent);
            grid.AppendChild(overlay);

            Template = new ControlTemplate(typeof(ModalContentPresenter)) { VisualTree = grid };
        }

        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        public UIElement ModalContent
        {
            get { return (UIElement)GetValue(ModalContentProperty); }
            set { SetValue(ModalContentProperty, value); }
        }

        public event RoutedEventHandler ModalContentShown
        {
            add { AddHandler(ModalContentShownEvent, value); }
            remove { RemoveHandler(ModalContentShownEvent, value); }
        }

        private void OnIsModalChanged(bool isModal)
        {
            // Switching off raises nothing.
            if (!isModal)
                return;

            // Erst nach dem Anordnen melden, damit die Empfänger die Größen des modalen Inhalts lesen können.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new System.Action(() =>
            {
                // IsModal is checked again because it may have been switched off before the queued
                // call runs; then no event is raised.
                if (IsModal)
                    RaiseEvent(new RoutedEventArgs(ModalContentShownEvent, this));
            }));
        }

        /// <summary>
        /// Any value that is not a bool true, including null, counts as false. Both directions
        /// therefore just negate, e.g. null becomes true and the content stays enabled.
        /// </summary>
        private class InverseBooleanConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(value is bool && (bool)value);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(value is bool && (bool)value);
            }
        }
    }
}
