/*
 * Draws a resizable selection rectangle over a UI element and reports when the user finishes
 * dragging. The host calls StartSelection with the press point. The adorner's own MouseMove
 * handler then grows selectRect from that anchor while the left button is held, copies it into the
 * RectangleGeometry behind the single Path child, and asks the adorner layer to re-arrange. On
 * mouse-up the Path is hidden if either side is 10 or less, and Update is raised with whether the
 * Path is still visible. SetBrushImage can replace the green stroke with an image brush aligned to
 * the element.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace MobileClientXT.Presentation.Adorners
{
    public class RubberbandAdorner : Adorner
    {
        public delegate void UpdateEventHandler(object sender, RubberbandAdornerEventArgs e);

        private readonly UIElement adornedElement;

        private readonly RectangleGeometry geometry;

        private readonly Path rubberband;

        private Point _anchorPoint;

        /// <summary>
        /// Working copy of the selection. Rect is a struct, so geometry.Rect must be reassigned
        /// after each change for the outline to follow it.
        /// </summary>
        private Rect selectRect;

        public RubberbandAdorner(UIElement adornedElement) : base(adornedElement)
        {
            this.adornedElement = adornedElement;
            selectRect = new Rect();
            geometry = new RectangleGeometry();
            var rect = new Path
            {
                Data = geometry,
                StrokeThickness = 2,
                Stroke = Brushes.Green,
                Opacity = 0.8
            };
            Visibility = rect.Visibility = Visibility.Visible;
            rubberband = rect;
            AddVisualChild(rubberband);
            MouseMove += DrawSelection;
            MouseUp += EndSelection;
        }

        /// <summary>
        /// Returns a copy of the struct, so callers cannot change the selection through it.
        /// </summary>
        public Rect SelectRect
        {
            get { return selectRect; }
        }

        public Path Rubberband
        {
            get { return rubberband; }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public event UpdateEventHandler Update;


        protected override Size ArrangeOverride(Size size)
        {
            var finalSize = base.ArrangeOverride(size);
            ((UIElement)GetVisualChild(0)).Arrange(new Rect(new Point(), finalSize));
            return finalSize;
        }


        /// <summary>
        /// Uses the bitmap as the outline brush, so the stroke shows the matching part of the image
        /// under it. A null image or any exception leaves the previous stroke in place.
        /// </summary>
        public void SetBrushImage(BitmapSource image)
        {
            if (image == null)
                return;

            try
            {
                double width = adornedElement.RenderSize.Width;
                double height = adornedElement.RenderSize.Height;

                // Scales the image to the element's render size. For example, an 800-wide image on
                // a 400-wide element gives scaleX 0.5.
                var scaleX = width/image.Width;
                var scaleY = height/image.Height;

                TransformedBitmap bitmapTransform = new TransformedBitmap(image, new ScaleTransform(scaleX, scaleY));
                var bitmapInvertedTransform = MobileClientXT.Foundation.CommonUtils.InvertBitmapSource(bitmapTransform);

                ImageBrush imageBrush = new ImageBrush(bitmapInvertedTransform);
                // Viewbox and Viewport both equal the element's size in absolute units. Brush
                // point (x, y) therefore lands on element point (x, y), wherever the rectangle is.
                imageBrush.Viewbox = new Rect(0, 0, width, height);
                imageBrush.ViewboxUnits = BrushMappingMode.Absolute;
                imageBrush.Viewport = new Rect(0, 0, width, height);
                imageBrush.ViewportUnits = BrushMappingMode.Absolute;

                rubberband.Stroke = imageBrush;
                rubberband.Opacity = 1.00;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Places a 10 by 10 rectangle at the anchor. If the mouse is released without dragging,
        /// the rectangle is still no larger than 10, and EndSelection hides it.
        /// </summary>
        public void StartSelection(Point anchorPoint)
        {
            _anchorPoint = anchorPoint;

            selectRect.Size = new Size(10, 10);
            selectRect.Location = _anchorPoint;
            geometry.Rect = selectRect;

            // EndSelection hides only the Path, so a mismatch with the adorner's own visibility
            // means a previous selection was discarded and must be shown again.
            if (Visibility != rubberband.Visibility)
                Visibility = rubberband.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// On each axis the top-left is the smaller of the anchor and the pointer, clamped at 0,
        /// and the size is the distance from the anchor to the pointer clamped into the element.
        /// Example: anchor (100, 80), pointer (-20, 300) and element 400 by 250 give X 0, Y 80,
        /// Width |0 - 100| = 100 and Height |249 - 80| = 169.
        /// </summary>
        private void DrawSelection(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var anchorVector = e.GetPosition(adornedElement);
                if (anchorVector.X < _anchorPoint.X)
                {
                    selectRect.X = Math.Max(0, anchorVector.X);
                }
                else
                {
                    selectRect.X = _anchorPoint.X;
                }

                if (anchorVector.Y < _anchorPoint.Y)
                {
                    selectRect.Y = Math.Max(0, anchorVector.Y);
                }
                else
                {
                    selectRect.Y = _anchorPoint.Y;
                }

                double width = adornedElement.RenderSize.Width;
                double height = adornedElement.RenderSize.Height;

                selectRect.Width = Math.Abs(Math.Min(Math.Max(0, anchorVector.X), width - 1) - _anchorPoint.X);
                selectRect.Height = Math.Abs(Math.Min(Math.Max(0, anchorVector.Y), height - 1) - _anchorPoint.Y);
                geometry.Rect = selectRect;

                AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
                myAdornerLayer.InvalidateArrange();
            }

        }

        /// <summary>
        /// A selection of 10 or less on either side counts as a click, so Update reports false. The
        /// Path then stays hidden until the next StartSelection.
        /// </summary>
        private void EndSelection(object sender, MouseButtonEventArgs e)
        {
            if ((selectRect.Width <= 10) || (selectRect.Height <= 10))
            {
                rubberband.Visibility = Visibility.Hidden;
            }

            Update(this, new RubberbandAdornerEventArgs(rubberband.Visibility == Visibility.Visible));

            ReleaseMouseCapture();
        }

        protected override Visual GetVisualChild(int index)
        {
            return rubberband;
        }
    }

    public class RubberbandAdornerEventArgs : EventArgs
    {
        public bool ButtonEnabled;

        public RubberbandAdornerEventArgs(bool enableButton)
        {
            ButtonEnabled = enableButton;
        }
    }
}
