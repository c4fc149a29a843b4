/*
 * Builds the outgoing export payload for a WeitereTaetigkeit transferable.
 * BuildRequestValuesForTransferable reloads the entity from its repository, then fills a
 * weitereTaetigkeitType in stages: meta first (ids, linked visit, surveillant, documents), then
 * the data block, then the catalog and personnel lists hung onto that data block. Both
 * repositories come from the MEF container at construction and are shared by the helper methods.
 * Optional sections are returned as null rather than empty, and the generated *Specified flags
 * mark which value-type fields actually carry a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
    public class ExportProcessorWeitereTaetigkeit : AbstractExportProcessor
    {
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;
        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;

        /// <summary>
        /// Both repositories are resolved once here, so they must already be exported into the
        /// container; GetExportedValue throws when no matching export, or more than one, is found.
        /// </summary>
        public ExportProcessorWeitereTaetigkeit(CompositionContainer container)
            : base(container)
        {
            weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
            betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
        }

        /// <summary>
        /// Uses only the Id of the passed object and reloads the entity, so the export reflects the
        /// persisted state; the second FindById argument is passed as null. data must be assigned
        /// before the list setters below, because they write into it.
        /// </summary>
        public override Tuple<metaType, object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
        {
            var tmpWeitereTaetigkeit = transferable as WeitereTaetigkeit;
            WeitereTaetigkeit weitereTaetigkeit = weitereTaetigkeitRepository.FindById(tmpWeitereTaetigkeit.Id, null);

            logger.Info("WeitereTaetigkeit: {0} (Id: {1})", weitereTaetigkeit.Bezeichnung, weitereTaetigkeit.Id);

            // The meta is keyed by the domain type's full name with an empty second argument.
            var meta = BuildMetaType(typeof(WeitereTaetigkeit).FullName, "");
            weitereTaetigkeitType weitereTaetigkeitEx = CreateWeitereTaetigkeitType(weitereTaetigkeit);
            weitereTaetigkeitEx.data = CreateWeitereTaetigkeitTaetigkeitType(weitereTaetigkeit);
            weitereTaetigkeitEx.data.betriebsarten = CreateBetriebsarten(weitereTaetigkeit);
            weitereTaetigkeitEx.data.merkblaetter = CreateMerkbleatter(weitereTaetigkeit);
            weitereTaetigkeitEx.data.betriebspersonal = CreateBetriebsPersonal(weitereTaetigkeit);
            weitereTaetigkeitEx.data.behoerdenpersonal = CreateBehoerdenPersonal(weitereTaetigkeit);

            return new Tuple<metaType, object>(meta, weitereTaetigkeitEx);

        }

        #region CreateWeitereTaetigkeitXT

        /// <summary>
        /// Starts the outer type with meta only. A surveillant is added just when both Account and
        /// its Personal exist, and its galsaniaSID is always the constant "-1". Documents are built
        /// only for a non-empty AttachedDocuments list; otherwise meta.document keeps its default.
        /// </summary>
        private weitereTaetigkeitType CreateWeitereTaetigkeitType(WeitereTaetigkeit weitereTaetigkeit)
        {
            var weitereTaetigkeitEx = new weitereTaetigkeitType
            {
                meta = CreateTaetigkeitMeta(weitereTaetigkeit)
            };

            if (weitereTaetigkeit.Account != null && weitereTaetigkeit.Account.Personal != null)
            {
                weitereTaetigkeitEx.meta.surveillant = new surveillantType
                {
                    galsaniaSID = "-1",
                    firstName = weitereTaetigkeit.Account.Personal.Vorname,
                    lastName = weitereTaetigkeit.Account.Personal.Nachname,
                    officialPosition = weitereTaetigkeit.Account.Personal.Dienststellung
                };
            }

            if (weitereTaetigkeit.AttachedDocuments.Count > 0)
            {
                weitereTaetigkeitEx.meta.document = BuildDocuments(weitereTaetigkeit.AttachedDocuments);
            }
            return weitereTaetigkeitEx;
        }

        /// <summary>
        /// datum is always flagged as set, datum2 only when EndTime has a value. Fee fields are
        /// written only when IsGebuehrenRelevant is true, so a non-relevant activity sends no
        /// gebuehrenrelevant flag at all rather than false; gebuehr additionally needs a Gebuehr
        /// value.
        /// </summary>
        private weitereTaetigkeitDataType CreateWeitereTaetigkeitTaetigkeitType(WeitereTaetigkeit weitereTaetigkeit)
        {
            var weitereTaetigkeitEx = new weitereTaetigkeitDataType();
            weitereTaetigkeitEx.datum = weitereTaetigkeit.StartTime;
            weitereTaetigkeitEx.datumSpecified = true;
            if (weitereTaetigkeit.EndTime != null)
            {
                weitereTaetigkeitEx.datum2 = weitereTaetigkeit.EndTime.Value;
                weitereTaetigkeitEx.datum2Specified = true;
            }
            weitereTaetigkeitEx.aktenzeichen = weitereTaetigkeit.Aktenzeichen;
            weitereTaetigkeitEx.bemerkung = weitereTaetigkeit.Beschreibung;
            weitereTaetigkeitEx.schwerpunkte = null;
            if(weitereTaetigkeit.IsGebuehrenRelevant)
            {
                weitereTaetigkeitEx.gebuehrenrelevantSpecified = true;
                weitereTaetigkeitEx.gebuehrenrelevant = weitereTaetigkeit.IsGebuehrenRelevant;
                weitereTaetigkeitEx.gebuehrBezahltSpecified = true;
                weitereTaetigkeitEx.gebuehrBezahlt = weitereTaetigkeit.IsGebuehrBezahlt;
                if (weitereTaetigkeit.Gebuehr != null)
                {
                    weitereTaetigkeitEx.gebuehrSpecified = true;
                    weitereTaetigkeitEx.gebuehr = weitereTaetigkeit.Gebuehr.Value;
                }
            }
            // taetigkeitsArt carries only the catalog sid; WeitereTaetigkeitArt is dereferenced
            // directly, so it has to be set on every exported activity.
            weitereTaetigkeitEx.taetigkeitsArt = new katalogXTType
            {
                sid = weitereTaetigkeit.WeitereTaetigkeitArt.ExternalId
            };
            
            // Each of the four building fields becomes a wert/bemerkung pair only when its value
            // is non-empty, and an empty value drops its remark too: BauHerr "" with
            // BemerkungBauHerr "x" sends bauherr = null.
            weitereTaetigkeitEx.bauherr = string.IsNullOrEmpty(weitereTaetigkeit.BauHerr) ? null:
            new weitereMerkmaleType
            {
                bemerkung = weitereTaetigkeit.BemerkungBauHerr,
                wert = weitereTaetigkeit.BauHerr
            };

            weitereTaetigkeitEx.bauvorhaben = string.IsNullOrEmpty(weitereTaetigkeit.BauVorhaben) ? null:
            new weitereMerkmaleType()
            {
                bemerkung = weitereTaetigkeit.BemerkungBauVorhaben,
                wert = weitereTaetigkeit.BauVorhaben
            };

            weitereTaetigkeitEx.bauort = string.IsNullOrEmpty(weitereTaetigkeit.BauOrt) ? null:
            new weitereMerkmaleType()
            {
                bemerkung = weitereTaetigkeit.BemerkungBauOrt,
                wert = weitereTaetigkeit.BauOrt
            };

            weitereTaetigkeitEx.aktenzeichenBauamt = string.IsNullOrEmpty(weitereTaetigkeit.AktenzeichenBauAmt) ? null:
            new weitereMerkmaleType()
            {
                bemerkung = weitereTaetigkeit.BemerkungAktenzeichenBauAmt,
                wert = weitereTaetigkeit.AktenzeichenBauAmt
            };

            return weitereTaetigkeitEx;
        }

        /// <summary>
        /// Looks up the visit this activity belongs to (second argument false); betriebsbesuchId
        /// stays null when none is found, and a missing Betrieb is sent as establishmentID "-1".
        /// </summary>
        private taetigkeitMetaType CreateTaetigkeitMeta(WeitereTaetigkeit weitereTaetigkeit)
        {
            BetriebsBesuch betriebsBesuch = betriebsBesuchRepository.FindByTaetigkeitBase(weitereTaetigkeit, false);
            return new taetigkeitMetaType
            {
                instanceID = weitereTaetigkeit.Id,
                caption = weitereTaetigkeit.Caption,
                establishmentID =  weitereTaetigkeit.Betrieb == null ? "-1" : weitereTaetigkeit.Betrieb.ExternalId,
                betriebsbesuchId = betriebsBesuch != null ? betriebsBesuch.Id : null
            };
        }

        /// <summary>
        /// Wraps the single Betriebsart in a one-element list, or returns null when none is set.
        /// </summary>
        private List<betriebsartBetriebstammXTType> CreateBetriebsarten(WeitereTaetigkeit weitereTaetigkeit)
        {
            if (weitereTaetigkeit.Betriebsart != null)
            {
                return new List<betriebsartBetriebstammXTType>
                {
                    new betriebsartBetriebstammXTType
                    {
                        id = weitereTaetigkeit.Betriebsart.ExternalId,
                        name = weitereTaetigkeit.Betriebsart.Name
                    }
                };
            }
            return null;
        }

        /// <summary>
        /// Maps each sheet to its name and sid; a null or empty list yields null instead of an
        /// empty list.
        /// </summary>
        private List<katalogXTType> CreateMerkbleatter(WeitereTaetigkeit weitereTaetigkeit)
        {
            if (weitereTaetigkeit.Merkblaetter != null && weitereTaetigkeit.Merkblaetter.Count > 0)
            {
                var merkblaetter = new List<katalogXTType>();
                weitereTaetigkeit.Merkblaetter.ForEach(mkb => merkblaetter.Add(new katalogXTType
                {
                    bez = mkb.Name,
                    sid = mkb.ExternalId
                }));
                return merkblaetter;
            }
            return null;
        }


        #endregion
        #region Personal
        /// <summary>
        /// Collects company staff in a fixed order: responsible person, present person, linked
        /// staff, then names parsed from the free text BetriebsPersonal. Each id prefers ExternalId
        /// and falls back to the local Id. Returns null when nothing was collected.
        /// </summary>
        private List<betriebspersonType> CreateBetriebsPersonal(WeitereTaetigkeit weitereTaetigkeit)
        {
            var betriebspersonal = new List<betriebspersonType>();

            // The responsible and present persons are only exported when they have a non-empty
            // local Id.
            if (weitereTaetigkeit.Verantwortlicher != null && !string.IsNullOrEmpty(weitereTaetigkeit.Verantwortlicher.Id))
            {
                // Marks the entry as responsible while leaving hauptverantwortlich unspecified.
                betriebspersonal.Add(new betriebspersonType
                {
                    verantwortlich = true,
                    verantwortlichSpecified = true,
                    hauptverantwortlich = false,
                    hauptverantwortlichSpecified = false,
                    vorname = weitereTaetigkeit.Verantwortlicher.Vorname,
                    nachname = weitereTaetigkeit.Verantwortlicher.Nachname,
                    id = string.IsNullOrEmpty(weitereTaetigkeit.Verantwortlicher.ExternalId) ? weitereTaetigkeit.Verantwortlicher.Id : weitereTaetigkeit.Verantwortlicher.ExternalId
                });
            }

            if (weitereTaetigkeit.Anwesender != null && !string.IsNullOrEmpty(weitereTaetigkeit.Anwesender.Id))
            {
                // A salutation is prefixed to the first name: Anrede "Frau" and Vorname "Anna"
                // give vorname "Frau Anna"; an empty Anrede leaves Vorname unchanged.
                betriebspersonal.Add(new betriebspersonType
                {
                    vorname = (!string.IsNullOrEmpty(weitereTaetigkeit.Anwesender.Anrede) ? weitereTaetigkeit.Anwesender.Anrede + " " : "") + weitereTaetigkeit.Anwesender.Vorname,
                    nachname = weitereTaetigkeit.Anwesender.Nachname,
                    id = string.IsNullOrEmpty(weitereTaetigkeit.Anwesender.ExternalId) ? weitereTaetigkeit.Anwesender.Id : weitereTaetigkeit.Anwesender.ExternalId,
                    isAnwesender = true,
                    isAnwesenderSpecified = true
                });
            }

            if (weitereTaetigkeit.BetriebsPersonalList != null)
            {
                betriebspersonal.AddRange(weitereTaetigkeit.BetriebsPersonalList.Select(personal => new betriebspersonType
                {
                    id = string.IsNullOrEmpty(personal.ExternalId) ? personal.Id : personal.ExternalId,
                    vorname = personal.Vorname,
                    nachname = personal.Nachname
                }));
            }

            // Free-text entries carry only names and no id; the callback adds one entry per name
            // pair it receives and returns true.
            if (!string.IsNullOrEmpty(weitereTaetigkeit.BetriebsPersonal))
            {
                ExtractPersonalNames(weitereTaetigkeit.BetriebsPersonal, (vname, nname) =>
                {
                    betriebspersonal.Add(new betriebspersonType
                    {
                        nachname = nname,
                        vorname = vname
                    });
                    return true;
                });
            }

            return betriebspersonal.Count > 0 ? betriebspersonal : null;
        }

        /// <summary>
        /// Authority staff from the linked list are sent by Code only, followed by name-only
        /// entries parsed from BegleitPersonal. Returns null when both sources contribute nothing.
        /// </summary>
        private List<begleitpersonType> CreateBehoerdenPersonal(WeitereTaetigkeit weitereTaetigkeit)
        {
            var behoerdenpersonal = new List<begleitpersonType>();
            if (weitereTaetigkeit.BehoerdenPersonalList != null && weitereTaetigkeit.BehoerdenPersonalList.Count > 0)
            {
                weitereTaetigkeit.BehoerdenPersonalList.ForEach(bp => behoerdenpersonal.Add(new begleitpersonType { id = bp.Code }));
            }

            if (!string.IsNullOrEmpty(weitereTaetigkeit.BegleitPersonal))
            {
                behoerdenpersonal = behoerdenpersonal == null ? new List<begleitpersonType>() : behoerdenpersonal;
                ExtractPersonalNames(weitereTaetigkeit.BegleitPersonal, (vname, nname) =>
                {
                    behoerdenpersonal.Add(new begleitpersonType
                    {
                        nachname = nname,
                        vorname = vname
                    });
                    return true;
                });
            }
            return behoerdenpersonal.Count > 0 ? behoerdenpersonal : null;
        }
        #endregion


    }
}
