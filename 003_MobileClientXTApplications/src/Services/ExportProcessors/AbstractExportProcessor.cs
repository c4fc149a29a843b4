/*
 * Turns a domain transferable into a pair of message header and request payload for the interface
 * server. Subclasses implement BuildRequestValuesForTransferable and use the shared helpers here:
 * BuildMetaType for the header, BuildDocuments and CompressFile for zipped document content,
 * BuildZeitraum for deadlines, and ConvertSerializedPropertyContainerToExtendedProperties for
 * extra properties. Every service is resolved on demand from the composition container the
 * subclass constructor passes in. That container must therefore export the guid, configuration and
 * XPS services before these helpers run.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sys;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Xml;
using NLog;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
	public abstract class AbstractExportProcessor
	{
		public const string MOBIL_IMPORT_CONTEXT_NAME = "MOBIL";
		/// <summary>
		/// Used as the code value of the source system in every header built by BuildMetaType.
		/// </summary>
		protected const string SENDER_ID = "GALSANIA_Mobil_XT_Client";

		/// <summary>
		/// Static, so this one logger, named after this abstract class, is shared by every
		/// subclass.
		/// </summary>
		protected static Logger logger = LogManager.GetCurrentClassLogger();
		protected CompositionContainer container;

		public AbstractExportProcessor(CompositionContainer container)
		{
			this.container = container;
        }

		/// <summary>
		/// Implementations cast the transferable to their own domain type and return the header
		/// from BuildMetaType together with the typed request object.
		/// </summary>
		public abstract Tuple<metaType, Object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings);

	    /// <summary>
	    /// The default keeps every transferable; subclasses may override this to drop items before
	    /// export.
	    /// </summary>
	    public virtual IEnumerable<TTransferableType> FilterTransferables<TTransferableType>(IEnumerable<TTransferableType> transferables) where TTransferableType : Transferable
	    {
	        return transferables;
	    }

		/// <summary>
		/// Each call gets a fresh entity ID and the local current time. The sender is the remote
		/// sync account, and the single target is the fixed interface server with an empty
		/// receiver. businessProcessCode stays null unless it is passed.
		/// </summary>
		protected metaType BuildMetaType(string description, string businessProcessCode = null)
		{
			var meta = new metaType();
			meta.entityID = container.GetExportedValue<IGuidService>().GenerateNormalizedGuid();
			meta.description = description;
			meta.timestamp = DateTime.Now;
			meta.version = "1.0";
			meta.businessProcessCode = businessProcessCode;
			meta.source = new sourceType();
			meta.source.system = new systemType()
			{
				version = CommonUtils.GetApplicationVersion().ToString(),
				code = new systemCodeType()
				{
					identifier = "GALSANIA",
					Value = SENDER_ID
				}
			};
			// The sender value joins domain and user name with a slash, so RemoteDomain "D" and
			// RemoteUsername "u" give "D/u". The user settings are read twice from the
			// configuration service.
			meta.source.sender = new actorType()
			{
				code = new systemCodeType()
				{
					identifier = "-1",
					Value = container.GetExportedValue<IConfigurationService>().GetUserSettings().SyncSettings.RemoteDomain + "/" + container.GetExportedValue<IConfigurationService>().GetUserSettings().SyncSettings.RemoteUsername
				}
			};
			targetType target = new targetType();
			target.system = new systemType()
			{
				version = "2.8",
				code = new systemCodeType()
				{
					identifier = "GALSANIA",
					Value = "GALSANIA_Schnittstellen_Server"
				}
			};
			target.receiver = new actorType()
			{
				code = new systemCodeType()
				{
					identifier = "-1",
					Value = ""
				}
			};
			meta.target = new List<targetType>();
			meta.target.Add(target);
			return meta;
		}


		/// <summary>
		/// Zips data as a single entry into the container's stream, naming it targetFileName or,
		/// when that is null, filename. Returns null when the zip helper returns 0, so callers must
		/// check for null before using the stream.
		/// </summary>
		protected StreamContainer CompressFile(Byte[] data, string filename, string targetFileName = null)
		{
		    var CompressedData = new StreamContainer { Name = targetFileName ?? filename };
		    if (
		        CommonUtils.CreateZipFromStream(new List<Tuple<string, Stream>>
		        {
		            new Tuple<string, Stream>(CompressedData.Name,
		                new MemoryStream(data))
		        }, CompressedData.Stream) == 0)
		        CompressedData = null;
		    return CompressedData;
		}

		/// <summary>
		/// Skips structure ratings and other risk documents. A PDF instance is preferred and zipped
		/// as is; only when there is none is an XPS instance converted and zipped by the XPS
		/// service. A document whose chosen instance has no content yields nothing, so the result
		/// can be shorter than the input.
		/// </summary>
		protected List<documentXTType> BuildDocuments(List<AttachedDocument> attachedDocuments)
		{
			var documents = new List<documentXTType>();

			foreach (var ad in attachedDocuments.Where(ad => ad.Class != AttachedDocumentClass.StructureRating && ad.Class != AttachedDocumentClass.OtherRiskDocument))
			{
				var img = ad.Instances.FirstOrDefault(inst => inst.Format == AttachedDocumentFormat.adfPDF);
				var pdf = ad.Instances.FirstOrDefault(inst => inst.Format == AttachedDocumentFormat.adfXPS);

				StreamContainer createdFile = null;
				if (img != null)
				{
					if (img.IsContentAvailable())
					{
						// The name gets a .pdf suffix and goes through EnsureSafeFileName. Because
						// targetFileName wins, this name becomes both the zip entry name and the
						// container name.
						createdFile = CompressFile(img.GetContent(), ad.Name, CommonUtils.EnsureSafeFileName(string.Format("{0}.pdf", ad.Name), false));
					}
				}
				else if (pdf != null)
				{
					if (pdf.IsContentAvailable())
					{
						// The converted file is named after the document, followed by " vom " and
						// its creation date in dd.MM.yyyy form.
						var filename = string.Format("{0} vom {1:dd.MM.yyyy}", ad.Name, ad.CreatedOn);
						createdFile = container.GetExportedValue<IXpsHelperService>().CreateAndCompressPDFDocument(pdf.GetContent(), ad.Name, filename);
					}
				}

				if (createdFile != null)
				{
					// Rewound so that the whole zipped content is read from the start.
					createdFile.Stream.Position = 0;
					var d = new documentXTType();
					d.documenttypeSpecified = true;

					// Several domain classes share one target type: SpoGraphic maps like
					// Bestandsplan, adcProbenahmeForm like Massnahmenplan, and Foto like
					// Uebersichtsbild. Any class not listed becomes Sonstige.
					switch (ad.Class)
					{
						case AttachedDocumentClass.Bestandsplan:
							d.documenttype = optionDocumentType.Bestandsplan;
							break;
						case AttachedDocumentClass.SpoGraphic:
							d.documenttype = optionDocumentType.Bestandsplan;
							break;
						case AttachedDocumentClass.Gefaehrdungsbeurteilung:
							d.documenttype = optionDocumentType.Gefaehrdungsbeurteilung;
							break;
						case AttachedDocumentClass.Uebersichtsbild:
							d.documenttype = optionDocumentType.Uebersichtsbild;
							break;
						case AttachedDocumentClass.Massnahmenplan:
							d.documenttype = optionDocumentType.Massnahmenplan;
							break;
						case AttachedDocumentClass.adcProbenahmeForm:
							d.documenttype = optionDocumentType.Massnahmenplan;
							break;
						case AttachedDocumentClass.Foto:
							d.documenttype = optionDocumentType.Uebersichtsbild;
							break;
						case AttachedDocumentClass.Soptograph:
							d.documenttype = optionDocumentType.SopToGraphic;
							break;
						default:
							d.documenttype = optionDocumentType.Sonstige;
							break;
					}
					// The content is a zip archive holding a PDF, hence a zip MIME type together
					// with a pdf file extension.
					d.mimetype = "application/zip";
					d.dateiEndung = "pdf";

					// Only the catalog's external ID is sent; the cast requires DokumentArt to be
					// a CommonCatalogEntry.
					katalogXTType dokArt = ad.DokumentArt != null
						? new katalogXTType
						{
							sid = ((CommonCatalogEntry)ad.DokumentArt).ExternalId
						}
						: null;
					d.dokumentArt = dokArt;

					d.bemerkung = ad.Remark;
					d.filename = createdFile.Name;
					d.content = createdFile.Stream.ToArray();
					documents.Add(d);

				}
			}
			return documents;
		}

		/// <summary>
		/// A null deadline gives null; otherwise the value is copied and the unit mapped. A unit
		/// not listed below leaves zeitraumInEinheit at its default while it is still marked as
		/// specified.
		/// </summary>
		protected zeitraumInXTType BuildZeitraum(DeadLine dl)
		{
			zeitraumInXTType dl2 = null;
			if (dl != null)
			{
				dl2 = new zeitraumInXTType();
				dl2.zeitraumInSpecified = true;
				dl2.zeitraumIn = dl.Value;
				dl2.zeitraumInEinheitSpecified = true;
				switch (dl.Unit)
				{
					case DeadLineUnit.dluDays:
						dl2.zeitraumInEinheit = zeitraumInEinheitType.Tage;
						break;
					case DeadLineUnit.dluMonths:
						dl2.zeitraumInEinheit = zeitraumInEinheitType.Monate;
						break;
					case DeadLineUnit.dluYears:
						dl2.zeitraumInEinheit = zeitraumInEinheitType.Jahre;
						break;
					case DeadLineUnit.BusinessDay:
						dl2.zeitraumInEinheit = zeitraumInEinheitType.Werktag;
						break;
					default:
						break;
				}
			}
			return dl2;
		}

	    /// <summary>
	    /// Builds one property set per container entry, named by the entry key; the parameter hides
	    /// the container field here. Each stream is parsed as XML, and each child of a
	    /// SerializedModelProperties element becomes a property typed by its first child's element
	    /// name. Properties with an empty value or an IsExportProperty attribute are left out.
	    /// </summary>
	    protected List<extendedPropertySetType> ConvertSerializedPropertyContainerToExtendedProperties(SerializedPropertyContainer container)
	    {
	        List<extendedPropertySetType> extSetList = new List<extendedPropertySetType>();

	        foreach (var pair in container.Properties)
	        {
	            extendedPropertySetType extSet = new extendedPropertySetType();
	            extSet.name = pair.Key;
	            extSet.extendedProperty = new List<extendedPropertyType>();

	            // Rewinding lets a stream that was already read be parsed again.
	            pair.Value.Seek(0, SeekOrigin.Begin);

	            XmlDocument doc = new XmlDocument();
	            doc.Load(pair.Value);

	            foreach (XmlNode node in doc.SelectNodes("//SerializedModelProperties/*"))
	            {
	                var propertyNode = node.FirstChild;
	                if (propertyNode != null && !string.IsNullOrEmpty(propertyNode.InnerText))
	                {
	                    if (node.Attributes == null || node.Attributes["IsExportProperty"] == null)
	                    {
	                        // A string array yields one entry per non-empty item, each under the
	                        // property's name and typed by its item element's name; an array with
	                        // items a and b gives two entries.
	                        if (propertyNode.Name == "ArrayOfString")
	                        {
	                            foreach (XmlNode valueNode in propertyNode.ChildNodes)
	                            {
	                                if (valueNode != null && !string.IsNullOrEmpty(valueNode.InnerText))
	                                {
	                                    extendedPropertyType el = new extendedPropertyType();
	                                    el.name = node.Name;
	                                    el.type = valueNode.Name;
	                                    el.Value = valueNode.InnerText;
	                                    extSet.extendedProperty.Add(el);
	                                }
	                            }
	                        }
	                        else
	                        {
	                            extendedPropertyType el = new extendedPropertyType();
	                            el.name = node.Name;
	                            el.type = propertyNode.Name;
	                            el.Value = propertyNode.InnerText;
	                            extSet.extendedProperty.Add(el);
	                        }
	                    }
	                }
	            }

	            extSetList.Add(extSet);
	        }

	        return extSetList;
	    }

        /// <summary>
        /// Splits the text at carriage returns and line feeds, dropping empty lines, and passes
        /// each trimmed line to the callback with an empty first argument. The callback's result is
        /// ignored. Null or empty input calls nothing, while a line of only spaces still arrives as
        /// an empty string.
        /// </summary>
        public void ExtractPersonalNames(string personalList, Func<string, string, bool> addToSpecializedListFunc)
        {
            if (!string.IsNullOrEmpty(personalList))
            {
                string[] lstFirstSplit = personalList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                string strNameWithoutSalutation;
                foreach (string strName in lstFirstSplit)
                {
                    strNameWithoutSalutation = strName.Trim();
                    addToSpecializedListFunc("", strNameWithoutSalutation);
                }
            }
        }
    }
}
