using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Views.Taetigkeitenhistorie;
using MobileClientXT.Foundation;

namespace MobileClientXT.Presentation.Views.Taetigkeitenhistorie
{
    /// <summary>
    /// Interaction logic for ListTaetigkeitenHistorieView.xaml
    /// </summary>
    public partial class ListTaetigkeitenHistorieView : UserControl, IListTaetigkeitenHistorieView
    {
        public ListTaetigkeitenHistorieView()
        {
            InitializeComponent();
        }

        private void ListTaetigkeitenHistorieView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }
    }
}
