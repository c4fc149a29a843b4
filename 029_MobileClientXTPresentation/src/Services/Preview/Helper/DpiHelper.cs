using System;
using System.Drawing;

namespace MobileClientXT.Presentation.Services.Preview.Helper
{
    /// <summary>
    /// Horizontal and vertical resolution of the screen in dots per inch.
    /// </summary>
    public struct Dpi
    {
        public float HorizontalDpi { get; set; }
        public float VerticalDpi { get; set; }
    }

    /// <summary>
    /// Reads the current (logical) screen resolution.
    /// </summary>
    public static class DpiHelper
    {
        public static Dpi GetCurrentDpi()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return new Dpi { HorizontalDpi = g.DpiX, VerticalDpi = g.DpiY };
            }
        }
    }
}
