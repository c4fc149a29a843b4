// Plain stand-in for MahApps.Metro's MetroWindow, written for this project: a plain WPF Window.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
