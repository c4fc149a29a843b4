/*
 * Splash window that shows up to two lines of text passed in through SetInfos: the first goes into
 * info1, the second into info2.
 */
namespace MobileClientXT.Presentation.Splash;
using System.Collections.Generic;
using Splash;
using System.Windows;

/// <summary>Interaction logic for indicateproductlineswitchscreen.xaml</summary>
public partial class IndicateProductLineSwitchScreen : Window, ISplashable
{
    public IndicateProductLineSwitchScreen()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Null or empty input leaves both texts unchanged. Entries after the second are ignored.
    /// </summary>
    public void SetInfos(List<string> infos)
    {
        if (infos == null)
        {
            return;
        }

        if (infos.Count > 0)
        {
            info1.Text = infos[0];
        }

        if (infos.Count <= 1)
        {
            return;
        }

        info2.Text = infos[1];
    }
}
