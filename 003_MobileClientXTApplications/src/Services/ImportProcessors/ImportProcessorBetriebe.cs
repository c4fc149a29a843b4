/*
 * Imports one business (Betrieb) from the server's generated XML types into the local repositories
 * and returns the local record. PrepareProcessor must run first: it turns on the external-id
 * caches and fills the catalog dictionaries that every lookup in ImportEntity reads.
 * FinalizeProcessor turns the caches off again. ImportEntity either deletes the Betrieb or creates
 * or updates it. On update it first clears its child lists and deletes its imported activities. It
 * then maps the head data and stores the Betrieb, and after that rebuilds areas, Betriebsarten,
 * assortment, appointments, staff, risk assessments, activities and measures.
 * ProcessBetriebsFavoriten replaces the favourite set separately.
 */
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using NLog;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Xml;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
	public partial class ImportProcessorBetriebe : AbstractImportProcessor
	{
		#region Repository Imports
		/// <summary>
		/// Each service and repository is resolved once in the constructor and kept for the
		/// processor's lifetime. ImportEntity writes through them one record at a time, so the
		/// order of Store and Delete calls in it decides what ends up persisted.
		/// </summary>
		private readonly IORMappingService orMappingService;
		private readonly IConfigurationService configurationService;
		private readonly IBetriebRepository betriebRepository;
		private readonly ILmProbenahmeRepository lmProbenahmeRepository;
		private readonly IHygProbenahmeRepository hygProbenahmeRepository;
		private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;
		private readonly IFmProbenahmeRepository fmProbenahmeRepository;
		private readonly ILmKontrolleRepository lmKontrolleRepository;
		private readonly IFmKontrolleRepository fmKontrolleRepository;
		private readonly ITamKontrolleRepository tamKontrolleRepository;
		private readonly IRiskAssessmentRepository riskAssessmentRepository;
		private readonly IMassnahmeRepository massnahmeRepository;
		private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;
		private readonly ITerminRepository terminRepository;
		private readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
		private readonly IBetriebsPersonalRepository betriebsPersonalRepository;
		private readonly IBetreiberRepository betreiberRepository;
		private readonly IBetriebsartRepository betriebsartRepository;
		private readonly ICatalogEntryRepository catalogEntryRepository;
		private readonly IBefundRepository befundRepository;
		private readonly IFmSortimentsPositionRepository fmSortimentsPositionRepository;
		private readonly IAttachedDocumentRepository attachedDocumentRepository;

		#endregion Repository Imports

		#region Catalog Imports

		/// <summary>
		/// Catalog lookup tables keyed by catalog id. They stay null until PrepareProcessor fills
		/// them and are not cleared by FinalizeProcessor. ImportEntity turns every sid reference in
		/// the import into a catalog entry through them.
		/// </summary>
		private Dictionary<long, RisikoBeurteilungsartenCatalogEntry> risikoBeurteilungsartenCatalogEntries;
		private Dictionary<long, EntnahmeplatzCatalogEntry> entnahmeplatzCatalogEntries;
		private Dictionary<long, BetriebsartenCatalogEntry> betriebsartenCatalogEntries;
		private Dictionary<long, RisikoKlassenCatalogEntry> risikoKlassenCatalogEntries;
		private Dictionary<long, ProbenartenCatalogEntry> probenartenCatalogEntries;
		private Dictionary<long, HygProbenartenCatalogEntry> hygProbenartenCatalogEntries;
		private Dictionary<long, NrkpProbenartenCatalogEntry> nrkpProbenartenCatalogEntries;
		private Dictionary<long, ProduktartenCatalogEntry> produktartenCatalogEntries;
		private Dictionary<long, KontrollPunkteCatalogEntry> kontrollpunkteCatalogEntries;
		private Dictionary<long, FuttermittelartCatalogEntry> futtermittelArtenCatalogEntries;
		private Dictionary<long, KontrollartenCatalogEntry> kontrollArtenCatalogEntries;
		private Dictionary<long, LaenderCatalogEntry> laenderCatalogEntries;
		private Dictionary<long, TierartenCatalogEntry> tierartenCatalogEntries;
		private Dictionary<long, NrkpTierartCatalogEntry> nrkpTierartenCatalogEntries;
		private Dictionary<long, VertriebsOrganisationCatalogEntry> vertriebsOrganisationCatalogEntries;
		private Dictionary<long, PersonalFunktionCatalogEntry> personalFunktionCatalogEntries;
		private Dictionary<long, SachkundeNachweisCatalogEntry> sachkundeNachweisCatalogEntries;
		/// <summary>
		/// Unlike the other catalogs, this table is keyed by the entry's Code string, because
		/// activities refer to their Vorgang by a vorgangsid code. It is filled by its own loop in
		/// PrepareProcessor.
		/// </summary>
		private Dictionary<string, VorgangCatalogEntry> vorgangCatalogEntries;
		private Dictionary<long, JahresUmsatzCatalogEntry> jahresUmsatzCatalogEntries;
		private Dictionary<long, BetriebsartKategorieCatalogEntry> betriebsartKategorieCatalogEntries;
		private Dictionary<long, ProbenplanJahrCatalogEntry> probenplanJahrCatalogEntries;
		private Dictionary<long, HandelCatalogEntry> handelCatalogEntries;
		private Dictionary<long, LagerungCatalogEntry> lagerungCatalogEntries;
		private Dictionary<long, TransportCatalogEntry> transportCatalogEntries;

		#endregion Catalog Imports

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportProcessorBetriebe"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public ImportProcessorBetriebe(CompositionContainer container)
			: base(container)
		{
			// GetExportedValue throws when the container holds no export, or more than one export,
			// for the requested contract. A missing registration therefore fails here, at
			// construction, and not later during an import.
			this.orMappingService = container.GetExportedValue<IORMappingService>();
			this.betriebRepository = container.GetExportedValue<IBetriebRepository>();
			this.betriebsartRepository = container.GetExportedValue<IBetriebsartRepository>();
			this.catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
			this.betriebsAbteilungRepository = container.GetExportedValue<IBetriebsAbteilungRepository>();
			this.betriebsPersonalRepository = container.GetExportedValue<IBetriebsPersonalRepository>();
			this.betreiberRepository = container.GetExportedValue<IBetreiberRepository>();
			this.riskAssessmentRepository = container.GetExportedValue<IRiskAssessmentRepository>();
			this.attachedDocumentRepository = container.GetExportedValue<IAttachedDocumentRepository>();
			this.terminRepository = container.GetExportedValue<ITerminRepository>();
			this.massnahmeRepository = container.GetExportedValue<IMassnahmeRepository>();
			this.weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
			this.befundRepository = container.GetExportedValue<IBefundRepository>();
			this.lmProbenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
			this.hygProbenahmeRepository = container.GetExportedValue<IHygProbenahmeRepository>();
			this.nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
			this.fmProbenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();
			this.lmKontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();
			this.fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();
			this.tamKontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
			this.fmSortimentsPositionRepository = container.GetExportedValue<IFmSortimentsPositionRepository>();
			this.configurationService = container.GetExportedValue<IConfigurationService>();
		}
		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Prepares the processor.
		/// </summary>
		public override void PrepareProcessor()
		{
			// Only the six repositories that ImportEntity looks up by external id get a cache.
			// FinalizeProcessor disables the same six, so the two methods must stay in step when a
			// repository is added or removed.
			this.betriebRepository.EnableExternalIdCache();
			this.betriebsartRepository.EnableExternalIdCache();
			this.terminRepository.EnableExternalIdCache();
			this.betriebsAbteilungRepository.EnableExternalIdCache();
			this.betreiberRepository.EnableExternalIdCache();
			this.betriebsPersonalRepository.EnableExternalIdCache();

			// The base class's ToDictionary builds each id-keyed table from the catalog
			// repository. All of them are rebuilt on every PrepareProcessor call.
			this.risikoBeurteilungsartenCatalogEntries = ToDictionary<RisikoBeurteilungsartenCatalogEntry>(this.catalogEntryRepository);
			this.entnahmeplatzCatalogEntries = ToDictionary<EntnahmeplatzCatalogEntry>(this.catalogEntryRepository);
			this.betriebsartenCatalogEntries = ToDictionary<BetriebsartenCatalogEntry>(this.catalogEntryRepository);
			this.risikoKlassenCatalogEntries = ToDictionary<RisikoKlassenCatalogEntry>(this.catalogEntryRepository);
			this.probenartenCatalogEntries = ToDictionary<ProbenartenCatalogEntry>(this.catalogEntryRepository);
			this.hygProbenartenCatalogEntries = ToDictionary<HygProbenartenCatalogEntry>(this.catalogEntryRepository);
			this.nrkpProbenartenCatalogEntries = ToDictionary<NrkpProbenartenCatalogEntry>(this.catalogEntryRepository);
			this.produktartenCatalogEntries = ToDictionary<ProduktartenCatalogEntry>(this.catalogEntryRepository);
			this.kontrollpunkteCatalogEntries = ToDictionary<KontrollPunkteCatalogEntry>(this.catalogEntryRepository);
			this.futtermittelArtenCatalogEntries = ToDictionary<FuttermittelartCatalogEntry>(this.catalogEntryRepository);
			this.kontrollArtenCatalogEntries = ToDictionary<KontrollartenCatalogEntry>(this.catalogEntryRepository);
			this.laenderCatalogEntries = ToDictionary<LaenderCatalogEntry>(this.catalogEntryRepository);
			this.tierartenCatalogEntries = ToDictionary<TierartenCatalogEntry>(this.catalogEntryRepository);
			this.nrkpTierartenCatalogEntries = ToDictionary<NrkpTierartCatalogEntry>(this.catalogEntryRepository);
			this.vertriebsOrganisationCatalogEntries = ToDictionary<VertriebsOrganisationCatalogEntry>(this.catalogEntryRepository);
			this.personalFunktionCatalogEntries = ToDictionary<PersonalFunktionCatalogEntry>(this.catalogEntryRepository);
			this.sachkundeNachweisCatalogEntries = ToDictionary<SachkundeNachweisCatalogEntry>(this.catalogEntryRepository);
			this.jahresUmsatzCatalogEntries = ToDictionary<JahresUmsatzCatalogEntry>(this.catalogEntryRepository);
			this.betriebsartKategorieCatalogEntries = ToDictionary<BetriebsartKategorieCatalogEntry>(this.catalogEntryRepository);
			this.probenplanJahrCatalogEntries = ToDictionary<ProbenplanJahrCatalogEntry>(this.catalogEntryRepository);
			this.handelCatalogEntries = ToDictionary<HandelCatalogEntry>(this.catalogEntryRepository);
			this.lagerungCatalogEntries = ToDictionary<LagerungCatalogEntry>(this.catalogEntryRepository);
			this.transportCatalogEntries = ToDictionary<TransportCatalogEntry>(this.catalogEntryRepository);

			// A new table is created before the try block, so vorgangCatalogEntries is never null
			// after this method, even when loading fails.
			this.vorgangCatalogEntries = new Dictionary<string, VorgangCatalogEntry>();
			try
			{
				foreach (VorgangCatalogEntry vorgangCatalogEntry in this.catalogEntryRepository.ListAll<VorgangCatalogEntry>(
					CatalogOrder.coCode, false, null))
				{
					// Dictionary.Add throws on a duplicate Code. The catch below then stops the
					// loop, and the entries added before the duplicate stay in the table.
					this.vorgangCatalogEntries.Add(vorgangCatalogEntry.Code, vorgangCatalogEntry);
				}
			}
			catch (Exception exc)
			{
				// The failure is only logged, so the import goes on with a partial or empty
				// Vorgang table. FindByCode then resolves fewer activities to a Vorgang.
				logger.Info(@"20161004162920");
				logger.Error(exc);
			}
		}

		/// <summary>
		/// Finalizes the processor.
		/// </summary>
		/// <param name="result">The result.</param>
		public override void FinalizeProcessor(SyncJobResult result)
		{
			// Mirrors PrepareProcessor for the same six repositories. The catalog dictionaries
			// keep their contents until the next PrepareProcessor call.
			this.betriebRepository.DisableExternalIdCache();
			this.betriebsartRepository.DisableExternalIdCache();
			this.terminRepository.DisableExternalIdCache();
			this.betriebsAbteilungRepository.DisableExternalIdCache();
			this.betreiberRepository.DisableExternalIdCache();
			this.betriebsPersonalRepository.DisableExternalIdCache();
		}

		#endregion Overrides
		#region ImportMethods

		/// <summary>
		/// Imports the entity.
		/// </summary>
		/// <param name="importBetrieb">The import betrieb.</param>
		/// <returns>The imported Betrieb</returns>
		public Betrieb ImportEntity(betriebType importBetrieb)
		{
			// A missing external id is only logged. Processing continues and passes the null or
			// empty id to the lookups below.
			if (string.IsNullOrEmpty(importBetrieb.id))
			{
                logger.Info("Fehler bei Import! Die ExternalId ist nicht gesetzt! (Bezeichnung: {0})", importBetrieb.bezeichnung);
			}
			// A null result means the server's Betrieb is not yet known locally. This decides
			// between the delete placeholder, a new record and an update.
			var localBetrieb = this.betriebRepository.FindByExternalId(importBetrieb.id, true);

			// The server marks removed businesses with geloescht. A local match is deleted.
			// Without one, a throwaway Betrieb with Id "-1" is returned so that the caller always
			// receives a non-null result.
			if (importBetrieb.geloescht)
			{
				if (localBetrieb != null)
				{
					this.betriebRepository.Delete(localBetrieb);
				}
				else
				{
                    localBetrieb = new Betrieb() { Id = "-1" };
				}
			}
			else
			{
				// isNew also steers every child loop below: new businesses always get fresh child
				// objects, while existing ones first try to reuse stored children with the same
				// external id.
				var isNew = localBetrieb == null;

				if (isNew)
				{
					localBetrieb = new Betrieb();
				}
				else
				{
					// The in-memory child lists are emptied so that the loops below rebuild them
					// only from the import. The later DeleteByBetrieb calls receive these rebuilt
					// lists.
					localBetrieb.BetriebsartList.Clear();
					localBetrieb.TerminList.Clear();
					localBetrieb.BetriebsKontrollBereicheList.Clear();
					localBetrieb.BetriebsPersonalList.Clear();
					localBetrieb.SortimentsPositionList.Clear();
					localBetrieb.BetriebsMerkmalList.Clear();
					localBetrieb.BetriebsNummerList.Clear();
					localBetrieb.EditableRiskChecklistEntries.Clear();
					
					// The samples, inspections, assessments, measures and other activities further
					// down are always created new with State Added and are never matched by
					// external id. These deletes, given that same state, run before they are
					// created again for this Betrieb.
					this.lmProbenahmeRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.hygProbenahmeRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.nrkpProbenahmeRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.fmProbenahmeRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);

					this.lmKontrolleRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.fmKontrolleRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.tamKontrolleRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);

					this.riskAssessmentRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.massnahmeRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);
					this.weitereTaetigkeitRepository.DeleteByBetrieb(localBetrieb, MutableState.Added);

					// Assortment positions are also always recreated (see the sortiment loop), so
					// all of this Betrieb's positions are removed by its Id first.
					this.fmSortimentsPositionRepository.DeleteAllSortimentsPositionenByBetriebId(localBetrieb.Id);
					// Only existing records get this recomputation: 1 when the Betrieb is in the
					// Begehungsliste, otherwise 0. New records keep the default of the Betrieb
					// type.
					localBetrieb.FavoritPosition = this.betriebRepository.IsInBegehungsliste(importBetrieb.id, true) ? 1 : 0;
				}

				// Every imported Betrieb is reset to State Added with no pending local data
				// change. This holds whether it was just created or already stored.
				localBetrieb.IsBetriebDatenChanged = false;
				localBetrieb.State = MutableState.Added;
				localBetrieb.ExternalId = importBetrieb.id;
				localBetrieb.BetriebNr = importBetrieb.code;
				// Only these three texts fall back to an empty string. The other copied fields may
				// stay null when the import leaves them out.
				localBetrieb.Bezeichnung = importBetrieb.bezeichnung ?? "";
				localBetrieb.Zusatzbezeichnung = importBetrieb.zusatzbezeichnung ?? "";
				localBetrieb.Bemerkung = importBetrieb.bemerkung ?? "";
				localBetrieb.RegistrierNummer = importBetrieb.registriernummer;
				localBetrieb.Gkz8 = importBetrieb.gkz8;
				localBetrieb.Kreis = importBetrieb.kreis;
				localBetrieb.Kfz = importBetrieb.kfzkz;

				// The address fields are overwritten only when an address element exists. Teilort
				// comes from the Betrieb element itself but is still set only inside this branch.
				if (importBetrieb.adresse != null)
				{
					localBetrieb.Strasse = importBetrieb.adresse.strasse;
					localBetrieb.Hausnummer = importBetrieb.adresse.hausnummer;
					localBetrieb.Ort = importBetrieb.adresse.ort;
					localBetrieb.Ortsteil = importBetrieb.adresse.ortsteil;
					localBetrieb.Teilort = importBetrieb.teilort;
					localBetrieb.Plz = importBetrieb.adresse.plz;
				}
				else
				{
					// The debug message uses type names, not data, so an import without an address
					// leaves the previous address of an existing record untouched.
					logger.Debug("No {0} assinged to {1} with ExternalID {2}.", typeof(noCommonTypeAdressType).FullName, typeof(betriebType).FullName, importBetrieb.id);
				}
				
				localBetrieb.Telefon = importBetrieb.telefon;
				localBetrieb.Telefax = importBetrieb.telefax;
				localBetrieb.Mobil = importBetrieb.mobil;
				localBetrieb.Internet = importBetrieb.internet;
				localBetrieb.Email = importBetrieb.email;

				// The generated XML types carry a *Specified flag beside optional value fields.
				// The value is copied only when the flag is set, so an omitted date keeps the
				// previous value of an existing record.
				if (importBetrieb.abmeldeDatumSpecified)
				{
					localBetrieb.Abmeldedatum = importBetrieb.abmeldeDatum;
				}

				if (importBetrieb.anmeldeDatumSpecified)
				{
					localBetrieb.Anmeldedatum = importBetrieb.anmeldeDatum;
				}

				// The Betreiber is upserted by its own external id and stored before it is linked.
				// An import without a Betreiber, or with one that has no id, sets the link to
				// null.
				Betreiber betreiber = null;
				if (importBetrieb.betreiber != null && importBetrieb.betreiber.id != null)
				{
					var currentBetreiber = importBetrieb.betreiber;
					betreiber = this.betreiberRepository.FindByExternalId(currentBetreiber.id, true);
					if (betreiber == null)
					{
						betreiber = new Betreiber();
					}
					betreiber.ExternalId = currentBetreiber.id;
					betreiber.CommonAddress.Bezeichnung = currentBetreiber.bezeichnung;
					betreiber.CommonAddress.ZusatzBezeichnung = currentBetreiber.zusatzbezeichnung;
					betreiber.CommonAddress.Email = currentBetreiber.email;
					betreiber.CommonAddress.Fax = currentBetreiber.telefax;
					betreiber.CommonAddress.Telefon = currentBetreiber.telefon;
					betreiber.CommonAddress.Mobil = currentBetreiber.mobil;
					betreiber.CommonAddress.Internet = currentBetreiber.internet;

					// The Betreiber address is overwritten only when an address element exists,
					// unlike the contact fields above, which are copied even when null.
					if (currentBetreiber.adresse != null)
					{
						betreiber.CommonAddress.Strasse = currentBetreiber.adresse.strasse;
						betreiber.CommonAddress.Hausnummer = currentBetreiber.adresse.hausnummer;
						betreiber.CommonAddress.Ort = currentBetreiber.adresse.ort;
						betreiber.CommonAddress.Ortsteil = currentBetreiber.adresse.ortsteil;
						betreiber.CommonAddress.Postleitzahl = currentBetreiber.adresse.plz;
						betreiber.CommonAddress.Land = currentBetreiber.adresse.land;
					}

					if (currentBetreiber.verantwortlicher != null)
					{
						betreiber.VerantwortlicherVorname = currentBetreiber.verantwortlicher.vorname;
						betreiber.VerantwortlicherNachname = currentBetreiber.verantwortlicher.nachname;
					}

					this.betreiberRepository.Store(betreiber);
				}
				localBetrieb.Betreiber = betreiber;
				
				if (importBetrieb.merkmale != null)
				{
					if (importBetrieb.merkmale.merkmaleLM != null)
					{
						localBetrieb.Oeffnungszeiten = importBetrieb.merkmale.merkmaleLM.oeffnungszeiten;
						localBetrieb.Ruhetage = importBetrieb.merkmale.merkmaleLM.ruhetage;
						localBetrieb.IsSaisonBetrieb = importBetrieb.merkmale.merkmaleLM.saisonbetrieb;
						localBetrieb.SaisonBetriebVon = importBetrieb.merkmale.merkmaleLM.saisonbetriebVon;
						localBetrieb.SaisonBetriebBis = importBetrieb.merkmale.merkmaleLM.saisonbetriebBis;

						// The flag is true only when it is both specified and true. The date is
						// taken only with a true flag and otherwise set to default(DateTime).
						localBetrieb.IsInfoRisikoKategorieErfolgt = importBetrieb.merkmale.merkmaleLM.infoRisikokategorieErfolgtSpecified &&
																importBetrieb.merkmale.merkmaleLM.infoRisikokategorieErfolgt;
						localBetrieb.InfoRisikoKategorieErfolgtDatum = localBetrieb.IsInfoRisikoKategorieErfolgt ? importBetrieb.merkmale.merkmaleLM.infoRisikokategorieErfolgtAm : default(DateTime);

						// Unlike the other catalog references here, this sid is passed to
						// FindByExternalId as it comes, without SafeStringToSidConvert.
						localBetrieb.JahresUmsatz = importBetrieb.merkmale.merkmaleLM.jahresumsatz != null ? FindByExternalId(this.jahresUmsatzCatalogEntries, importBetrieb.merkmale.merkmaleLM.jahresumsatz.sid) : null;
					}

					if (importBetrieb.merkmale.merkmaleFM != null)
					{
						localBetrieb.VertriebsOrganisation = importBetrieb.merkmale.merkmaleFM.vertriebsorganisation != null ? FindByExternalId(this.vertriebsOrganisationCatalogEntries, SafeStringToSidConvert(importBetrieb.merkmale.merkmaleFM.vertriebsorganisation.sid)) : null;
						// Each drying flag follows the same rule: it is true only when its
						// *Specified flag is set and its value is true, and false otherwise.
						localBetrieb.TrocknungIndirekt = importBetrieb.merkmale.merkmaleFM.trocknungIndirektSpecified && importBetrieb.merkmale.merkmaleFM.trocknungIndirekt;
						localBetrieb.TrocknungGrasOel = importBetrieb.merkmale.merkmaleFM.trocknungDirektGrasLMmitOelSpecified && importBetrieb.merkmale.merkmaleFM.trocknungDirektGrasLMmitOel;
						localBetrieb.TrocknungGrasGas = importBetrieb.merkmale.merkmaleFM.trocknungDirektGrasLMmitGasSpecified && importBetrieb.merkmale.merkmaleFM.trocknungDirektGrasLMmitGas;
						localBetrieb.TrocknungGrasFest = importBetrieb.merkmale.merkmaleFM.trocknungDirektGrasLMmitFestSpecified && importBetrieb.merkmale.merkmaleFM.trocknungDirektGrasLMmitFest;
						localBetrieb.TrocknungSonstOel = importBetrieb.merkmale.merkmaleFM.trocknungDirektSonstmitOelSpecified && importBetrieb.merkmale.merkmaleFM.trocknungDirektSonstmitOel;
						localBetrieb.TrocknungSonstGas = importBetrieb.merkmale.merkmaleFM.trocknungDirektSonstmitGasSpecified && importBetrieb.merkmale.merkmaleFM.trocknungDirektSonstmitGas;
						localBetrieb.TrocknungSonstFest = importBetrieb.merkmale.merkmaleFM.trocknungDirektSonstmitFestSpecified && importBetrieb.merkmale.merkmaleFM.trocknungDirektSonstmitFest;

						localBetrieb.IsUmschlagFuttermittelImAuftrag = importBetrieb.merkmale.merkmaleFM.umschlagAuftragSpecified && importBetrieb.merkmale.merkmaleFM.umschlagAuftrag;
						localBetrieb.IsStreckengeschaeft = importBetrieb.merkmale.merkmaleFM.streckengeschaeftSpecified && importBetrieb.merkmale.merkmaleFM.streckengeschaeft;
						// The share value is overwritten only when it is specified. The preceding
						// flag, by contrast, is always reassigned.
						if (importBetrieb.merkmale.merkmaleFM.streckengeschaeftAnteilSpecified)
						{
							localBetrieb.StreckengeschaeftAnteil = importBetrieb.merkmale.merkmaleFM.streckengeschaeftAnteil;
						}
						localBetrieb.IsImportStrecke = importBetrieb.merkmale.merkmaleFM.importStrecke && importBetrieb.merkmale.merkmaleFM.importStrecke;
						if (importBetrieb.merkmale.merkmaleFM.importStreckeAnteilSpecified)
						{
							localBetrieb.ImportStreckeAnteil = importBetrieb.merkmale.merkmaleFM.importStreckeAnteil;
						}

						localBetrieb.IsEinfacheMischfuttermittel = importBetrieb.merkmale.merkmaleFM.herstellungEinfacherMFMSpecified && importBetrieb.merkmale.merkmaleFM.herstellungEinfacherMFM;
						localBetrieb.IsProbenplanGesetzt = importBetrieb.merkmale.merkmaleFM.probenplanGesetztSpecified && importBetrieb.merkmale.merkmaleFM.probenplanGesetzt;

						// The sample-plan year, category and remark are set only when the plan
						// flag ends up true. Otherwise an existing record keeps its earlier
						// values.
						if (localBetrieb.IsProbenplanGesetzt)
						{
						    localBetrieb.ProbenplanGesetztJahr = importBetrieb.merkmale.merkmaleFM.probenplanGesetztJahr != null ? FindByExternalId(this.probenplanJahrCatalogEntries, importBetrieb.merkmale.merkmaleFM.probenplanGesetztJahr.sid) : null;
						    localBetrieb.ProbenplanGesetztBetriebkategorie = importBetrieb.merkmale.merkmaleFM.probenplanGesetztBetriebskategorie != null ? FindByExternalId(this.betriebsartKategorieCatalogEntries, importBetrieb.merkmale.merkmaleFM.probenplanGesetztBetriebskategorie.sid) : null;
						    localBetrieb.ProbenplanGesetztBemerkung = importBetrieb.merkmale.merkmaleFM.probenplanGesetztBem;
						}

						// The BaZR change date is taken only when the change flag is true and the
						// date is also specified.
						if (importBetrieb.merkmale.merkmaleFM.bazrGeaendert && importBetrieb.merkmale.merkmaleFM.bazrGeaendertAmSpecified)
						{
							localBetrieb.AenderungenBaZRDatum = importBetrieb.merkmale.merkmaleFM.bazrGeaendertAm;
						}

						localBetrieb.EmailPruefbericht = importBetrieb.merkmale.merkmaleFM.emailPruefbericht;
						localBetrieb.Lagerung = importBetrieb.merkmale.merkmaleFM.lagerung != null ? FindByExternalId(this.lagerungCatalogEntries, SafeStringToSidConvert(importBetrieb.merkmale.merkmaleFM.lagerung.sid)) : null;
						localBetrieb.LagerungBemerkung = importBetrieb.merkmale.merkmaleFM.lagerungBem;
						localBetrieb.Handel = importBetrieb.merkmale.merkmaleFM.handel != null ? FindByExternalId(this.handelCatalogEntries, SafeStringToSidConvert(importBetrieb.merkmale.merkmaleFM.handel.sid)) : null;
						localBetrieb.HandelBemerkung = importBetrieb.merkmale.merkmaleFM.handelBem;
						localBetrieb.Transport = importBetrieb.merkmale.merkmaleFM.transport != null ? FindByExternalId(this.transportCatalogEntries, SafeStringToSidConvert(importBetrieb.merkmale.merkmaleFM.transport.sid)) : null;
						localBetrieb.TransportBemerkung = importBetrieb.merkmale.merkmaleFM.transportBem;
					}

					if (importBetrieb.merkmale.merkmaleBetrieb != null)
					{
						// Each Betrieb attribute becomes a name/value pair. The list was cleared
						// above for existing records, so it always mirrors the import.
						foreach (merkmaleBetriebSetTypeMerkmalBetrieb merkmal in importBetrieb.merkmale.merkmaleBetrieb)
						{
							localBetrieb.BetriebsMerkmalList.Add(new BetriebsMerkmal()
							{
								Betrieb = localBetrieb,
								Eigenschaft = merkmal.bezeichnung,
								Wert = merkmal.Value
							});
						}
					}
				}

				if (importBetrieb.verantwortlicher != null)
				{
					localBetrieb.VerantwortlicherVorname = importBetrieb.verantwortlicher.vorname;
					localBetrieb.VerantwortlicherNachname = importBetrieb.verantwortlicher.nachname;
				}

				// Geographic coordinates win when both kinds are present. Cartesian values are
				// kept as Rechtswert and Hochwert, and Laenge and Breite are derived from them.
				// Decimal values are cast to double.
				if (importBetrieb.koordinaten != null)
				{
					if (importBetrieb.koordinaten.geographischeKoordinaten != null)
					{
						localBetrieb.Laenge = (double)importBetrieb.koordinaten.geographischeKoordinaten.laenge;
						localBetrieb.Breite = (double)importBetrieb.koordinaten.geographischeKoordinaten.breite;
					}
					else if (importBetrieb.koordinaten.kartesischeKoordinaten != null)
					{
						localBetrieb.Rechtswert = (double)importBetrieb.koordinaten.kartesischeKoordinaten.rechtswert;
						localBetrieb.Hochwert = (double)importBetrieb.koordinaten.kartesischeKoordinaten.hochwert;

						// Zero for both axes is treated as "no position": Laenge and Breite become
						// 0 without a conversion. For example, rechtswert 0 and hochwert 0 give
						// Laenge 0 and Breite 0.
						if (localBetrieb.Rechtswert.Equals(0d) && localBetrieb.Hochwert.Equals(0d))
						{
							localBetrieb.Laenge = 0;
							localBetrieb.Breite = 0;
						}
						else
						{
							// The converter takes Hochwert before Rechtswert. Its Longitude and
							// Latitude become Laenge and Breite.
							var converter = new GKToWGS84(localBetrieb.Hochwert, localBetrieb.Rechtswert, 0, "auto", "Deutschland Potsdamm 2001");
							localBetrieb.Laenge = converter.Longitude;
							localBetrieb.Breite = converter.Latitude;
						}
					}
				}

				if (importBetrieb.nummernZulassungen != null)
				{
					if (importBetrieb.nummernZulassungen.nummernZulassungenLM != null)
					{
						localBetrieb.ZulassungsNummer = importBetrieb.nummernZulassungen.nummernZulassungenLM.zulassungVoEG;
					}

					if (importBetrieb.nummernZulassungen.nummernZulassungenBetrieb != null)
					{
						// Each approval number is added with its type label. The list was cleared
						// above for existing records.
						foreach (nummernZulassungenBetriebSetTypeNummerZulassungBetrieb nummerZulassungBetrieb in importBetrieb.nummernZulassungen.nummernZulassungenBetrieb)
						{
							localBetrieb.BetriebsNummerList.Add(new BetriebsNummer()
							{
								Betrieb = localBetrieb,
								Nummer = nummerZulassungBetrieb.Value,
								NummernArtBezeichnung = nummerZulassungBetrieb.bezeichnung
							});
						}
					}
				}

				if (importBetrieb.fachbereiche != null)
				{
					if (importBetrieb.fachbereiche.fachbereichLM != null)
					{
						// The assessment type is set only when an entry exists and
						// risikobeurteilungJN is true, and is null otherwise. When an FM section
						// follows, it overwrites this value.
						localBetrieb.RisikoBeurteilungsart = importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungsart != null && importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungJN ? FindByExternalId(this.risikoBeurteilungsartenCatalogEntries, SafeStringToSidConvert(importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungsart.sid)) : null;

						if (importBetrieb.fachbereiche.fachbereichLM.ueberwachungsbezirk != null)
						{
							localBetrieb.IsEigenerUeberwachungsBezirk = importBetrieb.fachbereiche.fachbereichLM.ueberwachungsbezirk.eigenerUeberwachungsbezirkSpecified &&
																		importBetrieb.fachbereiche.fachbereichLM.ueberwachungsbezirk.eigenerUeberwachungsbezirk;
							// The monitoring district name (Ueberwachungsbezirk) is taken only
							// from the LM section. Overseer and own-district flag can be
							// overwritten by the FM section below.
							localBetrieb.Ueberwacher = importBetrieb.fachbereiche.fachbereichLM.ueberwachungsbezirk.ueberwacherName;
							localBetrieb.Ueberwachungsbezirk = importBetrieb.fachbereiche.fachbereichLM.ueberwachungsbezirk.bezeichnung;
						}
					}

					if (importBetrieb.fachbereiche.fachbereichFM != null)
					{
						// When both sections are present, the FM values replace the LM values for
						// the assessment type, the own-district flag and the overseer.
						localBetrieb.RisikoBeurteilungsart = importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungsart != null && importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungJN ? FindByExternalId(this.risikoBeurteilungsartenCatalogEntries, SafeStringToSidConvert(importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungsart.sid)) : null;

						if (importBetrieb.fachbereiche.fachbereichFM.auftrag != null)
						{
							localBetrieb.AuftragId = importBetrieb.fachbereiche.fachbereichFM.auftrag.id;
							localBetrieb.AuftragNummer = importBetrieb.fachbereiche.fachbereichFM.auftrag.auftragNr;
							localBetrieb.AuftragProzesscode = importBetrieb.fachbereiche.fachbereichFM.auftrag.prozesscode;
							localBetrieb.IsEigenerAuftrag = importBetrieb.fachbereiche.fachbereichFM.auftrag.meineSpecified &&
															importBetrieb.fachbereiche.fachbereichFM.auftrag.meine;
						}

						if (importBetrieb.fachbereiche.fachbereichFM.ueberwachungsbezirk != null)
						{
							localBetrieb.IsEigenerUeberwachungsBezirk = importBetrieb.fachbereiche.fachbereichFM.ueberwachungsbezirk.eigenerUeberwachungsbezirkSpecified &&
																		importBetrieb.fachbereiche.fachbereichFM.ueberwachungsbezirk.eigenerUeberwachungsbezirk;
							localBetrieb.Ueberwacher = importBetrieb.fachbereiche.fachbereichFM.ueberwachungsbezirk.ueberwacherName;
						}

						if (importBetrieb.fachbereiche.fachbereichFM.auswaehlbareRisikopunkte != null &&
							importBetrieb.fachbereiche.fachbereichFM.auswaehlbareRisikopunkte.Any())
						{
							// The editable checklist is replaced only by a non-empty list.
							// Otherwise it stays as cleared above, or as it was on a new record.
							localBetrieb.EditableRiskChecklistEntries = importBetrieb.fachbereiche.fachbereichFM.auswaehlbareRisikopunkte;
						}
					}
				}

				// The head record is stored before the child loops, which point each child at it
				// and store the children one by one. It is stored again at the end only when a
				// color rating was set.
				this.betriebRepository.Store(localBetrieb);

				if (importBetrieb.kontrollbereiche != null)
				{
					// This block runs only when the import carries kontrollbereiche, so an import
					// without the element leaves the stored areas of an existing Betrieb as they
					// are.
					foreach (kontrollbereichBetriebType kontrollbereichBetrieb in importBetrieb.kontrollbereiche)
					{
						BetriebsAbteilung betriebsAbteilung;
						if (isNew)
						{
							betriebsAbteilung = new BetriebsAbteilung();
						}
						else
						{
							// Existing areas are matched by external id first. If that finds
							// nothing, FindById is tried with the same id, and a new area is
							// created only when both lookups return null.
							var sqlBetriebsAbteilung = this.betriebsAbteilungRepository.FindByExternalId(kontrollbereichBetrieb.id, true) ??
								this.betriebsAbteilungRepository.FindById(kontrollbereichBetrieb.id, false);
							betriebsAbteilung = sqlBetriebsAbteilung ?? new BetriebsAbteilung();
						}

						var entnahmeplatzCatalogEntry = kontrollbereichBetrieb.bereichsart != null ? FindByExternalId(this.entnahmeplatzCatalogEntries,
							SafeStringToSidConvert(kontrollbereichBetrieb.bereichsart.sid)) : null;

						// An area whose bereichsart is missing or not in the Entnahmeplatz catalog
						// is logged and skipped. It is neither stored nor added to
						// BetriebsKontrollBereicheList.
						if (entnahmeplatzCatalogEntry != null)
						{
							betriebsAbteilung.EntnahmeplatzCatalogEntry = entnahmeplatzCatalogEntry;
							betriebsAbteilung.Name = kontrollbereichBetrieb.name;
							// Convert.ToInt32 throws when lfdnr cannot be converted to an int.
							// Nothing here catches that, so the whole ImportEntity call fails.
							betriebsAbteilung.Position = Convert.ToInt32(kontrollbereichBetrieb.lfdnr);
							betriebsAbteilung.ExternalId = kontrollbereichBetrieb.id;
							betriebsAbteilung.Betrieb = localBetrieb;
							// An unspecified start date becomes null, not DateTime.MinValue.
							betriebsAbteilung.GueltigVon = kontrollbereichBetrieb.gueltigVonSpecified
								? kontrollbereichBetrieb.gueltigVon : (DateTime?)null;

							this.betriebsAbteilungRepository.Store(betriebsAbteilung);
							localBetrieb.BetriebsKontrollBereicheList.Add(betriebsAbteilung);
						}
						else
						{
							logger.Error("Kontrollbereich '{0}' with ID '{1}' could not be created. Entnahmeplatz Catalog entry is not defined", kontrollbereichBetrieb.name,
								kontrollbereichBetrieb.id);
						}
					}

					if (!isNew)
					{
						// Runs only for existing records. It receives the list of areas stored in
						// this pass.
						this.betriebsAbteilungRepository.DeleteByBetrieb(localBetrieb, localBetrieb.BetriebsKontrollBereicheList);
					}
				}

				if (importBetrieb.betriebsarten != null)
				{
					foreach (betriebsartBetriebXTType betriebsartBetrieb in importBetrieb.betriebsarten)
					{
						// Betriebsarten whose catalog sid is missing or unknown are skipped
						// without a log entry. They are not added to BetriebsartList, so the
						// assortment links below cannot reach them.
						var betriebsartenCatalogEntry = betriebsartBetrieb.betriebsartKatalog != null ? FindByExternalId(this.betriebsartenCatalogEntries,
							SafeStringToSidConvert(betriebsartBetrieb.betriebsartKatalog.sid)) : null;

						if (betriebsartenCatalogEntry != null)
						{
							Betriebsart betriebsart;

							if (isNew)
							{
								betriebsart = new Betriebsart();
							}
							else
							{
								// Existing Betriebsarten are matched only by external id, with no
								// fallback to FindById as the areas have.
								var sqlBetriebsart = this.betriebsartRepository.FindByExternalId(betriebsartBetrieb.id, true);

								betriebsart = sqlBetriebsart ?? new Betriebsart();
							}

							betriebsart.Betrieb = localBetrieb;
							betriebsart.BetriebsartenCatalogEntry = betriebsartenCatalogEntry;
							betriebsart.Name = betriebsartBetrieb.name;
							betriebsart.Abmeldung = betriebsartBetrieb.abgemeldet;
							betriebsart.Anmeldung = betriebsartBetrieb.angemeldet;
							betriebsart.IsHauptBetriebsArt = betriebsartBetrieb.hauptbetriebsart;
							// The seasonal flag is true when both month fields are specified. The
							// month values themselves are not copied.
							betriebsart.IsSaisonBetrieb = betriebsartBetrieb.saisonBetriebBisMonatSpecified &&
								betriebsartBetrieb.saisonBetriebVonMonatSpecified;
							betriebsart.IsRisikoBetriebsArt = betriebsartBetrieb.risikobetriebsart;
							betriebsart.RisikoBasisPunkte = betriebsartBetrieb.risikobasispunkte;
							betriebsart.RisikoPunkteBis = betriebsartBetrieb.risikopunkteBis;
							betriebsart.ExternalId = betriebsartBetrieb.id;
                            
							this.betriebsartRepository.Store(betriebsart);

							localBetrieb.BetriebsartList.Add(betriebsart);
						}
					}

					if (!isNew)
					{
						// Runs only for existing records. It receives the Betriebsarten kept in
						// this pass.
						this.betriebsartRepository.DeleteByBetrieb(localBetrieb, localBetrieb.BetriebsartList);
					}
				}
				else
				{
					// Without betriebsarten the stored Betriebsarten stay untouched and
					// BetriebsartList remains empty for this pass.
					logger.Debug("No {0} assinged to {1} with ExternalID {2}.", typeof(betriebsartBetriebXTType).FullName, typeof(betriebType).FullName, importBetrieb.id);
				}

				if (importBetrieb.sortiment != null && importBetrieb.sortiment.sortimentFM != null)
				{
					foreach (var importSortimentBetrieb in importBetrieb.sortiment.sortimentFM)
					{
						// Each assortment position is created new. Earlier positions of an
						// existing Betrieb were deleted by Betrieb id above.
						var sortimentsPosition = new FmSortimentsPosition
						{
							Betrieb = localBetrieb,
							Bezeichnung = importSortimentBetrieb.bezeichnung,
							ExternalId = importSortimentBetrieb.sortimentID,
							Bemerkung = importSortimentBetrieb.bemerkung
						};

						try
						{
							sortimentsPosition.Menge = XmlConvert.ToDouble(importSortimentBetrieb.menge).ToString();
						}
						catch (Exception)
						{
							sortimentsPosition.Menge = importSortimentBetrieb.menge;
						}

						sortimentsPosition.InitializeAndAdd();

						sortimentsPosition.FuttermittelArt = FindByExternalId(this.futtermittelArtenCatalogEntries, importSortimentBetrieb.sid);

						// Links a position to Betriebsarten by comparing betriebsartID with the
						// ExternalId of the entries in BetriebsartList. Only Betriebsarten stored
						// in this pass can match, so this must run after the Betriebsarten block.
						// Ids without a match are dropped.
						foreach (Betriebsart betriebsart in from sortBa in importSortimentBetrieb.betriebsarten
														select localBetrieb.BetriebsartList.FirstOrDefault(ba => ba.ExternalId == sortBa.betriebsartID)
							into betriebsart
							where betriebsart != null
							select betriebsart)
						{
							sortimentsPosition.Betriebsarten.Add(betriebsart);
						}

						// Additives are looked up in the same Futtermittelart catalog as the
						// position's own FuttermittelArt.
						foreach (var katalogXT in importSortimentBetrieb.zusatzstoffe)
						{
							sortimentsPosition.Zusatzstoffe.Add(FindByExternalId(this.futtermittelArtenCatalogEntries, katalogXT.sid));
						}

						foreach (var katalogXT in importSortimentBetrieb.tierarten)
						{
							sortimentsPosition.Tierarten.Add(FindByExternalId(this.tierartenCatalogEntries, katalogXT.sid));
						}

						foreach (var katalogXT in importSortimentBetrieb.herkunftslaender)
						{
							sortimentsPosition.Herkunftslaender.Add(FindByExternalId(this.laenderCatalogEntries, katalogXT.sid));
						}

						// The position is stored only after all its links and catalog lists are
						// filled.
						fmSortimentsPositionRepository.Store(sortimentsPosition);
					}
				}

				// Appointments follow the same pattern as Betriebsarten: existing records reuse
				// stored entries by external id, and stale ones are removed after the loop.
				if (importBetrieb.termine != null)
				{
					foreach (var import in importBetrieb.termine)
					{
						Termin termin = null;

						if (isNew)
						{
							termin = new Termin();
						}
						else
						{
							var sqlTermin = this.terminRepository.FindByExternalId(import.id, true);

							termin = sqlTermin ?? new Termin();
						}

						termin.Bemerkung = import.bemerkung;
						termin.Ueberwacher = import.ueberwacher;
						termin.Betrieb = localBetrieb;
						termin.ExternalId = import.id;

						if (import.terminart != null)
						{
							termin.TerminArt = import.terminart.bez;
							// TerminArt keeps the server's display text, while Terminart is the
							// enum derived from the sid by ConvertTerminArt.
							termin.Terminart = ConvertTerminArt(import.terminart.sid);
						}

						if (import.zuTaetigkeitDatumSpecified)
						{
							// The origin text is built only for a specified date other than
							// DateTime.MinValue. It contains the activity name, the word "vom" and
							// the date as dd.MM.yyyy.
							if (!import.zuTaetigkeitDatum.Equals(DateTime.MinValue))
							{
								termin.ErgabSichAus = $"{import.zuTaetigkeitBez} vom {import.zuTaetigkeitDatum:dd.MM.yyyy}";
							}
						}

						// Item holds one of several alternatives. Only a DateTime becomes the due
						// date, and other item types leave FaelligBis unset.
						if (import.Item != null && import.Item is DateTime)
						{
							termin.FaelligBis = (DateTime)import.Item;
						}

						this.terminRepository.Store(termin);

						localBetrieb.TerminList.Add(termin);
					}

					if (!isNew)
					{
						// Runs only for existing records. It receives the appointments stored in
						// this pass.
						this.terminRepository.DeleteByBetrieb(localBetrieb, localBetrieb.TerminList);
					}
				}

				if (importBetrieb.betriebspersonal != null)
				{
					// Stored staff are loaded once before the loop and matched in memory, not
					// through the external-id cache. string.Equals also pairs a null id with a
					// stored entry whose id is null.
					var desktopPersonalList = this.betriebsPersonalRepository.ListByBetrieb(localBetrieb, true);
					foreach (var personal in importBetrieb.betriebspersonal)
					{
						BetriebsPersonal model = null;

						if (isNew)
						{
							model = new BetriebsPersonal();
						}
						else
						{
							var sqlModel = desktopPersonalList.FirstOrDefault(bp => string.Equals(bp.ExternalId, personal.id));

							model = sqlModel ?? new BetriebsPersonal();
						}

						model.Titel = personal.titel;
						model.Anrede = personal.anrede;
						model.Vorname = personal.vorname;
						model.Nachname = personal.nachname;
						model.NamensVorsatz = personal.namevorsatz;
						model.NamensZusatz = personal.namezusatz;

						model.IsVerantwortlicher = personal.betriebsverantwortlicher;
						model.IsInhaber = personal.inhaber;
						model.IsBetreiberpersonal = personal.betreiberpersonal;

						// Responsible persons, owners and operator staff always need a surname. An
						// empty one falls back to the first name, and that to "unbekannt". For
						// example, nachname "" and vorname null give Nachname "unbekannt".
						if (model.IsVerantwortlicher || model.IsInhaber || model.IsBetreiberpersonal)
						{
							model.Nachname = string.IsNullOrEmpty(personal.nachname) ? personal.vorname : personal.nachname;
							model.Nachname = model.Nachname ?? "unbekannt";
						}

						model.ExternalId = personal.id;
						model.Telefon = personal.telefon;
						model.Telefax = personal.telefax;
						model.Mobil = personal.mobil;
						model.Email = personal.email;

						// Birth date is copied only when specified. Otherwise an existing entry
						// keeps its earlier date.
						if (personal.geburtsdatumSpecified)
						{
							model.Geburtsdatum = personal.geburtsdatum;
						}

						model.Geburtsort = personal.geburtsort;

						model.Strasse = personal.strasse;
						model.Hausnummer = personal.hausnummer;
						model.Plz = personal.plz;
						model.Ort = personal.ort;

						if (personal.funktionen != null)
						{
							foreach (var funktion in personal.funktionen)
							{
								// Functions whose sid is not in the catalog are left out without a
								// log entry. The same rule applies to the proofs of expertise
								// below.
								var catalogEntry = FindByExternalId(this.personalFunktionCatalogEntries, SafeStringToSidConvert(funktion.sid));

								if (catalogEntry != null)
								{
									model.PersonalFunktionen.Add(catalogEntry);
								}
							}
						}

						if (personal.sachkundenachweise != null)
						{
							foreach (var nachweis in personal.sachkundenachweise)
							{
								var catalogEntry = FindByExternalId(this.sachkundeNachweisCatalogEntries, SafeStringToSidConvert(nachweis.sid));

								if (catalogEntry != null)
								{
									model.SachkundeNachweise.Add(catalogEntry);
								}
							}
						}

						model.Betrieb = localBetrieb;

						// The staff entry is stored first and then added to BetriebsPersonalList,
						// which DeleteByBetrieb receives after the loop.
						this.betriebsPersonalRepository.Store(model);
						localBetrieb.BetriebsPersonalList.Add(model);
					}

					if (!isNew)
					{
						this.betriebsPersonalRepository.DeleteByBetrieb(localBetrieb, localBetrieb.BetriebsPersonalList);
					}
				}

				if (importBetrieb.fachbereiche != null)
				{
					#region Import Risikobeurteilung
					risikobeurteilungkomplexInfoXTType risikobeurteilung = null;
					List<risikobeurteilungsimpleInfoXTTyp> risikobeurteilungshistorie = null;
					
					// The LM section is read first. A current assessment in the FM section
					// replaces the LM one, and FM's history replaces LM's whenever FM has a
					// risikobeurteilungen element, even if that history is null.
					if (importBetrieb.fachbereiche.fachbereichLM != null && importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungen != null)
					{
						if (importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungen.risikobeurteilung != null)
						{
							risikobeurteilung = importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungen.risikobeurteilung;
						}

						risikobeurteilungshistorie = importBetrieb.fachbereiche.fachbereichLM.risikobeurteilungen.risikobeurteilungshistorie;
					}

					if (importBetrieb.fachbereiche.fachbereichFM != null && importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungen != null)
					{
						if (importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungen.risikobeurteilung != null)
						{
							risikobeurteilung = importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungen.risikobeurteilung;
						}

						risikobeurteilungshistorie = importBetrieb.fachbereiche.fachbereichFM.risikobeurteilungen.risikobeurteilungshistorie;
					}

					if (risikobeurteilung != null)
					{
						// The current assessment gets its Betriebsart from the repository by
						// external id. Catalog references that are missing stay null.
						var riskAssessment = new RiskAssessmentResult
						{
							State = MutableState.Added,
							Datum = risikobeurteilung.datum,
							Betrieb = localBetrieb,
							RisikoBetriebsart = risikobeurteilung.betriebsart != null ? this.betriebsartRepository.FindByExternalId(risikobeurteilung.betriebsart.id, false) : null,
							RisikoBetriebsartBezeichnung = risikobeurteilung.betriebsart != null && risikobeurteilung.betriebsart.betriebsartKatalog != null ? risikobeurteilung.betriebsart.betriebsartKatalog.bez : null,
							RisikoBeurteilungsartenCatalogEntry = risikobeurteilung.beurteilungsart != null ? FindByExternalId(this.risikoBeurteilungsartenCatalogEntries,
								 SafeStringToSidConvert(risikobeurteilung.beurteilungsart.sid)) : null
						};

						if (risikobeurteilung.ergebnis != null)
						{
							riskAssessment.PointResult = risikobeurteilung.ergebnis.punkte;
							riskAssessment.RisikoBetriebsartPunkte = risikobeurteilung.ergebnis.betriebsartpunkte;
							riskAssessment.RisikoKlassenCatalogEntry = risikobeurteilung.ergebnis.klassenArt != null ? FindByExternalId(this.risikoKlassenCatalogEntries,
								  SafeStringToSidConvert(risikobeurteilung.ergebnis.klassenArt.sid)) : null;
							// A missing class leaves the class name null here, whereas the history
							// entries below use an empty string.
							riskAssessment.RisikoKlassenCatalogEntryBezeichnung = risikobeurteilung.ergebnis.klassenArt != null ? risikobeurteilung.ergebnis.klassenArt.bez : null;
							riskAssessment.RisikoKlassenCatalogEntryDeadLine = ZeitraumToDeadLine(risikobeurteilung.ergebnis.kontrollfrist);
						}

						if (risikobeurteilung.ueberwacher != null)
						{
							riskAssessment.UeberwacherNachname = risikobeurteilung.ueberwacher.nachname;
							riskAssessment.UeberwacherVorname = risikobeurteilung.ueberwacher.vorname;
						}

						if (risikobeurteilung.risikodetails != null && risikobeurteilung.risikodetails.risikobeurteilungspunkt != null)
						{
							foreach (risikobeurteilungspunktInfoXTType point in risikobeurteilung.risikodetails.risikobeurteilungspunkt)
							{
								var riskAssessmentPosition = new RiskAssessmentPositon();
								if (point.merkmalWert != null)
								{
									// The selection sid is stored as text. The row id is "S"
									// followed by the sid, so sid 12 gives "S12".
									riskAssessmentPosition.SelectionId = System.Convert.ToString(point.merkmalWert.sid);
									riskAssessmentPosition.Selection = point.merkmalWert.bez;
								}

								riskAssessmentPosition.Points = point.punkte;
								// A missing main group gives an empty group name, while a missing
								// attribute leaves Name and RowDefinitionId null.
								riskAssessmentPosition.GroupName = point.merkmalHauptgruppe != null ? point.merkmalHauptgruppe.bez : "";
								riskAssessmentPosition.Name = point.merkmal != null ? point.merkmal.bez : null;
								riskAssessmentPosition.RowDefinitionId = point.merkmal != null ? $"S{point.merkmal.sid}" : null;
								riskAssessmentPosition.Remark = point.bemerkung;

								riskAssessment.RiskAssessmentPositions.Add(riskAssessmentPosition);
							}

							// The smiley result is read only when risk details with points exist.
							// This is the only place where the Betrieb's color rating is set.
							if (risikobeurteilung.ergebnisSmiley != null)
							{
								riskAssessment.PointResultOfMethod2 = risikobeurteilung.ergebnisSmiley.punkte;
								riskAssessment.ResultDescriptionOfMethod2 = risikobeurteilung.ergebnisSmiley.klassenArt != null ? risikobeurteilung.ergebnisSmiley.klassenArt.bez : "";
								if (risikobeurteilung.ergebnisSmiley.farbWertungSpecified)
								{

									// Only green, yellow and red map to a rating. Any other value
									// leaves the Betrieb's current rating as it is.
									switch (risikobeurteilung.ergebnisSmiley.farbWertung)
									{
										case SmileyFarbWertungInfoType.gruen:
											localBetrieb.RiskAssessmentColorRating =
												RiskAssessmentColorRating.crGreen;
											break;
										case SmileyFarbWertungInfoType.gelb:
											localBetrieb.RiskAssessmentColorRating =
												RiskAssessmentColorRating.crYellow;
											break;
										case SmileyFarbWertungInfoType.rot:
											localBetrieb.RiskAssessmentColorRating =
												RiskAssessmentColorRating.crRed;
											break;
									}
								}
							}
						}

						// The current assessment is stored only when at least one position was
						// read. Without positions it is dropped, smiley values included.
						if (riskAssessment.RiskAssessmentPositions.Count > 0)
						{
							this.riskAssessmentRepository.Store(riskAssessment);
						}
					}

					// Each history entry becomes its own assessment with State Added and no
					// positions. Catalog data is kept only as text and points, and every entry is
					// stored.
					if (risikobeurteilungshistorie != null)
					{
						foreach (risikobeurteilungsimpleInfoXTTyp historie in risikobeurteilungshistorie)
						{
							var riskAssessment = new RiskAssessmentResult
							{
								State = MutableState.Added,
								Datum = historie.datum,
								Betrieb = localBetrieb
							};

							if (historie.ueberwacher != null)
							{
								riskAssessment.UeberwacherVorname = historie.ueberwacher.vorname;
								riskAssessment.UeberwacherNachname = historie.ueberwacher.nachname;
							}

							if (historie.betriebsart != null && historie.betriebsart.betriebsartKatalog != null)
							{
								riskAssessment.RisikoBetriebsartBezeichnung = historie.betriebsart.betriebsartKatalog.bez;
							}

							if (historie.ergebnis != null)
							{
								riskAssessment.PointResult = historie.ergebnis.punkte;
								riskAssessment.RisikoKlassenCatalogEntryBezeichnung =
									historie.ergebnis.klassenArt != null ? historie.ergebnis.klassenArt.bez : "";
								riskAssessment.RisikoBetriebsartPunkte = historie.ergebnis.betriebsartpunkte;
								riskAssessment.RisikoKlassenCatalogEntryDeadLine = ZeitraumToDeadLine(historie.ergebnis.kontrollfrist);
							}

							if (historie.ergebnisSmiley != null)
							{
								riskAssessment.PointResultOfMethod2 = historie.ergebnisSmiley.punkte;
								riskAssessment.ResultDescriptionOfMethod2 = historie.ergebnisSmiley.klassenArt != null ? historie.ergebnisSmiley.klassenArt.bez : "";
							}

							this.riskAssessmentRepository.Store(riskAssessment);
						}
					}

					#endregion ImportRisikobeurteilung
				}

				#region ImportTaetigkeiten

				// Each activity below is created new with State Added. The deletes by Betrieb near
				// the start remove the earlier imported ones, so an update does not duplicate
				// them.
				if (importBetrieb.taetigkeiten != null)
				{
					if (importBetrieb.taetigkeiten.taetigkeitProbeLM != null)
					{
						foreach (probendatenTaetigkeitInfoType probenDatenTaetigkeit in importBetrieb.taetigkeiten.taetigkeitProbeLM)
						{
							var probenahme = new LmProbenahme();

							probenahme.ExternalId = probenDatenTaetigkeit.id;
							// FindByCode resolves the vorgangsid string through the Code-keyed
							// table filled in PrepareProcessor.
							probenahme.Vorgang = FindByCode(this.vorgangCatalogEntries, probenDatenTaetigkeit.vorgangsid);
							probenahme.State = MutableState.Added;
							probenahme.Betrieb = localBetrieb;
							probenahme.Nummer = probenDatenTaetigkeit.probenID;
							probenahme.Bezeichnung = probenDatenTaetigkeit.bezeichnung;
							probenahme.Bemerkung = probenDatenTaetigkeit.bemerkung;
							probenahme.Probenart = probenDatenTaetigkeit.taetigkeitsArt != null ? FindByExternalId(this.probenartenCatalogEntries,
								SafeStringToSidConvert(probenDatenTaetigkeit.taetigkeitsArt.sid)) : null;
							// The Item alternative is read as a product-type sid and converted
							// before the lookup. Only LM samples set Produktart.
							probenahme.Produktart = FindByExternalId(this.produktartenCatalogEntries, SafeStringToSidConvert(probenDatenTaetigkeit.Item));
							probenahme.StartTime = probenDatenTaetigkeit.datum;
							probenahme.LaborNummer = probenDatenTaetigkeit.laborNummer;
							// Violation texts are trimmed and joined with line breaks, and a null
							// text becomes an empty line. For example, " A " and null give "A\n".
							probenahme.Beanstandungen = probenDatenTaetigkeit.beanstandungen != null ?
								string.Join("\n", probenDatenTaetigkeit.beanstandungen.Select(v => v.verstosstext != null ? v.verstosstext.Trim() : "").ToArray()) :
								"";
							probenahme.StandAusgang = probenDatenTaetigkeit.standAusgang;

		    				// Betriebsart names are joined with ", ", and null or empty names
		    				// become empty parts. For example, "X" and null give "X, ".
		    				probenahme.BetriebsartBezeichnung = probenDatenTaetigkeit.betriebsarten != null ?
						        String.Join(", ", probenDatenTaetigkeit.betriebsarten.Select(ba => string.IsNullOrEmpty(ba.name) ? "" : ba.name).ToList())
		            			: "";

							if (probenDatenTaetigkeit.ueberwacher != null)
							{
								probenahme.UeberwacherVorname = probenDatenTaetigkeit.ueberwacher.vorname;
								probenahme.UeberwacherNachname = probenDatenTaetigkeit.ueberwacher.nachname;
							}

							this.lmProbenahmeRepository.Store(probenahme);
						}

						// Hygiene samples use their own Probenarten catalog and have no product
						// type. Otherwise they are mapped like LM samples.
						foreach (probendatenTaetigkeitInfoType importHygProbe in importBetrieb.taetigkeiten.taetigkeitProbeHYG)
						{
							var probenahme = new HygProbenahme();

							probenahme.ExternalId = importHygProbe.id;
							probenahme.Vorgang = FindByCode(this.vorgangCatalogEntries, importHygProbe.vorgangsid);
							probenahme.State = MutableState.Added;
							probenahme.Betrieb = localBetrieb;
							probenahme.Nummer = importHygProbe.probenID;
							probenahme.Bezeichnung = importHygProbe.bezeichnung;
							probenahme.LaborNummer = importHygProbe.laborNummer;
							probenahme.Bemerkung = importHygProbe.bemerkung;
							probenahme.Probenart = importHygProbe.taetigkeitsArt != null ? FindByExternalId(this.hygProbenartenCatalogEntries,
								SafeStringToSidConvert(importHygProbe.taetigkeitsArt.sid)) : null;
							probenahme.StartTime = importHygProbe.datum;
							probenahme.Beanstandungen = importHygProbe.beanstandungen != null ?
								string.Join("\n", importHygProbe.beanstandungen.Select(v => v.verstosstext != null ? v.verstosstext.Trim() : "").ToArray()) :
								"";
							probenahme.StandAusgang = importHygProbe.standAusgang;

		    				probenahme.BetriebsartBezeichnung = importHygProbe.betriebsarten != null ?
						        String.Join(", ", importHygProbe.betriebsarten.Select(ba => string.IsNullOrEmpty(ba.name) ? "" : ba.name).ToList())
		           		    	: "";

							if (importHygProbe.ueberwacher != null)
							{
								probenahme.UeberwacherVorname = importHygProbe.ueberwacher.vorname;
								probenahme.UeberwacherNachname = importHygProbe.ueberwacher.nachname;
							}

							this.hygProbenahmeRepository.Store(probenahme);
						}

						foreach (probendatenTaetigkeitInfoType importNrkpProbe in importBetrieb.taetigkeiten.taetigkeitProbeNRKP)
						{
							var probenahme = new NrkpProbenahme();

							probenahme.ExternalId = importNrkpProbe.id;
							probenahme.Vorgang = FindByCode(this.vorgangCatalogEntries, importNrkpProbe.vorgangsid);
							probenahme.State = MutableState.Added;
							probenahme.Betrieb = localBetrieb;
							probenahme.Nummer = importNrkpProbe.probenID;
							probenahme.Bezeichnung = importNrkpProbe.bezeichnung;
							probenahme.LaborNummer = importNrkpProbe.laborNummer;
							probenahme.Bemerkung = importNrkpProbe.bemerkung;
							probenahme.Probenart = importNrkpProbe.taetigkeitsArt != null ? FindByExternalId(this.nrkpProbenartenCatalogEntries,
								SafeStringToSidConvert(importNrkpProbe.taetigkeitsArt.sid)) : null;
							// NRKP samples also carry an animal type from their own catalog. The
							// tierart text is converted to a sid before the lookup.
							probenahme.Tierart = importNrkpProbe.tierart != null ? FindByExternalId(this.nrkpTierartenCatalogEntries,
								SafeStringToSidConvert(importNrkpProbe.tierart)) : null;
							probenahme.StartTime = importNrkpProbe.datum;
							probenahme.Beanstandungen = importNrkpProbe.beanstandungen != null ?
								string.Join("\n", importNrkpProbe.beanstandungen.Select(v => v.verstosstext != null ? v.verstosstext.Trim() : "").ToArray()) :
								"";
							probenahme.StandAusgang = importNrkpProbe.standAusgang;

		    				probenahme.BetriebsartBezeichnung = importNrkpProbe.betriebsarten != null ?
						        String.Join(", ", importNrkpProbe.betriebsarten.Select(ba => string.IsNullOrEmpty(ba.name) ? "" : ba.name).ToList())
		            			: "";

							if (importNrkpProbe.ueberwacher != null)
							{
								probenahme.UeberwacherVorname = importNrkpProbe.ueberwacher.vorname;
								probenahme.UeberwacherNachname = importNrkpProbe.ueberwacher.nachname;
							}

							this.nrkpProbenahmeRepository.Store(probenahme);
						}
					}

					// FM samples share the Probenarten catalog with LM samples. Feed and animal
					// type are kept as plain text.
					if (importBetrieb.taetigkeiten.taetigkeitProbeFM != null)
					{
						foreach (probendatenTaetigkeitInfoType probenDatenTaetigkeit in importBetrieb.taetigkeiten.taetigkeitProbeFM)
						{
							var probenahme = new FmProbenahme();

							probenahme.ExternalId = probenDatenTaetigkeit.id;
							probenahme.Vorgang = FindByCode(this.vorgangCatalogEntries, probenDatenTaetigkeit.vorgangsid);
							probenahme.State = MutableState.Added;
							probenahme.Betrieb = localBetrieb;
							probenahme.Nummer = probenDatenTaetigkeit.probenID;
							probenahme.Bezeichnung = probenDatenTaetigkeit.bezeichnung;
							probenahme.LaborNummer = probenDatenTaetigkeit.laborNummer;
							probenahme.Bemerkung = probenDatenTaetigkeit.bemerkung;
							probenahme.StartTime = probenDatenTaetigkeit.datum;
							probenahme.Probenart = probenDatenTaetigkeit.taetigkeitsArt != null ? FindByExternalId(this.probenartenCatalogEntries,
								SafeStringToSidConvert(probenDatenTaetigkeit.taetigkeitsArt.sid)) : null;
							probenahme.Beanstandungen = probenDatenTaetigkeit.beanstandungen != null ?
								string.Join("\n", probenDatenTaetigkeit.beanstandungen.Select(v => v.verstosstext != null ? v.verstosstext.Trim() : "").ToArray()) :
								"";
							probenahme.StandAusgang = probenDatenTaetigkeit.standAusgang;

							// The sample's assignment comes from the inverkehrbringer field of the
							// import.
							probenahme.Probenzuordnung = probenDatenTaetigkeit.inverkehrbringer;

							if (probenDatenTaetigkeit.ueberwacher != null)
							{
								probenahme.UeberwacherVorname = probenDatenTaetigkeit.ueberwacher.vorname;
								probenahme.UeberwacherNachname = probenDatenTaetigkeit.ueberwacher.nachname;
							}

							probenahme.FuttermittelBezeichnung = probenDatenTaetigkeit.futtermittelBez;
							probenahme.TierartBezeichnung = probenDatenTaetigkeit.tierart;

		                    probenahme.BetriebsartBezeichnung = probenDatenTaetigkeit.betriebsarten != null ?
		                        String.Join(", ", probenDatenTaetigkeit.betriebsarten.Select(ba => string.IsNullOrEmpty(ba.name) ? "" : ba.name).ToList())
		                        : "";

							// The sample is stored before its findings, which reference it through
							// Taetigkeit.
							this.fmProbenahmeRepository.Store(probenahme);

							if (probenDatenTaetigkeit.befunde != null)
							{
								foreach (var importBefund in probenDatenTaetigkeit.befunde)
								{
									// Each finding copies its values, units and assessments as
									// given, with no catalog lookups.
									var befund = new Befund
									{
										Parameter = importBefund.parameter,
										Einheit = importBefund.messwertEinheit,
										Messwert = importBefund.messwert,
										Bewertung = importBefund.bewertung,
										DeklarierterGehalt = importBefund.deklarierterGehalt,
										EinheitDeklarierterGehalt = importBefund.deklarierterGehaltEinheit,
										BewertungDeklarierterGehalt = importBefund.bewertungDeklariert,
										BefundErgebnis = importBefund.befund,
										Taetigkeit = probenahme
									};

									this.befundRepository.Store(befund);
								}
							}
						}
					}

					if (importBetrieb.taetigkeiten.taetigkeitKontrolleLM != null)
					{
						foreach (kontrolleTaetigkeitInfoType importLmKontrolle in importBetrieb.taetigkeiten.taetigkeitKontrolleLM)
						{
							// The same generic conversion serves LM, FM and TAM inspections. Only
							// the concrete inspection, area and point types differ.
							var kontrolle = ConvertKontrolle<LmKontrolle, LmKontrollBereich, LmKontrollPunkt>(importLmKontrolle, localBetrieb);
							this.lmKontrolleRepository.Store(kontrolle);
						}
					}

					if (importBetrieb.taetigkeiten.taetigkeitKontrolleFM != null)
					{
						foreach (kontrolleTaetigkeitInfoType importLmKontrolle in importBetrieb.taetigkeiten.taetigkeitKontrolleFM)
						{
							var kontrolle = ConvertKontrolle<FmKontrolle, FmKontrollBereich, FmKontrollPunkt>(importLmKontrolle, localBetrieb);
							this.fmKontrolleRepository.Store(kontrolle);
						}
					}

					if (importBetrieb.taetigkeiten.taetigkeitKontrolleTAM != null)
					{
						foreach (kontrolleTaetigkeitInfoType importTamKontrolle in importBetrieb.taetigkeiten.taetigkeitKontrolleTAM)
						{
							var kontrolle = ConvertKontrolle<TamKontrolle, TamKontrollBereich, TamKontrollPunkt>(importTamKontrolle, localBetrieb);
							this.tamKontrolleRepository.Store(kontrolle);	
						}
					}

					if (importBetrieb.taetigkeiten.taetigkeit != null)
					{
						foreach (taetigkeitbaseType importTaetigkeit in importBetrieb.taetigkeiten.taetigkeit)
						{
							// Other activities keep only the type's display text and the remark. A
							// missing type gives an empty Bezeichnung.
							var weitereTaetigkeit = new WeitereTaetigkeit
							{
								ExternalId = importTaetigkeit.id,
								State = MutableState.Added,
								Betrieb = localBetrieb,
								Beschreibung = importTaetigkeit.bemerkung,
								Bezeichnung = importTaetigkeit.taetigkeitsArt != null ? importTaetigkeit.taetigkeitsArt.bez : "",
								StartTime = importTaetigkeit.datum
							};

							if (importTaetigkeit.ueberwacher != null)
							{
								weitereTaetigkeit.UeberwacherNachname = importTaetigkeit.ueberwacher.nachname;
								weitereTaetigkeit.UeberwacherVorname = importTaetigkeit.ueberwacher.vorname;
							}

							this.weitereTaetigkeitRepository.Store(weitereTaetigkeit);
						}
					}
				}
				#endregion ImportTaetigkeiten

				#region ImportMassnahmen
				if (importBetrieb.massnahmen != null)
				{
					foreach (massnahmeInfoType massnahme in importBetrieb.massnahmen)
					{
						// Measures are always created new and keep their related activity only as
						// a name and date. No link to a stored activity is made.
						var localMassnahme = new Massnahme
						{
							State = MutableState.Added,
							StartTime = massnahme.datum,
							MassnahmenArtBezeichnung = massnahme.massnahmeArt != null ? massnahme.massnahmeArt.bez : "",
							Betrieb = localBetrieb,
							TaetigkeitBez = massnahme.zuTaetigkeitBez,
							TaetigkeitVom = massnahme.zuTaetigkeitDatum,
							Status = massnahme.standAusgang,
							PersonalInfo = massnahme.verantwortlichesPersonal
						};
						this.massnahmeRepository.Store(localMassnahme);
					}
				}
				#endregion ImportMassnahmen
			}

			// The color rating is assigned after the first Store of the Betrieb, inside the risk
			// block. This second Store persists it, and it runs only when a rating other than
			// crNone is set.
			if (localBetrieb.RiskAssessmentColorRating != RiskAssessmentColorRating.crNone)
			{
				this.betriebRepository.Store(localBetrieb);
			}

			return localBetrieb;
		}

		/// <summary>
		/// Replaces the whole favourite set. The old favourites are reset before the new id list is
		/// built, so a null list fails in Select after the reset has already run.
		/// </summary>
		public void ProcessBetriebsFavoriten(List<betriebsfavoritEintragType> betriebsFavoriten)
		{
			this.betriebRepository.ResetBetriebsFavoriten();
			this.betriebRepository.SetNewBetriebsFavoriten(betriebsFavoriten.Select(bf => bf.id).ToList());
		}

		/// <summary>
		/// Builds a past inspection of the business history from the server's summary: the head
		/// data, and the listed findings as checked points of one area (named after the kind of
		/// activity). A finding with a deadline gets it as the date of its rectification.
		/// </summary>
		private TKontrolle ConvertKontrolle<TKontrolle, TKontrollBereich, TKontrollPunkt>(kontrolleTaetigkeitInfoType importKontrolle, Betrieb localBetrieb)
			where TKontrolle : KontrolleBase, new()
			where TKontrollBereich : KontrollBereichBase, new()
			where TKontrollPunkt : KontrollPunktBase, new()
		{
			var kontrolle = new TKontrolle
			{
				ExternalId = importKontrolle.id,
				State = MutableState.Added,
				Betrieb = localBetrieb,
				Vorgang = FindByCode(this.vorgangCatalogEntries, importKontrolle.vorgangsid),
				StartTime = importKontrolle.datum,
				Aktenzeichen = importKontrolle.aktenzeichen,
				KontrollStatus = importKontrolle.standAusgang,
				SchwerpunktText = importKontrolle.schwerpunktText,
				Bemerkung = importKontrolle.bemerkung,
				KontrollBereiche = new List<KontrollBereichBase>()
			};

			if (importKontrolle.ueberwacher != null)
			{
				// Overseer names are copied only when an overseer element exists.
				kontrolle.UeberwacherVorname = importKontrolle.ueberwacher.vorname;
				kontrolle.UeberwacherNachname = importKontrolle.ueberwacher.nachname;
			}

			if (importKontrolle.kontrollpunkte != null && importKontrolle.kontrollpunkte.Count > 0)
			{
				// Points from the import are placed in a single area that is marked as inspected.
				// Without points the inspection gets no area at all.
				var kontrollBereich = new TKontrollBereich
				{
					Name = importKontrolle.taetigkeitsArt != null ? importKontrolle.taetigkeitsArt.bez : "",
					IsKontrolliert = true,
					KontrollPunkte = new List<KontrollPunktBase>()
				};
				foreach (verstossType verstoss in importKontrolle.kontrollpunkte)
				{
					// Every imported point counts as inspected. IsVerstoss falls back to true when
					// verstossJN is not specified.
					kontrollBereich.KontrollPunkte.Add(new TKontrollPunkt
					{
						KontrollPunktBezeichnung = verstoss.bezeichnung,
						IsKontrolliert = true,
						IsVerstoss = verstoss.verstossJNSpecified ? verstoss.verstossJN : true,
						KontrollPunktBehebung = verstoss.fristBisSpecified ? KontrollPunktBehebung.kpbDatum : KontrollPunktBehebung.kpbNone,
						BehebungsDatum = verstoss.fristBisSpecified ? verstoss.fristBis : (DateTime?)null
					});
				}
				// The area is added only after all its points are filled.
				kontrolle.KontrollBereiche.Add(kontrollBereich);
			}

			return kontrolle;
		}

		/// <summary>
		/// Maps a server appointment-type sid to the local enum. Sids outside the listed cases,
		/// such as 0, give Sonstige.
		/// </summary>
		public Termin.TerminArtType ConvertTerminArt(long terminSid)
		{
			switch (terminSid)
			{
				// These six sids map to Plankontrolle. They fall through to a single return.
				case 35001:
				case 36001:
				case 30001:
				case 26001:
				case 27001:
				case 28001:
					return Termin.TerminArtType.Plankontrolle;
				// These three sids map to MindestTermin.
				case 31001:
				case 32001:
				case 33001:
					return Termin.TerminArtType.MindestTermin;
				// The two negative sids give the follow-up inspection and the resubmission types.
				case -2:
					return Termin.TerminArtType.NachKontrolle;
				case -3:
					return Termin.TerminArtType.Wiedervorlage;
			}

			return Termin.TerminArtType.Sonstige;
		}

		#endregion
	}
}
