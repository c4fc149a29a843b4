/*
 * Draws a 24×24 arc and spins it with an endless one-second rotation that is started in the
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Drehender Kreisbogen als Wartesymbol (Splash-Screen, Fachbereichswechsel).
    /// </summary>
    public class LoadingIndicator : ContentControl
    {
        public LoadingIndicator()
        {
            // The centre (12,12) is the middle of the 24-unit path, so the arc turns in place.
            var rotation = new RotateTransform(0, 12, 12);
            // The arc runs clockwise from the top (12,2) with radius 10 to the left point (2,12).
            // The large-arc flag makes it three quarters of a circle, and the gap makes the
            // turning visible.
            Content = new Path
            {
                Width = 24,
                Height = 24,
                Stroke = Brushes.SteelBlue,
                StrokeThickness = 3,
                Data = Geometry.Parse("M 12,2 A 10,10 0 1 1 2,12"),
                RenderTransform = rotation
            };
            // One full turn per second, repeated for as long as the control exists.
            rotation.BeginAnimation(RotateTransform.AngleProperty,
                new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever });
        }
    }
}
