namespace MobileClientXT.Presentation.Services.Reporting
{
    using System.IO;

    using MobileClientXT.Domain.Reports;

    /// <summary>
    /// Class for the loaded stationery id, info and data
    /// </summary>
    internal class LoadedStationary
    {
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public string Id { get;  set; }

        /// <summary>
        /// Gets or sets the <code>StationeryInfo</code>
        /// </summary>
        public StationeryInfo StationeryInfo { get; set; }

        /// <summary>
        /// Gets or sets the stationery data
        /// </summary>
        public MemoryStream Data { get; set; }

        /// <summary>
        /// This flag is never read or set in StationeryService.
        /// </summary>
        public bool MarginsSet { get; set; }
    }
}
