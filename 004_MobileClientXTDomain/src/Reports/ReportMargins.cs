namespace MobileClientXT.Domain.Reports
{
    /// <summary>
    /// Stores the page-margins for a report.
    /// </summary>
    public class ReportMargins
    {
        public ReportMargins()
        {
            
        }

        /// <summary>
        /// Copy constructor; a null source gives an instance with all margins null, same as the
        /// default constructor.
        /// </summary>
        public ReportMargins(ReportMargins margins)
        {
            if (margins != null)
            {
                HeaderMargin = margins.HeaderMargin;
                FooterMargin = margins.FooterMargin;
                TopMargin = margins.TopMargin;
                BottomMargin = margins.BottomMargin;
                LeftMargin = margins.LeftMargin;
                RightMargin = margins.RightMargin;
            }
        }

        /// <summary>
        /// Header-Höhe
        /// </summary>
        public float? HeaderMargin { get; set; }

        /// <summary>
        /// Footer-Höhe
        /// </summary>
        public float? FooterMargin { get; set; }

        /// <summary>
        /// oberer Rand
        /// </summary>
        public float? TopMargin { get; set; }

        /// <summary>
        /// unterer Rand
        /// </summary>
        public float? BottomMargin { get; set; }

        /// <summary>
        /// linker Rand
        /// </summary>
        public float? LeftMargin { get; set; }

        /// <summary>
        /// rechter Rand
        /// </summary>
        public float? RightMargin { get; set; }
    }
}
