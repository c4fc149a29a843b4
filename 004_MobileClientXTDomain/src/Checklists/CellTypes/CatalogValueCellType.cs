/*
 * Defines a checklist cell that picks a value from a named catalog, and which entry fields it
 * shows, identifies and stores. The getters fall back to "ExternalId" for the id and "Name" for
 * the value when none is set.
 */
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class CatalogValueCellType : ChecklistEntryCellDefinition
    {
        public string CatalogName { get; set; }
        public string DefaultCatalogValue { get; set; }
        public bool AllowPlainTextInput { get; set; }
        public string DisplayField1 { get; set; }
        public string DisplayField2 { get; set; }

        public IEnumerable<string> ListDisplayFields()
        {
            var list = new List<string>() { DisplayField1, DisplayField2 };
            // Null or empty fields are dropped, so the result holds zero, one or two names in
            // field order.
            return list.Where(i => !string.IsNullOrEmpty(i));
        }
        public string IdField { get; set; }

        public string GetIdField()
        {
            if (!string.IsNullOrEmpty(IdField))
            {
                return IdField;
            }
            return "ExternalId";
        }
        public string ValueField { get; set; }

        public string GetValueField()
        {
            if (!string.IsNullOrEmpty(ValueField))
            {
                return ValueField;
            }
            return "Name";
        }
        
    }
}
