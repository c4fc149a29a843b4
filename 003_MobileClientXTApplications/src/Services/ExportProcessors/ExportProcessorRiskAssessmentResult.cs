/*
 * Turns a stored risk assessment result into the generated export types for transfer.
 * BuildRequestValuesForTransferable picks the LM or FM builder from FbGlobal.Current. Both
 * builders reload the entity by Id through the repository resolved in the constructor, then fill
 * the envelope, documents and data section through the private Create helpers.
 * CreateRisikobeurteilung must run before anything writes to meta, because it is the step that
 * creates the meta object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
    /// <summary>
    /// Export processor for risk assessment results, built on the shared helpers of
    /// AbstractExportProcessor.
    /// </summary>
    public class ExportProcessorRiskAssessmentResult : AbstractExportProcessor
    {
        /// <summary>
        /// Resolved once in the constructor and used by both builders to reload the entity being
        /// exported.
        /// </summary>
        private IRiskAssessmentRepository riskAssessmentRepository;

        /// <summary>
        /// The base constructor runs first. MEF's GetExportedValue throws if the container holds no
        /// IRiskAssessmentRepository export, or more than one.
        /// </summary>
        public ExportProcessorRiskAssessmentResult(CompositionContainer container) : base(container)
        {
            riskAssessmentRepository = container.GetExportedValue<IRiskAssessmentRepository>();
        }

        /// <summary>
        /// Any FbGlobal.Current value other than LM or FM throws NotImplementedException. A
        /// transferable that is not a RiskAssessmentResult becomes null through the as cast, and
        /// the builder then fails when it reads its Id.
        /// </summary>
        public override Tuple<metaType, object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
        {
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    {
                        var result = BuildRequestValuesLm(transferable as RiskAssessmentResult, settings);
                        // Tuple is a class, so it is not covariant. The typed result therefore has
                        // to be copied into a new Tuple<metaType, object> rather than returned
                        // directly.
                        return new Tuple<metaType, object>(result.Item1, result.Item2);
                    }
                case FbGlobal.MobilFachbereich.FM:
                    {
                        var result = BuildRequestValuesFm(transferable as RiskAssessmentResult, settings);
                        return new Tuple<metaType, object>(result.Item1, result.Item2);
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Nearly every field comes from the reloaded repository copy. The remark flag and remark
        /// text are the exception: they are read from the object passed in.
        /// </summary>
        public Tuple<metaType, risikobeurteilungType> BuildRequestValuesLm(RiskAssessmentResult riskAssessment, UserSettings settings)
        {
            var actRiskAssessmentResult = riskAssessmentRepository.FindById(riskAssessment.Id, null);
            logger.Info("LM-Risikobeurteilung: {0} (Id: {2} zu Kontrolle: {1})", actRiskAssessmentResult.Bezeichnung, actRiskAssessmentResult.Kontrolle.Bezeichnung, actRiskAssessmentResult.Id);
            // The meta is keyed by the full type name of RiskAssessmentResult, with an empty
            // second argument.
            var meta = BuildMetaType(typeof(RiskAssessmentResult).FullName, "");

            // This call creates riskAssessmentType.meta. The next line writes into that meta, so
            // reversing the two would dereference null.
            risikobeurteilungType riskAssessmentType = CreateRisikobeurteilung(actRiskAssessmentResult);
            riskAssessmentType.meta.document = CreateDocuments(actRiskAssessmentResult);

            riskAssessmentType.data = new risikobeurteilungkomplexXTType();
            riskAssessmentType.data.datum = actRiskAssessmentResult.Datum;
            riskAssessmentType.data.erzeugtauskontrolleid = actRiskAssessmentResult.Kontrolle.Id;
            riskAssessmentType.data.beurteilungsart = new katalogXTType()
            {
                sid = actRiskAssessmentResult.RisikoBeurteilungsartenCatalogEntry.ExternalId
            };
            // The operating type, result, smiley result and details are each built by their own
            // helper, in the order the data section declares them.
            riskAssessmentType.data.betriebsart = CreateBetriebsart(actRiskAssessmentResult);
            riskAssessmentType.data.ergebnis = CreateErgebnis(actRiskAssessmentResult);
            riskAssessmentType.data.ergebnisSmiley = CreateErgebnisSmiley(actRiskAssessmentResult);
            // The hearing text is sent only when the caller marked the remark as included;
            // otherwise the element is left null.
            riskAssessmentType.data.anhoerungsText = riskAssessment.IsRemarkIncluded ? riskAssessment.RiskRemark : null;
            riskAssessmentType.data.risikodetails = CreateRisikodetails(actRiskAssessmentResult);
            return new Tuple<metaType, risikobeurteilungType>(meta, riskAssessmentType);
        }

        /// <summary>
        /// Performs the same steps as the LM builder and differs only in the log prefix. A change
        /// to one builder usually has to be made in the other as well.
        /// </summary>
        public Tuple<metaType, risikobeurteilungType> BuildRequestValuesFm(RiskAssessmentResult riskAssessment, UserSettings settings)
        {
            var actRiskAssessmentResult = riskAssessmentRepository.FindById(riskAssessment.Id, null);
            logger.Info("FM-Risikobeurteilung: {0} (Id: {2} zu Kontrolle: {1})", actRiskAssessmentResult.Bezeichnung, actRiskAssessmentResult.Kontrolle.Bezeichnung, actRiskAssessmentResult.Id);
            var meta = BuildMetaType(typeof(RiskAssessmentResult).FullName, "");

            risikobeurteilungType riskAssessmentType = CreateRisikobeurteilung(actRiskAssessmentResult);
            riskAssessmentType.meta.document = CreateDocuments(actRiskAssessmentResult);

            riskAssessmentType.data = new risikobeurteilungkomplexXTType();
            riskAssessmentType.data.datum = actRiskAssessmentResult.Datum;
            riskAssessmentType.data.erzeugtauskontrolleid = actRiskAssessmentResult.Kontrolle.Id;
            riskAssessmentType.data.beurteilungsart = new katalogXTType()
            {
                sid = actRiskAssessmentResult.RisikoBeurteilungsartenCatalogEntry.ExternalId
            };
            riskAssessmentType.data.betriebsart = CreateBetriebsart(actRiskAssessmentResult);
            riskAssessmentType.data.ergebnis = CreateErgebnis(actRiskAssessmentResult);
            riskAssessmentType.data.ergebnisSmiley = CreateErgebnisSmiley(actRiskAssessmentResult);
            riskAssessmentType.data.anhoerungsText = riskAssessment.IsRemarkIncluded ? riskAssessment.RiskRemark : null;
            riskAssessmentType.data.risikodetails = CreateRisikodetails(actRiskAssessmentResult);
            return new Tuple<metaType, risikobeurteilungType>(meta, riskAssessmentType);
        }

        /// <summary>
        /// Sets the envelope's instance Id, caption and establishment ExternalId. Betrieb must be
        /// non-null. Surveillant details are added only when both Account and its Personal record
        /// exist; otherwise surveillant stays unset.
        /// </summary>
        private risikobeurteilungType CreateRisikobeurteilung(RiskAssessmentResult riskAssessmentResult)
        {
            risikobeurteilungType riskAssessmentType = new risikobeurteilungType();
            riskAssessmentType.meta = new taetigkeitMetaType()
            {
                instanceID = riskAssessmentResult.Id,
                caption = riskAssessmentResult.Caption,
                establishmentID = riskAssessmentResult.Betrieb.ExternalId
            };
            if (riskAssessmentResult.Account != null && riskAssessmentResult.Account.Personal != null)
            {
                riskAssessmentType.meta.surveillant = new surveillantType();
                // The SID is the fixed string "-1" rather than a value taken from the account.
                riskAssessmentType.meta.surveillant.galsaniaSID = "-1";
                riskAssessmentType.meta.surveillant.firstName = riskAssessmentResult.Account.Personal.Vorname;
                riskAssessmentType.meta.surveillant.lastName = riskAssessmentResult.Account.Personal.Nachname;
                riskAssessmentType.meta.surveillant.officialPosition = riskAssessmentResult.Account.Personal.Dienststellung;
            }
            return riskAssessmentType;
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no attached documents, so no document
        /// element is produced. AttachedDocuments itself must not be null, because Count is read
        /// directly.
        /// </summary>
        private List<documentXTType> CreateDocuments(RiskAssessmentResult riskAssessmentResult)
        {
            if (riskAssessmentResult.AttachedDocuments.Count > 0)
            {
                List<documentXTType> documents = BuildDocuments(riskAssessmentResult.AttachedDocuments);
                return documents;
            }
            return null;
        }

        /// <summary>
        /// Copies ExternalId and Name from RisikoBetriebsart, which must be non-null or this
        /// throws.
        /// </summary>
        private betriebsartBetriebstammXTType CreateBetriebsart(RiskAssessmentResult riskAssessmentResult)
        {
            return new betriebsartBetriebstammXTType
            {
                id = riskAssessmentResult.RisikoBetriebsart.ExternalId,
                name = riskAssessmentResult.RisikoBetriebsart.Name
            };
        }

        private risikobeurteilungErgebnisType CreateErgebnis(RiskAssessmentResult riskAssessmentResult)
        {
            risikobeurteilungErgebnisType ergebnis = new risikobeurteilungErgebnisType();
            ergebnis.betriebsartpunkte = riskAssessmentResult.RisikoBetriebsartPunkte;
            ergebnis.punkte = riskAssessmentResult.PointResult;
            // When no risk class catalog entry is set, a placeholder with sid -1 and no name is
            // sent, so klassenArt is never null.
            ergebnis.klassenArt = riskAssessmentResult.RisikoKlassenCatalogEntry != null ? new katalogXTType()
            {
                sid = riskAssessmentResult.RisikoKlassenCatalogEntry.ExternalId,
                bez = riskAssessmentResult.RisikoKlassenCatalogEntry.Name
            } : new katalogXTType
            {
                sid = -1
            };
            // The deadline belonging to the risk class is converted by the base class's
            // BuildZeitraum.
            ergebnis.kontrollfrist = BuildZeitraum(riskAssessmentResult.RisikoKlassenCatalogEntryDeadLine);

            return ergebnis;
        }

        /// <summary>
        /// Returns null unless a method-2 catalog entry exists or the method-2 points are positive.
        /// Example: entry null and points 0.0 gives null. Entry null and points 12.5 gives a
        /// section with klassenArt null and punkte 12.5.
        /// </summary>
        private risikobeurteilungErgebnisSmileyType CreateErgebnisSmiley(RiskAssessmentResult riskAssessmentResult)
        {
            if (riskAssessmentResult.CalcMethod2CatalogEntry != null || riskAssessmentResult.PointResultOfMethod2 > 0.0)
            {
                return new risikobeurteilungErgebnisSmileyType
                {
                    klassenArt = riskAssessmentResult.CalcMethod2CatalogEntry != null ? new katalogXTType()
                    {
                        sid = riskAssessmentResult.CalcMethod2CatalogEntry.ExternalId,
                        bez = riskAssessmentResult.CalcMethod2CatalogEntry.Name
                    } : null,
                    punkte = riskAssessmentResult.PointResultOfMethod2
                };
            }

            return null;
        }

        /// <summary>
        /// The checklist code is reached through the assessment-type entry and then its checklist
        /// entry, so both must be non-null.
        /// </summary>
        private risikobeurteilungdetailXTType CreateRisikodetails(RiskAssessmentResult riskAssessmentResult)
        {
            var risikodetails = new risikobeurteilungdetailXTType()
            {
                risikochecklistcode = riskAssessmentResult.RisikoBeurteilungsartenCatalogEntry.CheckListCatalogEntry.Code
            };
            risikodetails.risikobeurteilungspunkt = CreateBeurteilungspunkte(riskAssessmentResult);

            return risikodetails;
        }

        /// <summary>
        /// Builds one point per position, in enumeration order. With no positions it returns an
        /// empty list rather than null.
        /// </summary>
        private List<risikobeurteilungspunktXTType> CreateBeurteilungspunkte(RiskAssessmentResult riskAssessmentResult)
        {
            var risikopunkte = new List<risikobeurteilungspunktXTType>();
            foreach (var riskAssessmentPosition in riskAssessmentResult.RiskAssessmentPositions)
            {
                var risikobeurteilungspunkt = new risikobeurteilungspunktXTType();
                risikobeurteilungspunkt.punkte = riskAssessmentPosition.Points;
                // The companion Specified flag is always set, so the points are marked as present
                // even when their value is zero.
                risikobeurteilungspunkt.punkteSpecified = true;
                // A single leading "S" is removed before parsing, so "S123" becomes 123 and "45"
                // stays 45. A null RowDefinitionId throws at StartsWith, and a non-numeric
                // remainder throws FormatException.
                risikobeurteilungspunkt.merkmal = new katalogXTType()
                {
                    sid = Convert.ToInt64(riskAssessmentPosition.RowDefinitionId.StartsWith("S") ? riskAssessmentPosition.RowDefinitionId.Remove(0, 1) : riskAssessmentPosition.RowDefinitionId),
                    bez = riskAssessmentPosition.Name
                };
                // SelectionId is converted to long as it stands, with no prefix stripping.
                risikobeurteilungspunkt.merkmalWert = new katalogXTType()
                {
                    sid = Convert.ToInt64(riskAssessmentPosition.SelectionId),
                    bez = riskAssessmentPosition.Selection
                };
                // The remark is copied as is, null included, and each finished point is added
                // before the next position is read.
                risikobeurteilungspunkt.bemerkung = riskAssessmentPosition.Remark;
                risikopunkte.Add(risikobeurteilungspunkt);
            }
            return risikopunkte;
        }
    }
}
