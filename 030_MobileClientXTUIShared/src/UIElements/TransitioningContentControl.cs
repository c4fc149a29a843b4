using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Inhaltsbereich, der einen neuen Inhalt kurz einblendet.
    /// </summary>
    public class TransitioningContentControl : ContentControl
    {
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent != null)
            {
                BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(250)));
            }
        }
    }
}
