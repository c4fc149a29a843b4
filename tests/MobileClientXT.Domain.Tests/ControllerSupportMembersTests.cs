/*
 * Checks two domain members the controllers depend on. The first is whether a sampling place
 * counts as the child of another, judged by code prefix. The second is which entry kind and
 * catalog name a checklist cell type reports.
 */
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;
using Xunit;

namespace MobileClientXT.Domain.Tests
{
    /// <summary>
    /// Members of 004 the Kontrolle controllers of 003 use: place hierarchy and checklist cell kinds.
    /// </summary>
    public class ControllerSupportMembersTests
    {
        [Fact]
        public void EntnahmeplatzLiesUnderAPlaceWhoseCodeIsItsPrefix()
        {
            var kueche = new EntnahmeplatzCatalogEntry { Code = "01" };
            // The child's code 0102 begins with the parent's code 01.
            var kuehlraum = new EntnahmeplatzCatalogEntry { Code = "0102" };

            Assert.True(kuehlraum.IsChildOf(kueche));
            Assert.False(kueche.IsChildOf(kuehlraum));
            // A place is not its own child, even though its code is its own prefix.
            Assert.False(kueche.IsChildOf(kueche));
            // A parent with no code set, or a null parent, gives false instead of a match or an
            // exception.
            Assert.False(kuehlraum.IsChildOf(new EntnahmeplatzCatalogEntry()));
            Assert.False(kuehlraum.IsChildOf(null));
        }

        [Fact]
        public void ChecklistCellKindAndCatalogFollowTheCellType()
        {
            // Only the catalog cell maps to a combobox and reports CatalogName as its CatalogType.
            var catalogCell = new CatalogValueCellType { CatalogName = "LaenderCatalogEntry" };

            Assert.Equal(ChecklistEntryType.Combobox, catalogCell.EntryType);
            Assert.Equal("LaenderCatalogEntry", catalogCell.CatalogType);
            Assert.Equal(ChecklistEntryType.Checkbox, new CheckCellType().EntryType);
            Assert.Equal(ChecklistEntryType.Text, new StringValueCellType().EntryType);
            // A cell without a catalog reports null as its CatalogType.
            Assert.Null(new CheckCellType().CatalogType);
        }
    }
}
