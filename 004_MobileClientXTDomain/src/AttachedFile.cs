/*
 * Describes a file attached to a transferable record: its name, type, remark, thumbnail bytes,
 * document category and the activity that carries it, plus flags for temporary state and for use
 * in a report.
 */
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;

namespace MobileClientXT.Domain {
	public class AttachedFile : Transferable {
		#region Properties
		public string FileName { get; set; }
		public AttachedFileType FileType { get; set; }
		public string Remark { get; set; }
		public string OwnerId { get; set; }
		public byte[] Thumbnail { get; set; }
		public DokumentArtCatalogEntry DokumentArt { get; set; }

        /// <summary>
        /// TaetigkeitsInfo der Tätigkeit, in der der Anhang mitgeführt wird.
        /// </summary>
        public TaetigkeitInfo OwnerInfo { get; set; }

		public AttachedFileTemporaryState TemporaryState { get; set; }
        public bool IsUsageInReport { get; set; }
		#endregion
	}
}
