using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Views.Kontrolle.Fm;
using MobileClientXT.Foundation;

namespace MobileClientXT.Presentation.Views.Kontrolle.Fm
{
    /// <summary>
    /// Interaction logic for DocumentFmKennzeichnungsKontrolleView.xaml
    /// </summary>
    public partial class DocumentFmKennzeichnungsKontrolleView : UserControl, IDocumentFmKennzeichnungsKontrolleView
    {
        public DocumentFmKennzeichnungsKontrolleView()
        {
            InitializeComponent();
        }

        private void DocumentFmKennzeichnungsKontrolleView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }
    }
}
