/*
 * Builds a fixed-size, centred window entirely in code. It shows the exception's message in bold
 * at the top and its full ToString text in a scrollable read-only box, with an OK button that
 * closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MobileClientXT.Presentation.ExceptionDialog
{
	/// <summary>
	/// Shows an unhandled exception (message and details) to the user before the application shuts down.
	/// </summary>
	public class ExceptionDialogWindow : Window
	{
		public ExceptionDialogWindow(Exception exception)
		{
			Title = "GALSANIA Mobil XT";
			Width = 640;
			Height = 420;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;

			// IsDefault and IsCancel are both true, so Enter and Escape each trigger the button
			// and close the window.
			var closeButton = new Button { Content = "OK", Width = 90, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true, IsCancel = true };
			closeButton.Click += (s, e) => Close();
			var message = new TextBlock { Text = exception.Message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8), FontWeight = FontWeights.Bold };
			var details = new TextBox { Text = exception.ToString(), IsReadOnly = true, TextWrapping = TextWrapping.NoWrap, Margin = new Thickness(8, 0, 8, 0),
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

			// The details box is added last so that, with the DockPanel's default last-child fill,
			// it takes all the space between the message and the button.
			var panel = new DockPanel();
			DockPanel.SetDock(message, Dock.Top);
			DockPanel.SetDock(closeButton, Dock.Bottom);
			panel.Children.Add(message);
			panel.Children.Add(closeButton);
			panel.Children.Add(details);
			Content = panel;
		}
	}
}
