/*
 * Switches form controls between a print look and an input look by swapping their WPF styles. The
 * constructor looks up nine print styles and nine input styles once from the application
 * resources. A missing key leaves its field null, and assigning null later resets a control to its
 * default style. SetStyles walks a control tree and hands each FrameworkElement to a setter such
 * as SetPrintStyle or SetInputStyle. These setters pick a style from the element's type and also
 * collapse or restore elements marked HideOnPrint. Elements whose DisableStyling reads true keep
 * their style, but HideOnPrint still applies to them.
 */
using System;
using System.Collections;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.UIElements;


namespace MobileClientXT.Presentation.Services
{
    [Export(typeof(IControlStylingService))]
    public class ControlStylingService : IControlStylingService
    {
        /// <summary>
        /// Styles applied by SetPrintStyle; each one is null if its key was not found.
        /// </summary>
        private readonly Style printCheckBoxStyle;
        private readonly Style printRadioButtonStyle;
        private readonly Style printSquareRadioButtonStyle;
        private readonly Style printTextBoxStyle;
        private readonly Style printDatePickerStyle;
        private readonly Style printAutoCompleteStyle;
        private readonly Style printManualSignatureStyle;
        private readonly Style printPredefinedTextBoxStyle;
        private readonly Style printComboBoxStyle;

        /// <summary>
        /// Styles applied by SetInputStyle to bring back the normal form look; each one is null if
        /// its key was not found.
        /// </summary>
        private readonly Style orgCheckBoxStyle;
        private readonly Style orgRadioButtonStyle;
        private readonly Style orgSquareRadioButtonStyle;
        private readonly Style orgTextBoxStyle;
        private readonly Style orgPreDefinedTextBoxStyle;
        private readonly Style orgComboBoxStyle;
        private readonly Style orgDatePickerStyle;
        private readonly Style orgAutoCompleteStyle;
        private readonly Style orgManualSignatureStyle;


        public ControlStylingService()
        {
            // TryFindResource returns null instead of throwing for a missing key, and the as cast
            // gives null for a resource that is not a Style. Application.Current must exist when
            // the service is created.
            printCheckBoxStyle = Application.Current.TryFindResource("xtPrintCheckBoxStyle") as Style;
            printRadioButtonStyle = Application.Current.TryFindResource("xtPrintRadioButtonStyle") as Style;
            printSquareRadioButtonStyle = Application.Current.TryFindResource("xtPrintSquareRadioButtonStyle") as Style;
            printTextBoxStyle = Application.Current.TryFindResource("xtPrintTextBoxStyle") as Style;
            printPredefinedTextBoxStyle = Application.Current.TryFindResource(
                "xtPrintPredefineTextBoxStyle") as Style;
            printDatePickerStyle = Application.Current.TryFindResource("xtPrintDatePickerStyle") as Style;
            printAutoCompleteStyle = Application.Current.TryFindResource("xtPrintAutoCompleteStyle") as Style;
            printManualSignatureStyle = Application.Current.TryFindResource("xtPrintManualSignatureStyle") as Style;
            printComboBoxStyle = Application.Current.TryFindResource("xtPrintComboBoxStyle") as Style;

            orgCheckBoxStyle = Application.Current.TryFindResource("xtFormCheckBoxStyle") as Style;
            orgRadioButtonStyle = Application.Current.TryFindResource("xtFormRadioButtonStyle") as Style;
            orgSquareRadioButtonStyle = Application.Current.TryFindResource("xtFormSquareRadioButtonStyle") as Style;
            orgTextBoxStyle = Application.Current.TryFindResource("xtFormTextBoxStyle") as Style;
            orgPreDefinedTextBoxStyle = Application.Current.TryFindResource("xtFormPredefineTextBoxStyle") as Style;
            orgDatePickerStyle = Application.Current.TryFindResource("xtFormDatePickerStyle") as Style;
            orgAutoCompleteStyle = Application.Current.TryFindResource("xtFormAutoCompleteStyle") as Style;
            orgManualSignatureStyle = Application.Current.TryFindResource("xtFormManualSignatureStyle") as Style;
            orgComboBoxStyle = Application.Current.TryFindResource("xtFormComboBoxStyle") as Style;
        }

        /// <summary>
        /// Sets the PRINT-Style for the given object that depends on the elements type. Elements which are not contained in helper-class wont be touched.
        /// Also, in the case the element is configured to be hidden on printing, the Visibility is set to collapsed.
        /// </summary>
        /// <param name="obj"></param>
        public void SetPrintStyle(object obj)
        {
            var frameworkElement = (FrameworkElement)obj;

            Type objectType = frameworkElement.GetType();

            if (obj != null)
            {
                // HideOnPrint is a nullable flag. Only an explicit true collapses the element;
                // null or false leave its Visibility as it is.
                var hideOnPrint = ControlStylingBehavior.GetHideOnPrint(frameworkElement);
                if (hideOnPrint.HasValue)
                    if (ControlStylingBehavior.GetHideOnPrint(frameworkElement).Value)
                        frameworkElement.Visibility = Visibility.Collapsed;
            }

            // The style is swapped only when DisableStyling reads false. The hide-on-print step
            // above runs in either case.
            if (obj == null || ControlStylingBehavior.GetDisableStyling(frameworkElement) == false)
            {
               #region CheckBox
                // The exact-type check for FormRadioButton must come before the general
                // RadioButton test, or those controls would get printRadioButtonStyle. Because it
                // compares exact types, a class derived from FormRadioButton falls through to the
                // RadioButton branch.
                if (frameworkElement is CheckBox)
                {
                    frameworkElement.Style = printCheckBoxStyle;
                }
                else if (objectType == typeof(FormRadioButton))
                {
                    frameworkElement.Style = printSquareRadioButtonStyle;
                }
                else if (frameworkElement is RadioButton)
                {
                    frameworkElement.Style = printRadioButtonStyle;
                }
               #endregion
                else if (frameworkElement is TextBox)
                {
                    // TextBox subclasses are told apart by a substring of their full type name.
                    // AutoCompleteTextBox is tested first, so a name containing both parts gets
                    // the autocomplete style.
                    if (objectType.FullName.Contains("AutoCompleteTextBox"))
                    {
                        frameworkElement.Style = printAutoCompleteStyle;
                    }
                    else if (objectType.FullName.Contains("PredefinedTextBox"))
                    {
                        frameworkElement.Style = printPredefinedTextBoxStyle;
                    }
                    else
                    {
                        // Any other TextBox, including a DatePickerTextBox if the walk reaches
                        // one, gets the plain print text box style.
                        frameworkElement.Style = printTextBoxStyle;
                    }
                }
                else if (frameworkElement is DatePicker)
                {
                    frameworkElement.Style = printDatePickerStyle;
                }
                else if (frameworkElement is ManualSignature)
                {
                        frameworkElement.Style = printManualSignatureStyle;                    
                }
                else if (frameworkElement is ComboBox)
                {
                    frameworkElement.Style = printComboBoxStyle;
                }
            }
        }

        /// <summary>
        /// Sets the STANDARD INPUT-Style for the given object that depends on the elements type. Elements which are not contained in helper-class wont be touched
        /// Also, in the case the element is configured to be hidden on printing, the Visibility is set to visible.
        /// </summary>
        /// <param name="obj"></param>
        public void SetInputStyle(object obj)
        {
            var frameworkElement = (FrameworkElement)obj;

            Type objectType = frameworkElement.GetType();

            if (obj != null)
            {
                // Undoes SetPrintStyle's collapse. An element with HideOnPrint true is made
                // Visible, whatever its visibility was before printing.
                var hideOnPrint = ControlStylingBehavior.GetHideOnPrint(frameworkElement);
                if (hideOnPrint.HasValue)
                    if (ControlStylingBehavior.GetHideOnPrint(frameworkElement).Value)
                        frameworkElement.Visibility = Visibility.Visible;
            }

            if (obj == null || ControlStylingBehavior.GetDisableStyling(frameworkElement) == false)
            {
                #region CheckBox
                if (frameworkElement is CheckBox)
                {
                    frameworkElement.Style = orgCheckBoxStyle;
                }
                else if (objectType == typeof(FormRadioButton))
                {
                    frameworkElement.Style = orgSquareRadioButtonStyle;
                }
                else if (frameworkElement is RadioButton)
                {
                    frameworkElement.Style = orgRadioButtonStyle;
                }
                #endregion
                else if (frameworkElement is TextBox)
                {
                    if (objectType.FullName.Contains("AutoCompleteTextBox"))
                    {
                        frameworkElement.Style = orgAutoCompleteStyle;
                    }
                    else if (objectType.FullName.Contains("PredefinedTextBox"))
                    {
                        frameworkElement.Style = orgPreDefinedTextBoxStyle;
                    }
                    else if (objectType.FullName.Contains("DatePickerTextBox"))
                    {
                        
                    }
                    else
                    {
                        frameworkElement.Style = orgTextBoxStyle;
                    }
                }
                else if (frameworkElement is DatePicker)
                {
                    frameworkElement.Style = orgDatePickerStyle;
                }
                else if (frameworkElement is ManualSignature)
                {
                    frameworkElement.Style = orgManualSignatureStyle;
                }
                else if (frameworkElement is ComboBox)
                {
                    frameworkElement.Style = orgComboBoxStyle;
                }
            }
        }

        /// <summary>
        /// Recursive control walker that applies the suitable style to a certain context object that underlies a input bounding style, e.g. checkbox style or schriftart style. This also applies for logical hierarchies like tabs etc.
        /// </summary>
        /// <param name="obj">Controls root for searching</param>
        /// <param name="styleSetterDelegate"></param>
        public void SetStyles(object obj, StyleSetterDelegate styleSetterDelegate)
        {
            // Only FrameworkElements are styled and descended into, so strings and other
            // non-element logical children are skipped. A parent is styled before its children.
            if (obj is FrameworkElement)
            {
                styleSetterDelegate(obj);
                IEnumerable enu = LogicalTreeHelper.GetChildren((FrameworkElement) obj);
                foreach (object child in enu)
                {
                    SetStyles(child, styleSetterDelegate);
                    // The children of an ItemsControl are also walked through
                    // UIUtils.GetAllVisibleChildren. An element found by both walks is passed to
                    // the setter again, which only reassigns the same style.
                    if (child is ItemsControl)
                    {
                        foreach (DependencyObject v in UIUtils.GetAllVisibleChildren((FrameworkElement) child))
                        {
                            SetStyles(v, styleSetterDelegate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first column that is the same instance as removeCol and returns its former
        /// index, or -1 if none matches. Example: for columns A, B, C with removeCol B, it returns
        /// 1 and leaves A, C.
        /// </summary>
        public static int RemoveColumn(GridViewColumnCollection colCollection, GridViewColumn removeCol)
        {
            var counter = 0;
            var bIsRemoved = false;
            foreach (GridViewColumn col in colCollection)
            {
                if (col == removeCol)
                {
                    colCollection.RemoveAt(counter);
                    bIsRemoved = true;
                    // Leaving the loop right after RemoveAt stops the foreach from moving on over
                    // a collection it just changed, which would throw.
                    break;
                }
                counter++;
            }
            return bIsRemoved ? counter : -1;
        }
    }
}
