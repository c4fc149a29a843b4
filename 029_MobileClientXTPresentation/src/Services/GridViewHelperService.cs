/*
 * Captures and restores the column layout of a WPF GridView as key/value pairs. Each pair is keyed
 * by the column's sort expression from SortBehavior, and its value is the column's sort direction.
 * GetColumnOrder snapshots the current order. SetColumnOrder takes such a snapshot, reorders the
 * same columns and reapplies each saved direction.
 */
namespace MobileClientXT.Presentation.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using UI.Shared.Behaviors;

public class GridViewHelperService
{
    public static MobileClientXT.Domain.Serializables.SerializableKeyValuePair.KeyValuePair<string, System.Nullable<System.ComponentModel.ListSortDirection>>[] GetColumnOrder(GridView gridView)
    {
        // Returns null rather than an empty array when there is no view or the view has no
        // columns.
        if (gridView == null
            || !gridView.Columns.Any())
        {
            return null;
        }

        // The pairs come out in the order the columns are currently displayed.
        return
            gridView.Columns.Select(gvc => new
            {
                gvc,
                sortExpression = SortBehavior.GetSortExpression(gvc)
            }).Select(column => new
            {
                column,
                sorting = SortBehavior.GetSortDirection(column.gvc)
            }).Select(entry => new MobileClientXT.Domain.Serializables.SerializableKeyValuePair.KeyValuePair<string, System.Nullable<System.ComponentModel.ListSortDirection>>
            {
                Key = entry.column.sortExpression,
                Value = entry.sorting
            }).ToArray();
    }

    public static void SetColumnOrder(GridView gridView, IEnumerable<MobileClientXT.Domain.Serializables.SerializableKeyValuePair.KeyValuePair<string, System.Nullable<System.ComponentModel.ListSortDirection>>> gridOrder)
    {
        if (gridOrder == null
            || gridView == null
            || !gridView.Columns.Any())
        {
            return;
        }

        var columns = new List<GridViewColumn>();
        // Each matched column is removed from this working list, so a column can be claimed only
        // once. Two saved entries with the same key therefore match two different columns, never
        // one column twice.
        var unmatchedGridColumns = gridView.Columns.ToList();

        foreach (var oldPosition in gridOrder)
        {
            var present = false;
            GridViewColumn gridColumn = null;
            foreach (var gridColumn2 in unmatchedGridColumns)
            {
                if (string.Equals(SortBehavior.GetSortExpression(gridColumn2), oldPosition.Key))
                {
                    present = true;
                    gridColumn = gridColumn2;
                    break;
                }
            }
            // A saved key with no matching column is skipped without any error.
            if (present)
            {
                SortBehavior.SetSortDirection(gridColumn, oldPosition.Value);
                unmatchedGridColumns.Remove(gridColumn);
                columns.Add(gridColumn);
            }
        }
        // Matched columns are added back first, in saved order. For example, saved [B, A] over
        // columns [A, B, C] gives B, A, C.
        gridView.Columns.Clear();

        foreach (var gvc in columns)
        {
            gridView.Columns.Add(gvc);
        }

        // Columns missing from the snapshot keep their relative order at the end.
        foreach (var gvc in unmatchedGridColumns)
        {
            gridView.Columns.Add(gvc);
        }
    }
}
