/*
 * Maps legal-norm catalogue records from sync data onto local entities: norm headers, their text
 * sections, violation links to control points, and cross references between texts. Each Import
 * method looks up an existing entity by external id or creates a new one. It deletes the entity
 * when the record is flagged deleted, and otherwise copies the fields and stores it. Texts and
 * cross references find their header through kopf_id, so headers have to be imported first.
 * Violation links find their text by key and their control point through the catalogue repository.
 * A record whose dependencies cannot be found is skipped, and null is returned.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    public class ImportProcessorRechtsnormen : AbstractImportProcessor
    {
        private IRechtsnormRepository rechtsnormRepository;
        private IRechtsnormTextRepository rechtsnormTextRepository;
        private ICatalogEntryRepository catalogEntryRepository;


        public ImportProcessorRechtsnormen(CompositionContainer container) : base(container)
        {
            this.rechtsnormRepository = container.GetExportedValue<IRechtsnormRepository>();
            this.rechtsnormTextRepository = container.GetExportedValue<IRechtsnormTextRepository>();
            this.catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
        }

        #region Rechtsnorm

        /// <summary>
        /// Returns the stored header, or null when the input is null or is flagged deleted.
        /// </summary>
        public Rechtsnorm ImportRechtsnorm(katalogRechtsnormKopfType importRechtsnormKopfType)
        {
            if (importRechtsnormKopfType == null)
                return null;

            Rechtsnorm r = this.rechtsnormRepository.FindByExternalId(importRechtsnormKopfType.id) ??
                           new Rechtsnorm();

            // A deletion for a header that is not stored only returns null. Delete is called only
            // for an entity that already has an Id, which means it came from the repository.
            if (importRechtsnormKopfType.deleted)
            {
                if (!String.IsNullOrEmpty(r.Id))
                    this.rechtsnormRepository.Delete(r);
                return null;
            }

            r.ExternalId = importRechtsnormKopfType.id;
            r.Name = TrimAndRemoveLineBreaks(importRechtsnormKopfType.bez);
            r.ShortName = TrimAndRemoveLineBreaks(importRechtsnormKopfType.kurzb);
            r.Key = importRechtsnormKopfType.key;
            r.Schluessel = importRechtsnormKopfType.schluessel;
            r.Version = importRechtsnormKopfType.version;

            // Only dates flagged as specified are written, so a missing date keeps the value
            // already stored on an existing header.
            if (importRechtsnormKopfType.gueltig_bisSpecified)
            {
                r.GultigBis = importRechtsnormKopfType.gueltig_bis;
            }

            if (importRechtsnormKopfType.gueltig_vonSpecified)
            {
                r.GultigVon = importRechtsnormKopfType.gueltig_von;
            }

            r.AbkUeblich = importRechtsnormKopfType.abk_ueblich;
            r.AbkAmtlich = importRechtsnormKopfType.abk_amtlich;
            r.ParentKey = importRechtsnormKopfType.parent_key;
            r.Pos = importRechtsnormKopfType.lfd_nr;

            // Any other type code leaves RechtsnormTyp untouched: an existing header keeps its old
            // type, and a new one keeps the default.
            switch (importRechtsnormKopfType.norm_typ)
            {
                case 1:
                    r.RechtsnormTyp = RechtsnormTyp.Bundesrecht;
                    break;
                case 2:
                    r.RechtsnormTyp = RechtsnormTyp.Sondernorm;
                    break;
            }

            this.rechtsnormRepository.Store(r);

            return r;
        }

        #endregion

        #region Rechtsnormtext

        /// <summary>
        /// Returns null when the input is null, when no header with kopf_id exists, or when the
        /// record is flagged deleted.
        /// </summary>
        public RechtsnormText ImportRechtsnormText(katalogRechtsnormTexteType importtRechtsnormTexteType)
        {
            if (importtRechtsnormTexteType == null)
                return null;

            RechtsnormText rt = this.rechtsnormTextRepository.FindByExternalId(importtRechtsnormTexteType.id) ??
                                new RechtsnormText();

            // The header check comes before the deleted check, so a deletion for a text whose
            // header is no longer stored leaves that text in the repository.
            Rechtsnorm r = this.rechtsnormRepository.FindByExternalId(importtRechtsnormTexteType.kopf_id);
            if (r == null)
                return null;

            if (importtRechtsnormTexteType.deleted)
            {
                if (!String.IsNullOrEmpty(rt.Id))
                    this.rechtsnormTextRepository.Delete(rt);
                return null;
            }

            rt.ExternalId = importtRechtsnormTexteType.id;
            rt.Name = TrimAndRemoveLineBreaks(importtRechtsnormTexteType.bez);
            // ShortName is copied as received, without the trimming applied to Name.
            rt.ShortName = importtRechtsnormTexteType.kurzb;
            rt.Key = importtRechtsnormTexteType.key;
            rt.ParentKey = importtRechtsnormTexteType.parent_key;
            rt.Rechtsnorm = r;
            rt.Pos = importtRechtsnormTexteType.lfd_nr;
            rt.IsSanktion = importtRechtsnormTexteType.is_sanktion;
            rt.TextNummer = importtRechtsnormTexteType.text_nummer;

            // Null HTML becomes an empty string. Any other HTML goes through an HtmlAgilityPack
            // parse and is written back as the parser serialises it.
            rt.HtmlContent = importtRechtsnormTexteType.content_html != null
                                 ? FixAnchorElement(importtRechtsnormTexteType.content_html)
                                 : "";

            rt.TextContent = importtRechtsnormTexteType.content_text != null
                                 ? importtRechtsnormTexteType.content_text.Trim()
                                 : "";

            // Matching is case-sensitive. An unknown text type leaves RechtsnormtextTyp as it was.
            switch (importtRechtsnormTexteType.text_typ)
            {
                case "Paragraph":
                    rt.RechtsnormtextTyp = RechtsnormtextTyp.Paragraph;
                    break;
                case "Absatz":
                    rt.RechtsnormtextTyp = RechtsnormtextTyp.Absatz;
                    break;
                case "Buchstabe":
                    rt.RechtsnormtextTyp = RechtsnormtextTyp.Buchstabe;
                    break;
                case "Nummer":
                    rt.RechtsnormtextTyp = RechtsnormtextTyp.Nummer;
                    break;
            }

            this.rechtsnormTextRepository.Store(rt);

            return rt;
        }

        /// <summary>
        /// Loads the input into an HtmlAgilityPack document and returns the outer HTML of its root
        /// node. If parsing throws, the error is logged and an empty string is returned, so the
        /// text is stored with empty HTML.
        /// </summary>
        private string FixAnchorElement(string input)
        {
            string result = "";
            try
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(input);
                result = doc.DocumentNode.OuterHtml;
            }
            catch (Exception ex)
            {
                logger.Error("Error parsing HTML", ex);
            }
            return result;
        }

        /// <summary>
        /// Trims the input and collapses every run of whitespace, including tabs and line breaks,
        /// into a single space. For example, "  Abs.\r\n  1 " becomes "Abs. 1". Null and empty
        /// input are returned unchanged.
        /// </summary>
        private string TrimAndRemoveLineBreaks(string input)
        {
            if (String.IsNullOrEmpty(input))
                return input;

            string output = input.Trim();
            return Regex.Replace(output, @"\s+", @" ", RegexOptions.Compiled);
        }

        #endregion

        #region Verstoss

        /// <summary>
        /// Returns the stored violation link. It returns null when the input is null, when the
        /// record is flagged deleted, when it has no text key, or when its control point sid is not
        /// in the catalogue.
        /// </summary>
        public RechtsnormTextVerstoss ImportRechtsnormTextVerstoss(rechtsnormVerstossEintragType rechtsnormVerstossEintragType)
        {
            if (rechtsnormVerstossEintragType == null)
                return null;

            RechtsnormTextVerstoss rnv = this.rechtsnormTextRepository.FindRechtsnormTextVerstossByExternalId(rechtsnormVerstossEintragType.id) ??
                                   new RechtsnormTextVerstoss();

            if (rechtsnormVerstossEintragType.deleted)
            {
                if (!String.IsNullOrEmpty(rnv.Id))
                    this.rechtsnormTextRepository.DeleteRechtsnormTextVerstoss(rnv);
                return null;
            }

            // Checked after the deletion branch, so a deleted record is removed even when it
            // carries no key.
            if (String.IsNullOrEmpty(rechtsnormVerstossEintragType.rn_text_key))
                return null;

            rnv.ExternalId = rechtsnormVerstossEintragType.id;
            rnv.Key = rechtsnormVerstossEintragType.rn_text_key;
            if (!String.IsNullOrEmpty(rnv.Key))
            {
                // The id is stored exactly as the key lookup returns it. Whether the link is saved
                // depends only on the control point below.
                rnv.RechtsnormTextId = this.rechtsnormTextRepository.GetRechtsnormTextIdByKey(rnv.Key);
            }
            rnv.KontrollPunkt = this.catalogEntryRepository.FindByExternalId<KontrollPunkteCatalogEntry>(rechtsnormVerstossEintragType.a010804_sid);
            // Without a matching control point nothing is stored, and an existing link in the
            // repository keeps its previous values.
            if (rnv.KontrollPunkt != null) {
                this.rechtsnormTextRepository.StoreRechtsnormTextVerstoss(rnv);
            } else {
                rnv = null;
            }
            return rnv;
        }

        #endregion

        #region Verweise

        /// <summary>
        /// Returns the stored cross reference. It returns null when the input is null, when the
        /// record is flagged deleted, when source or dest is empty, or when no header matches
        /// kopf_id.
        /// </summary>
        public RechtsnormTextVerweis ImportRechtsnormTextVerweis(rechtsnormVerweisEintragType rechtsnormVerweisEintragType)
        {
            if (rechtsnormVerweisEintragType == null)
                return null;

            RechtsnormTextVerweis rnv = this.rechtsnormTextRepository.FindRechtsnormTextVerweisByExternalId(rechtsnormVerweisEintragType.id) ??
                                   new RechtsnormTextVerweis();

            if (rechtsnormVerweisEintragType.deleted)
            {
                if (!String.IsNullOrEmpty(rnv.Id))
                    this.rechtsnormTextRepository.DeleteRechtsnormTextVerweis(rnv);
                return null;
            }

            if (String.IsNullOrEmpty(rechtsnormVerweisEintragType.source) || String.IsNullOrEmpty(rechtsnormVerweisEintragType.dest))
                return null;

            rnv.Name = rechtsnormVerweisEintragType.name;
            rnv.ExternalId = rechtsnormVerweisEintragType.id;
            rnv.SourceKey = rechtsnormVerweisEintragType.source;
            rnv.DestKey = rechtsnormVerweisEintragType.dest;
            rnv.Rechtsnorm = this.rechtsnormRepository.FindByExternalId(rechtsnormVerweisEintragType.kopf_id);
            // Empty source and dest keys were already rejected above, so at this point only a
            // missing header prevents storing.
            if (rnv.Rechtsnorm != null && !String.IsNullOrEmpty(rnv.SourceKey) && !String.IsNullOrEmpty(rnv.DestKey))
            {
                this.rechtsnormTextRepository.StoreRechtsnormTextVerweis(rnv);
            } else {
                rnv = null;
            }
            return rnv;
        }

        #endregion

        /// <summary>
        /// This processor keeps no per-run state, so both hooks are empty.
        /// </summary>
        public override void PrepareProcessor()
        {
        }

        public override void FinalizeProcessor(SyncJobResult result)
        {
        }
    }
}
