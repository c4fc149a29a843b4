/*
 * An InkCanvas whose strokes can be read out as a bitmap through Signature or as Base64 ISF text,
 * and restored from such text. A double click, when allowed, passes an empty EventArgs to
 * RequestSignatureDeviceManagerEvent as a reply slot. If the host fills in a device manager with
 * an attached pad, the pad's strokes replace the current ones.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Unterschriftenfeld: mit Stift, Finger oder Maus wird direkt hineingeschrieben. Ist <see cref="CanShowSignatureDialog"/>
    /// gesetzt, holt ein Doppelklick die Unterschrift von einem angeschlossenen Unterschriften-Pad: das Feld fragt mit
    /// <see cref="RequestSignatureDeviceManagerEvent"/> nach dem Gerätemanager und meldet die übernommene Unterschrift
    /// mit <see cref="SignatureSetExternalEvent"/>.
    /// </summary>
    public class ManualSignature : InkCanvas
    {
        public ManualSignature()
        {
            Background = System.Windows.Media.Brushes.White;
            MinHeight = 60;
            // A black 2-unit pen; FitToCurve smooths the strokes into curves.
            DefaultDrawingAttributes = new DrawingAttributes { Color = Colors.Black, Width = 2, Height = 2, FitToCurve = true };
        }

        public event EventHandler SignatureSetExternalEvent;

        public event EventHandler<EventArgs<ISignatureDeviceManager>> RequestSignatureDeviceManagerEvent;

        public bool CanShowSignatureDialog { get; set; }

        /// <summary>
        /// Die Unterschrift als Bild in der Größe des Felds, null solange nichts geschrieben ist.
        /// </summary>
        public Bitmap Signature
        {
            get
            {
                // Null rather than a blank image lets callers tell an empty field apart.
                if (Strokes.Count == 0)
                    return null;

                // Strokes may reach beyond the visible field, so each side uses the larger value.
                // E.g. a 300×60 field with strokes to x = 320.5 gives a width of Ceiling(320.5) =
                // 321.
                var bounds = Strokes.GetBounds();
                var width = (int)Math.Ceiling(Math.Max(ActualWidth, bounds.Right));
                var height = (int)Math.Ceiling(Math.Max(ActualHeight, bounds.Bottom));
                var visual = new DrawingVisual();
                using (var context = visual.RenderOpen())
                {
                    // The white rectangle is drawn first so the image has no transparent
                    // background.
                    context.DrawRectangle(System.Windows.Media.Brushes.White, null, new Rect(0, 0, width, height));
                    Strokes.Draw(context);
                }
                // At 96 DPI one device-independent unit is one pixel. Math.Max keeps both sizes at
                // least 1, because RenderTargetBitmap needs positive dimensions.
                var target = new RenderTargetBitmap(Math.Max(1, width), Math.Max(1, height), 96, 96, PixelFormats.Pbgra32);
                target.Render(visual);
                return CommonUtils.GetBitmap(target);
            }
        }

        public void ClearSignature()
        {
            Strokes.Clear();
        }

        /// <summary>
        /// Die Striche im ISF-Format als Base64-Text (für Unterschrift.Strokes), null ohne Striche.
        /// </summary>
        internal string GetStrokesText()
        {
            // No strokes give null, not an empty string.
            if (Strokes.Count == 0)
                return null;
            using (var stream = new MemoryStream())
            {
                Strokes.Save(stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        internal void SetStrokesText(string strokesText)
        {
            // Clearing first means null or empty text leaves an empty field instead of the old
            // strokes. Malformed Base64 makes Convert.FromBase64String throw after the strokes are
            // already gone.
            Strokes.Clear();
            if (string.IsNullOrEmpty(strokesText))
                return;
            using (var stream = new MemoryStream(Convert.FromBase64String(strokesText)))
            {
                Strokes.Add(new StrokeCollection(stream));
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The event is marked handled only when the pad delivered strokes; otherwise the
            // double click reaches the canvas as usual.
            base.OnPreviewMouseLeftButtonDown(e);
            if (e.ClickCount == 2 && CanShowSignatureDialog && TakeSignatureFromDevice())
                e.Handled = true;
        }

        private bool TakeSignatureFromDevice()
        {
            // Whatever a handler leaves in Value is used. With no handler, no manager or no
            // attached pad, the method stops.
            var request = new EventArgs<ISignatureDeviceManager>();
            RequestSignatureDeviceManagerEvent?.Invoke(this, request);
            var deviceManager = request.Value;
            if (deviceManager == null || !deviceManager.IsSignatureDeviceAttached())
                return false;

            var strokes = deviceManager.GetSignatureStrokes();
            // An empty stroke list from the pad leaves the current signature untouched.
            if (strokes == null || !strokes.Any())
                return false;

            // The pad's strokes replace, not extend, what was drawn.
            Strokes.Clear();
            Strokes.Add(new StrokeCollection(strokes));
            SignatureSetExternalEvent?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
