/*
 * Reads and writes the selected extension and report ids of samples and inspections. The ids are
 * kept as a single semicolon-separated string, and both entity types share the same two private
 * helpers for parsing and joining.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain
{
    public static class TaetigkeitExtensionMethods
    {
        public static Boolean IsExtensionOrReportWithIdSelected(this ProbenahmeBase probe, String id)
        {
            return IsExtensionOrReportWithIdSelectedString(probe.SelectedExtensionsAndReports, id);
        }

        private static Boolean IsExtensionOrReportWithIdSelectedString(String selectedExtensionsAndReports, String id)
        {
            if (selectedExtensionsAndReports != null)
            {
                var selItems = selectedExtensionsAndReports.Split(';');
                // Matches whole items, ignoring case under the current culture. For "Ext1;rep2",
                // the id "REP2" matches, but "rep" does not.
                return selItems.FirstOrDefault(e => String.Equals(e, id, StringComparison.CurrentCultureIgnoreCase)) != null;
            }

            // With no stored string, no id counts as selected.
            return false;
        }

        public static void SetSelectedExtensionsAndReports(this ProbenahmeBase probe, List<String> idList)
        {
            probe.SelectedExtensionsAndReports = SetSelectedExtensionsAndReportsInternal(idList);
        }

        private static String SetSelectedExtensionsAndReportsInternal(List<String> idList)
        {
            if ((idList != null) && (idList.Count > 0))
            {
                // ["a","b"] becomes "a;b". The ids themselves are not checked for semicolons.
                return String.Join(";", idList);
            }

            // A null or empty list stores an empty string, not null.
            return "";
        }

        public static Boolean IsExtensionOrReportWithIdSelected(this KontrolleBase kontrolle, String id)
        {
            return IsExtensionOrReportWithIdSelectedString(kontrolle.SelectedExtensionsAndReports, id);
        }

        public static void SetSelectedExtensionsAndReports(this KontrolleBase kontrolle, List<String> idList)
        {
            kontrolle.SelectedExtensionsAndReports = SetSelectedExtensionsAndReportsInternal(idList);
        }
    }
}
