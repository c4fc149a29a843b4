using System.Windows.Controls;

namespace MobileClientXT.UI.Shared.UIElements.gv
{
    /// <summary>
    /// Eine Spalte eines <see cref="GridViewEx"/> mit ihrem Namen (Sortierausdruck bzw. Bindungspfad) und ihrem Zustand:
    /// angezeigt wird sie, wenn sie freigegeben (IsEnabled) und sichtbar (IsVisible) ist.
    /// </summary>
    public class GridViewColumnWrapper
    {
        private readonly GridViewEx owner;
        private bool isVisible = true;

        internal GridViewColumnWrapper(GridViewEx owner, GridViewColumn column, string name)
        {
            this.owner = owner;
            Column = column;
            Name = name;
        }

        internal GridViewColumn Column { get; private set; }

        internal bool IsEnabled { get; set; } = true;

        public string Name { get; private set; }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                owner.ApplyColumns();
            }
        }

        /// <summary>
        /// False nimmt die Spalte aus dem Dialog zur Spaltenauswahl; ihre Sichtbarkeit steuert dann nur die Ansicht.
        /// </summary>
        public bool UserCanEditVisiblity { get; set; } = true;

        internal string Header
        {
            get { return Column.Header != null ? Column.Header.ToString() : Name; }
        }
    }
}
