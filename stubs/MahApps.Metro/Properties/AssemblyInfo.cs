// Plain stand-in for MahApps.Metro, written for this project: the XAML namespace the views use
// (xmlns:controls="http://metro.mahapps.com/winfx/xaml/controls").
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
