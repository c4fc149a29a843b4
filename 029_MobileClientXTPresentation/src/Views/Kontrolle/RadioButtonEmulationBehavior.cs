/*
 * Makes a set of CheckBoxes act like radio buttons. When any box registered through
 * AddBehaviorToCheckBox becomes checked, every other registered box is unchecked; unchecking a box
 * changes nothing, so the group can end with no box checked.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;


namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// RadioButtonEmulationBehavior to group CheckBoxes (Checkbox only allows one checked Checkbox within a group!)
    /// </summary>
    class RadioButtonEmulationBehavior
    {
        private readonly List<CheckBox> cbList = new List<CheckBox>();


        private bool block;


        public void AddBehaviorToCheckBox(CheckBox cb)
        {
            cb.Checked += CbOnChecked;
            cbList.Add(cb);
        }

        private void CbOnChecked(object sender, RoutedEventArgs routedEventArgs)
        {
            if (block)
            {
                return;
            }
            // Guards against re-entry in case a box gets checked while the others are being
            // cleared.
            block = true;
            cbList.ForEach(cb => { if (cb != sender) cb.IsChecked = false; });
            block = false;
        }
    }
}
