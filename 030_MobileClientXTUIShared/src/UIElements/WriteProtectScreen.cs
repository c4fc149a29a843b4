using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Halbtransparente Sperrfläche über einem unterschriebenen Formular: sichtbar, solange das Formular
    /// (DataContext als <see cref="IExtensionWriteProtectionProvider"/>) schreibgeschützt ist, und fängt dann alle Eingaben ab.
    /// </summary>
    public class WriteProtectScreen : Border
    {
        private IExtensionWriteProtectionProvider provider;

        public WriteProtectScreen()
        {
            Background = new SolidColorBrush(Color.FromArgb(0x30, 0x80, 0x80, 0x80));
            Visibility = Visibility.Collapsed;
            DataContextChanged += (sender, e) => Attach(e.NewValue as IExtensionWriteProtectionProvider);
            Loaded += (sender, e) => Update();
        }

        private void Attach(IExtensionWriteProtectionProvider newProvider)
        {
            if (provider != null)
                provider.OnWriteProtectionChanged -= OnWriteProtectionChanged;
            provider = newProvider;
            if (provider != null)
                provider.OnWriteProtectionChanged += OnWriteProtectionChanged;
            Update();
        }

        private void OnWriteProtectionChanged(bool isWriteProtected)
        {
            Update();
        }

        private void Update()
        {
            Visibility = provider != null && provider.IsWriteProtected() ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
