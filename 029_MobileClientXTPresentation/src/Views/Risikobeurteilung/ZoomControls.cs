namespace MobileClientXT.Presentation.Views.Risikobeurteilung
{
    /// <summary>
    /// The zoom buttons as RiskChecklistView.xaml names them (its local xmlns is this namespace).
    /// </summary>
    public class ZoomControls : Views.ZoomControls
    {
    }
}
