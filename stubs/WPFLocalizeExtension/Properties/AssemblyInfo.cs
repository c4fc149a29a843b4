// Small working replacement for WPFLocalizeExtension, written for this project: the XAML namespace the views use
// (xmlns:lex="http://wpflocalizeextension.codeplex.com").
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Extensions")]
[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Providers")]
[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Engine")]
[assembly: XmlnsPrefix("http://wpflocalizeextension.codeplex.com", "lex")]
