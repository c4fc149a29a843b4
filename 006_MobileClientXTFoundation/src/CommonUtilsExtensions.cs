/*
 * Extension-method front for static helpers of CommonUtils and UIUtils: each member passes its
 * receiver and arguments unchanged to one helper and returns its result, so results, null handling
 * and exceptions are the helper's.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// The helpers of CommonUtils and UIUtils in the extension-method form that callers use.
    /// </summary>
    public static class CommonUtilsExtensions
    {
        /// <summary>
        /// Every argument, defaults included, is passed explicitly, so a default here decides the
        /// call even if CommonUtils.CheckAccess declares other defaults; a plain path.CheckAccess()
        /// passes true, false, false.
        /// </summary>
        public static bool CheckAccess(this string path, bool directory = true, bool write = false, bool setRights = false) => CommonUtils.CheckAccess(path, directory, write, setRights);

        public static bool ContainsWords(this string textWithWords, string input, bool ignoreCase = true) => CommonUtils.ContainsWords(textWithWords, input, ignoreCase);

        public static string EnsureSafeFileName(this string filename, bool spaces = false) => CommonUtils.EnsureSafeFileName(filename, spaces);

        public static long GetFileSize(this string path) => CommonUtils.GetFileSize(path);

        public static string RemoveWhitespace(this string input) => CommonUtils.RemoveWhitespace(input);

        public static string ShortenString(this string s, int maxLenght) => CommonUtils.ShortenString(s, maxLenght);

        public static string TrimmedOrDefault(this string str, string def = null) => CommonUtils.TrimmedOrDefault(str, def);

        /// <summary>
        /// The receiver is the interface and the argument the implementing type, as in
        /// typeof(IFoo).ImplementsInterface(typeof(Foo)).
        /// </summary>
        public static bool ImplementsInterface(this Type interfaceType, Type implementorType, bool throwException = false) => CommonUtils.ImplementsInterface(interfaceType, implementorType, throwException);

        public static bool LambdaEquals<TSource, TValue>(this Expression<Func<TSource, TValue>> x, Expression<Func<TSource, TValue>> y) => CommonUtils.LambdaEquals(x, y);

        /// <summary>
        /// The name differs from the target: this forwards to CommonUtils.GetBitmapSource, turning
        /// a System.Drawing bitmap into a WPF BitmapSource.
        /// </summary>
        public static BitmapSource ToBitmapSource(this Bitmap bitmap) => CommonUtils.GetBitmapSource(bitmap);

        public static T FindParent<T>(this FrameworkElement element) where T : FrameworkElement => UIUtils.FindParent<T>(element);

        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject => UIUtils.FindVisualChild<T>(parent);

        /// <summary>
        /// IEnumerable is fully qualified because System.Collections.Generic is not imported here.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject => UIUtils.FindVisualChildren<T>(depObj);

        /// <summary>
        /// Point is fully qualified because System.Drawing, also imported, has its own Point.
        /// </summary>
        public static bool IsMouseOverTarget(this Visual target, Func<IInputElement, System.Windows.Point> getPosition) => UIUtils.IsMouseOverTarget(target, getPosition);

        public static int SetChildren<T>(this DependencyObject parent, Action<T> actOnChild) where T : DependencyObject => UIUtils.SetChildren<T>(parent, actOnChild);
    }
}
