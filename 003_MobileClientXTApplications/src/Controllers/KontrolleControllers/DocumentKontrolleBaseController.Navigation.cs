/*
 * Supplies the Kontrolle-specific parts of the generic documentation controller. It builds the
 * summary rows on the finish page, binds swipe gestures to the neighbouring process steps and
 * presets a new Kontrolle. It also decides whether files and pictures may be attached, and gathers
 * validation errors from child view models into one info message. The dictionary viewModelErrors
 * is shared state: InternalValidityHandler replaces a view model's entry, sets
 * IsEditViewModelValid and then calls RenewInfoMessage, which rebuilds the message text and
 * refreshes the commands. Handlers for the file and picture selection processes refresh the counts
 * and return to the edit view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Foundation;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Services;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Persistence.Repositories;
using System.Data.Entity.Core.Objects;
using System.Data.Entity;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
	public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase> where TKontrolleBase : KontrolleBase, new()
	{

		/// <summary>
		/// Fills the finish page. Rows end up in the order Kontrollart, time, Betrieb, optional
		/// sync flag, because of the Insert positions used below.
		/// </summary>
		protected override void SetupFinishedPage(TKontrolleBase result,
													ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel,
													DocumentOutputSettingsController documentOutputSettingsController)
		{
			processStepFinishDocumentationViewModel.Heading = i18N.Loc("KontrolleHeading");
			processStepFinishDocumentationViewModel.SubHeading = i18N.Loc("KontrolleSubHeading");
			processStepFinishDocumentationViewModel.InfoHeading = i18N.Loc("KontrolleInfoHeading");
			processStepFinishDocumentationViewModel.InfoText = null;

			// The Betrieb value is the name alone, or the name plus a newline and the trimmed
			// Zusatzbezeichnung; for example "Hof" and " Nord " give "Hof\nNord".
			var list =
				new List<Tuple<string, string>>
				{
					new Tuple<string, string>(i18N.Loc("Betrieb"), string.Format("{0}{1}{2}",
						result.Betrieb.Bezeichnung, result.Betrieb.Zusatzbezeichnung == null ? "" : "\n",
						result.Betrieb.Zusatzbezeichnung == null ? "" : result.Betrieb.Zusatzbezeichnung.Trim()))
				};

			// Inserted at index 0 so the Kontrollart row comes before the Betrieb row created
			// above.
			list.Insert(0, new Tuple<string, string>(i18N.Loc("Kontrollart"), result.KontrollArt != null ? result.KontrollArt.Name : i18N.Loc("KontrollartNull"))); //Ausgabe von "null" im PDF abfangen

			// Every branch inserts at index 1, between Kontrollart and Betrieb. For a start of
			// 09:00 and an end of 11:30 on the same day, the row is "Kontrollzeit" with short
			// times when that day is today, otherwise "Kontrollzeitraum" with the full start date
			// and the end time. Equal hour and minute show only the start, and different days show
			// two full dates.
			if (result.EndTime != null)
			{
				//endet am seben Tag?
				if (result.StartTime.Date.Equals(result.EndTime.Value.Date))
				{
					// Start- und Enduhrzeit unterschiedlich?
					if (result.StartTime.Hour != result.EndTime.Value.Hour || result.StartTime.Minute != result.EndTime.Value.Minute)
					{
						//endet an diesem Tag????
						list.Insert(1, !(DateTime.Today.Date.Equals(result.EndTime.Value.Date)) ?
												new Tuple<string, string>(i18N.Loc("Kontrollzeitraum"), string.Format("{0:f} - {1:t}", result.StartTime, result.EndTime.Value)) :
												new Tuple<string, string>(i18N.Loc("Kontrollzeit"), string.Format("{0:t} - {1:t}", result.StartTime, result.EndTime.Value)));
					}
					else
					{
						//beginnt heute?
						list.Insert(1, !(DateTime.Today.Date.Equals(result.EndTime.Value.Date))
										? new Tuple<string, string>(i18N.Loc("Kontrollzeitraum"), result.StartTime.ToString("f"))
										: new Tuple<string, string>(i18N.Loc("Kontrollzeit"), result.StartTime.ToString("t"))
						);
					}
				}
				else
				{
					list.Insert(1, new Tuple<string, string>(i18N.Loc("Kontrollzeitraum"), string.Format("{0:f} - {1:f}", result.StartTime, result.EndTime.Value)));
				}
			}
			else
			{
				// Without an end time only the full start date and time are shown.
				list.Insert(1, new Tuple<string, string>(i18N.Loc("Kontrollzeitraum"), result.StartTime.ToString("f")));
			}
			// The sync row appears only with multi-day visits enabled. It shows "Nein" while the
			// state is MultibesuchGespeichert, which SetupDefaults assigns to new Kontrollen in
			// that mode, and "Ja" otherwise.
			if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
			{
				list.Add((result.State == MutableState.MultibesuchGespeichert)
							? new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Nein"))
							: new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Ja")));
			}

			processStepFinishDocumentationViewModel.InfoTextList = list;
		}

		/// <summary>
		/// The position is a boxed KontrolleProcessStepElement. A null position returns at once and
		/// leaves all swipe bindings unchanged.
		/// </summary>
		private void SetSwipes4Kontrolle(object position)
		{
			if (position == null)
			{
				return;
			}

			// The step order comes from the license settings, or from this default order of nine
			// steps when none is configured.
			var kontrolleProcessStepPositions = configurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleProcessStepElements ?? new KontrolleProcessStepElement[]
				                                                                                                                  {
					                                                                                                                  KontrolleProcessStepElement.Termine,
					                                                                                                                  KontrolleProcessStepElement.AllgemeneKontrolldaten,
					                                                                                                                  KontrolleProcessStepElement.Kontrollpunkte,
																																	  KontrolleProcessStepElement.Checklist,
					                                                                                                                  KontrolleProcessStepElement.Masnahmen,
					                                                                                                                  KontrolleProcessStepElement.AllgemeneKontrolldaten2,
					                                                                                                                  KontrolleProcessStepElement.Vorschau,
					                                                                                                                  KontrolleProcessStepElement.Anlagen,
					                                                                                                                  KontrolleProcessStepElement.Fotos
				                                                                                                                  };

			// These targets stay in use when the position does not occur in the step list.
			var btn_prev = KontrolleProcessStepElement.Anlagen;
			var btn_next = KontrolleProcessStepElement.AllgemeneKontrolldaten;
			for (var i = 0; i < kontrolleProcessStepPositions.Length; i++)
			{
				if (kontrolleProcessStepPositions[i] != (KontrolleProcessStepElement)position)
					continue;

				// Neighbours wrap around. With the default list, Termine (index 0) gets Fotos as
				// previous and AllgemeneKontrolldaten as next, while Fotos (index 8) gets Anlagen
				// as previous and Termine as next.
				btn_prev = i > 0 ? kontrolleProcessStepPositions[i - 1] : kontrolleProcessStepPositions[kontrolleProcessStepPositions.Length - 1];
				btn_next = i < (kontrolleProcessStepPositions.Length - 1) ? kontrolleProcessStepPositions[i + 1] : kontrolleProcessStepPositions[0];
				break;
			}

			// For the data-entry steps the pinch swipe is cleared with a null command. For
			// Vorschau, Anlagen and Fotos it is left as it was.
			switch ((KontrolleProcessStepElement)position)
			{
				case KontrolleProcessStepElement.Termine:
				case KontrolleProcessStepElement.AllgemeneKontrolldaten:
				case KontrolleProcessStepElement.Kontrollpunkte:
				case KontrolleProcessStepElement.Checklist:
				case KontrolleProcessStepElement.Masnahmen:
				case KontrolleProcessStepElement.AllgemeneKontrolldaten2:
					SetSwipe(SwipeFunction.sfPinch, null);
					break;
			}


			// Swiping next stores and back goes back. Swiping down opens the previous step and
			// swiping up the next step.
			SetSwipe(SwipeFunction.sfNext, DocumentKontrolleBaseViewModel.StoreCommand);
			SetSwipe(SwipeFunction.sfBack, DocumentKontrolleBaseViewModel.BackCommand);
			SetSwipe(SwipeFunction.sfDown, GetBtnCommand(btn_prev));
			SetSwipe(SwipeFunction.sfUp, GetBtnCommand(btn_next));

		}

		/// <summary>
		/// Maps a step to the command that opens it. A value matching no case returns null, so the
		/// swipe gets no command.
		/// </summary>
		private ICommand GetBtnCommand(KontrolleProcessStepElement position)
		{
			switch (position)
			{
				case KontrolleProcessStepElement.Termine:
					return documentTermineCommand;
				case KontrolleProcessStepElement.AllgemeneKontrolldaten:
					return documentAllgemeineKontrolldatenCommand;
				case KontrolleProcessStepElement.Kontrollpunkte:
					return documentKontrollPunkteCommand;
				case KontrolleProcessStepElement.Checklist:
					return documentChecklistsCommand;
				case KontrolleProcessStepElement.Masnahmen:
					return documentMassnahmenCommand;
				case KontrolleProcessStepElement.AllgemeneKontrolldaten2:
					return documentAllgemeineKontrolldaten2Command;
				case KontrolleProcessStepElement.Vorschau:
					return printPreviewKontrolleCommand;
				case KontrolleProcessStepElement.Anlagen:
					return showAttachmentsCommand;
				case KontrolleProcessStepElement.Fotos:
					return selectPicturesCommand;
			}
			return null;
		}

		/// <summary>
		/// Presets a newly created Kontrolle from the Betrieb and the settings. The start time is
		/// the current time when the user setting asks for it, otherwise midnight today.
		/// </summary>
		void SetupDefaults(KontrolleBase bBase, Betrieb betrieb)
		{
			bBase.Betrieb = betrieb;
			bBase.StartTime = configurationService.GetUserSettings().IsPresetUhrzeitKontrolle ? DateTime.Now : DateTime.Today;
			bBase.Account = ConfigurationService.GetFbUserSettings().Account;

			// The default Kontrollart is looked up by this fixed catalog code.
			bBase.KontrollArt = catalogEntryRepository.FindByCode<KontrollartenCatalogEntry>("010101");
			// E-mail dispatch starts switched on only when IsEmailDsgvo is off.
			bBase.IsEmailVersand = !ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsEmailDsgvo;

			// Without a personnel list Verantwortlicher stays unset. Otherwise the first person
			// flagged as responsible is taken, or null if none is flagged.
			if (betrieb.BetriebsPersonalList != null)
			{
				bBase.Verantwortlicher = betrieb.BetriebsPersonalList.FirstOrDefault(bp => bp.IsVerantwortlicher);
			}

			// A new list is built so later changes to the Kontrolle's Betriebsarten do not alter
			// the Betrieb's own list.
			bBase.Betriebsarten = new List<Betriebsart>(betrieb.BetriebsartList);

			bBase.KontrollStatus = i18N.Loc("Neu");

			// Marks the Kontrolle as a saved multi-day visit, which the finish page then reports
			// as not synced.
			if (configurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
			{
				bBase.State = MutableState.MultibesuchGespeichert;
			}
		}

		protected void PrefillWithLastRiskassessmentresult(KontrolleBase kontrolle, Betrieb betrieb)
		{
			// Applies only with this hidden license detail. The last risk assessment of the
			// Betrieb is searched among results in state Gespeichert or Erstellt.
			if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Hidden_PraefillWithLastRiskassessmentresultForKontrolle))
			{
				//Load last RiskassessmentResult for "Betrieb"
				var riskAssessmentRepository = this.Container.GetExportedValue<IRiskAssessmentRepository>();
				var lastRiskAssessmentResult = riskAssessmentRepository.FindLastByBetrieb(betrieb, new[] { MutableState.Gespeichert, MutableState.Erstellt });
				kontrolle.FormerRiskAssessmentResult = lastRiskAssessmentResult;
			}
		}

		/// <summary>
		/// Files may be added only when the license enables files and the current Kontrolle is not
		/// marked IsNichtKontrolliert.
		/// </summary>
		bool CanAddFiles()
		{
			if (ConfigurationService.GetLicenseInfo().FilesEnabled)
			{
				return !Current.IsNichtKontrolliert;
			}

			return false;
		}

		private void AddFiles2Kontrolle()
		{
			// The container needs the current Betrieb before the file selection process starts.
			ProcessContainerViewModel.CurrentBetrieb = Current.Betrieb;

			var processData = selectFilesControllerFactory.GetSelectFilesController(this.container);
			// The two handlers are registered before StartSelectFiles, so both leaving and
			// finishing the selection refresh the files count and return to the edit view.
			processData.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelectFiles);
			processData.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelectFiles);

			// If the Kontrolle has no Id yet, TMP_FILE_ID is passed instead.
			processData.StartSelectFiles(Current.Id ?? TMP_FILE_ID, false);

		}

		/// <summary>
		/// Uses the same rule as CanAddFiles, but depends on the license setting for images.
		/// </summary>
		protected bool CanAddPictures(object noobj)
		{
			if (ConfigurationService.GetLicenseInfo().ImagesEnabled)
			{
				return !Current.IsNichtKontrolliert;
			}

			return false;
		}

		protected void HandleViewModelValidChanged(object sender, bool isValid, string errors)
		{
			InternalValidityHandler(sender, isValid, errors, null);
		}

		protected void InternalValidityHandler(object sender, bool isValid, string errors, string validationSource)
		{
			// The key is the sender's type name with every occurrence of "Tam", "Lm", "Fm" and
			// "Dm" removed; for example "KontrolleDmViewModel" becomes "KontrolleViewModel". The
			// key also serves as a localization key in RenewInfoMessage.
			var vmName = sender.GetType().Name.Replace("Tam", "").Replace("Lm", "").Replace("Fm", "").Replace("Dm", "");

			// Removing first keeps at most one entry per view model, so a view model that turns
			// valid drops its earlier errors.
			if (viewModelErrors.ContainsKey(vmName))
			{
				viewModelErrors.Remove(vmName);
			}

			// Errors from KontrollPunktBaseViewType are never stored here. RenewInfoMessage reads
			// the Kontrollpunkt errors straight from the points.
			if (!isValid && !String.Equals(vmName, "KontrollPunktBaseViewType"))
			{
				viewModelErrors.Add(vmName, new Tuple<string, string>(errors, validationSource));
			}
			// The edit view counts as valid only while no view model has an error entry.
			IsEditViewModelValid = viewModelErrors.Count == 0;
			RenewInfoMessage();
		}

		protected void RenewInfoMessage()
		{
			// Seeded with null. Each entry adds a newline, its label (validationSource if
			// non-empty, else the localized key), ": ", a newline and its errors. The leading
			// newline is trimmed at the end.
			var sb =
				viewModelErrors.Aggregate<KeyValuePair<string, Tuple<string, string>>, string>(null,
																							   (current, vmErrors) =>
																							   current + Environment.NewLine +
																							   (String.IsNullOrEmpty(vmErrors.Value.Item2) ? i18N.Loc(vmErrors.Key) : vmErrors.Value.Item2) + ": " + Environment.NewLine +
																							   vmErrors.Value.Item1);

			// Kennzeichnung and Kontrollpunkt errors are collected only once the point view model
			// has its Kontrollbereiche loaded.
			if (DocumentKontrolleBasePunktViewModel != null && DocumentKontrolleBasePunktViewModel.KontrollBereiche != null)
			{
				if (documentKennzeichnungsKontrolleViewModel != null && documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList != null)
				{
					var infoMassage = documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.Where(kkp => !string.IsNullOrEmpty(kkp.KpViewType.DataErrorSupport.Error)).
													Aggregate("", (current, kkp) => current + Environment.NewLine + kkp.KpViewType.DataErrorSupport.Error);
					if (!string.IsNullOrEmpty(infoMassage))
					{
						sb = sb + Environment.NewLine + i18N.Loc("Kennzeichnungskontrollpunkte") + Environment.NewLine + infoMassage;
					}
				}
				// Flattens the points of all Kontrollbereiche and joins each non-empty error on
				// its own line.
				var infoMessages = DocumentKontrolleBasePunktViewModel.KontrollBereiche
																			.SelectMany(kb => kb.KontrollPunkte)
																				.Where(kp => !string.IsNullOrEmpty(kp.DataErrorSupport.Error))
																						.Aggregate("", (current, kp) => current + Environment.NewLine + kp.DataErrorSupport.Error);
				if (!string.IsNullOrEmpty(infoMessages))
				{
					sb = sb + Environment.NewLine + i18N.Loc("Kontrollpunkte") + Environment.NewLine + infoMessages;
				}
			}

			// Each measure rule counts only when the settings mark it as mandatory and its check
			// is met. Every hit adds its localized message, and the heading "Massnahmen" is added
			// once before all of them.
			var measuresMandatory = false;
			var infoMeasureMessages = "";
			if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleMassnahmeWennVerstoss") && GetIsVerstoesseKeineMassnahme())
			{
				measuresMandatory = true;
				infoMeasureMessages += Environment.NewLine + i18N.Loc("KontrolleMassnahmeWennVerstoss");
			}

			if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleSingleMassnahmeZuVerstoessen") && GetIsVerstoesseOhneMassnahme())
			{
				measuresMandatory = true;
				infoMeasureMessages += Environment.NewLine + i18N.Loc("KontrolleSingleMassnahmeZuVerstoessen");
			}

			if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleMassnahmeZuSingleVerstoss") && GetIsAnyVerstossOhneMassnahme())
			{
				measuresMandatory = true;
				infoMeasureMessages += Environment.NewLine + i18N.Loc("KontrolleMassnahmeZuSingleVerstoss");
			}

			if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleMassnahmeNurMitVerstoss") && GetIsMassnahmeOhneAnyVerstoss())
			{
				measuresMandatory = true;
				infoMeasureMessages += Environment.NewLine + i18N.Loc("KontrolleMassnahmeNurMitVerstoss");
			}

			if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleMassnahmeNurMitDirektVerstoss") && GetIsAnyMassnahmeOhneVerstoss())
			{
				measuresMandatory = true;
				infoMeasureMessages += Environment.NewLine + i18N.Loc("KontrolleMassnahmeNurMitDirektVerstoss");
			}

			if (measuresMandatory)
			{
				sb = sb + Environment.NewLine + i18N.Loc("Massnahmen") + infoMeasureMessages;
			}

			// TrimStart removes the leading CR/LF characters left by the joins, and an empty
			// result becomes null. UpdateCommands then refreshes the commands so they reflect the
			// new state.
			DocumentKontrolleBaseViewModel.InfoMessage = !string.IsNullOrEmpty(sb) ? sb.TrimStart(Environment.NewLine.ToCharArray()) : null;
			UpdateCommands();
		}

		public void OnConfigurationChanged(object sender, EventArgs e)
		{
			// Reapplies the configuration to base data, Kontrollpunkte, attachments and print
			// preview, in this order.
			ConfigurationChangedBasisDaten();
			ConfigurationChangedKontrollpunkte();
			ConfigurationChangedAttachments();
			ConfigurationChangedPrintPreview();
		}

		void HandleLeaveSelectFiles(object sender, ProcessEventArgs e)
		{
			SetFilesCount();
			BackToEditView();
			// Success is set after the refresh so the selection process can be left.
			e.Success = true;
		}

		void HandleProcessFinishedSelectFiles(object sender, ProcessEventArgs e)
		{
			SetFilesCount();
			BackToEditView();
		}

		void HandleLeaveSelectPictures(object sender, ProcessEventArgs e)
		{
			SetPicturesCount();
			SetPictureAttachedInfo();
			BackToEditView();

			e.Success = true;
		}

		void HandleProcessFinishedSelectPictures(object sender, ProcessEventArgs e)
		{
			SetPicturesCount();
			SetPictureAttachedInfo();
			BackToEditView();

			// After picture selection the print preview is recomputed only in one case. At least
			// one report's info must carry the "ImageSupport" tag, and the print preview part must
			// be the one selected.
			if (allAvailableReports == null)
				return;

			if (!allAvailableReports.Any(x => x.ReportInfo != null && x.ReportInfo.GetTag("ImageSupport") != null) ||
				DocumentKontrolleBaseViewModel == null ||
				DocumentKontrolleBaseViewModel.SelectedPart != "btnPrintPreview")
				return;

			// Simulates a SelectedReport change so the preview is built again.
			PrintPreviewKontrolleViewModelPropertyChanged(this, new PropertyChangedEventArgs("SelectedReport"));
		}

		/// <summary>
		/// Picks the item to select after currentItem is taken away from the list.
		/// </summary>
		protected T FindNextSelectedItem<T>(IList<T> l, T currentItem, T currentlySelectedItem)
		{
			var idx = l.IndexOf(currentItem);

			// If another item is selected, that selection is kept.
			if (!currentItem.Equals(currentlySelectedItem)) return currentlySelectedItem;

			// Otherwise the next item is taken, or the previous one at the end. For [a, b, c],
			// removing a gives b and removing c gives b. For a one-item list the index becomes -1
			// and the default value is returned. If currentItem is not in the list, the index -1
			// becomes 0 and the first item is returned.
			if (idx >= l.Count() - 1)
			{
				idx--;
			}
			else
			{
				idx++;
			}
			return l.ElementAtOrDefault(idx);
		}

		#region IDocumentationControllerBaseFuctions<KontrolleBase> Implementation

		public void StartNew(DocumentationNewOptions options)
		{
			StartDocumentationNew(options);
		}

		public void StartEdit(KontrolleBase editabledObject, DocumentationEditOptions editOptions = null)
		{
			// The "as" cast turns an object that is not a TKontrolleBase into null before it is
			// passed on.
			StartDocumentationEdit(editabledObject as TKontrolleBase, editOptions);
		}

		public void SetCurrentObject(object currentObj)
		{
			// An object of another type sets Current to null.
			Current = currentObj as TKontrolleBase;
		}

		public KontrolleBase GetCurrent()
		{
			return Current as KontrolleBase;
		}

		public Action<KontrolleBase> AfterStoredAction { get; set; }

		/// <summary>
		/// Returns StoreTkWithCurrentBetrieb so the caller can store a Taetigkeit against the
		/// current Betrieb.
		/// </summary>
		public Action<TaetigkeitBase> GetStoreDelegate()
		{
			return StoreTkWithCurrentBetrieb;
		}
		#endregion

		/// <summary>
		/// Ist es möglich irgendwelche Subprozesse um Kontrolle zu starten
		/// </summary>
		protected bool AllowStartSubProcess()
		{
			// The Kontrollpunkte assistant is closed first. Sub-processes are then refused
			// whenever SignaturesProvided(true) returns true.
			CloseKontrollPunkteAssistent();

			if (SignaturesProvided(true))
			{
				return false;
			}

			return true;
		}
	}
}
