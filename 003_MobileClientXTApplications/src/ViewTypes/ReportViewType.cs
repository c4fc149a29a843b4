/*
 * Presents one report definition for selection and signing. The constructor copies fields from
 * ReportInfo, derives store-report visibility and enablement from its usage, maps it to a
 * checklist and builds one empty signature slot per signee. The IsStoreReport flags drive the
 * selection UI, and IsReportSelectedByUser records a choice made through the setter.
 * IsSignatureProvided is computed from the slots, so a change to a slot's Signatur reaches
 * bindings only through RaiseSignatureChanged.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Reports;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WPFLocalizeExtension.Extensions;


namespace MobileClientXT.Applications.ViewTypes
{
    public class ReportViewType : INotifyPropertyChanged
    {
        #region Constants *******************************************************
        /// <summary>
        /// Resource dictionary key used to resolve the localized SignLineInfo text for signature
        /// lines.
        /// </summary>
        protected const string DICTIONARY = "MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes";
        #endregion *************************************************************

				#region Fields **************************************************************
				/// <summary>
				/// Set only by the IsStoreReport setter, and only when the value actually changes.
				/// Constructor preselection writes the field directly and leaves this false.
				/// </summary>
				public bool IsReportSelectedByUser;
				private readonly string identifier;
				private readonly ReportInfo info;
				private List<Unterschrift> reportSignatures;
				private bool imagesSupported;
				private string title;
				private bool isStoreReport;
				private bool isStoreReportEnabled;
				private bool isStoreReportVisible;
				#endregion *************************************************************

        #region Constructors ****************************************************
        public ReportViewType(ReportInfo info, string checklistId = null, string checklistTitle = null, bool allowPreselection = false)
        {
            this.info = info;
            this.identifier = info.Identifier;
            this.SelectionIdentifier = info.Identifier;
            this.Title = info.Title;
            this.Usage = info.Usage;
						this.AttachedDocumentClass = info.DocumentClass;

            // Preselects storing for Standard reports without raising PropertyChanged or marking a
            // user selection.
            if (allowPreselection)
            {
                this.isStoreReport = info.Usage == ReportUsage.Standard;
            }

            // Visibility relies on enum order: only usages whose underlying value is below
            // Document show the option. Main reports get it disabled.
            this.IsStoreReportVisible = info.Usage < ReportUsage.Document;
            this.isStoreReportEnabled = info.Usage != ReportUsage.Main;

            // Exact support takes the checklist id from ReportInfo. Multiple support maps only
            // when both checklist id and title are given. For example, report R1 titled Audit with
            // checklist C7 titled Kitchen becomes Audit (Kitchen) with selection id R1_C7, while
            // Identifier stays R1.
            if (info.ChecklistSupport == ReportChecklistSupport.Exact)
            {
                this.MappedChecklistId = info.SupportedChecklistDefinitionId;
            }
            else if (info.ChecklistSupport == ReportChecklistSupport.Muliple || info.ChecklistSupport == ReportChecklistSupport.MuliplePerUser)
            {
	            if (!string.IsNullOrEmpty(checklistTitle) && !string.IsNullOrEmpty(checklistId))
	            {
		            this.MappedChecklistId = checklistId;
		            this.Title = info.Title + " (" +checklistTitle + ")";
		            this.SelectionIdentifier = info.Identifier + "_" + checklistId;
	            }
            }

            // Each signee gets a slot whose info text is the localized sign-line text, then the
            // signee in parentheses on a new line. A null Singnees list leaves the list empty.
            var unterschriftInfo = new LocTextExtension(DICTIONARY, "SignLineInfo").ResolveValue();
            reportSignatures = new List<Unterschrift>();
            if (info.Singnees != null)
            {
	            foreach (var signee in info.Singnees)
	            {
		            reportSignatures.Add(new Unterschrift
			            {
				            Identifier = signee,
				            SignatureInfoText = unterschriftInfo + "\n(" + signee + ")"

			            });
	            }
            }
        }
        #endregion ************************************************************

        #region Public Properties ***********************************************
				public ReportUsage Usage { get; private set; }
        public AttachedDocumentClass AttachedDocumentClass { get; private set; }
        public string Identifier
        {
            get { return identifier; }
        }
        public string SelectionIdentifier { get; private set; }

        public ReportInfo ReportInfo
        {
            get { return info; }
        }

        public string MappedChecklistId { get; private set; }

        /// <summary>
        /// The setter raises only ReportSignatures, not IsSignatureProvided.
        /// </summary>
        public List<Unterschrift> ReportSignatures
        {
            get { return reportSignatures; }
            set
            {
                if (reportSignatures != value)
                {
                    reportSignatures = value;
                    RaisePropertyChanged("ReportSignatures");
                }
            }
        }

        public double LastVerticalScrollPosition { get; set; }

				/// <summary>
				/// Clears the stored signature in every slot, then notifies IsSignatureProvided.
				/// </summary>
				public void ResetSignatures()
				{
					if (reportSignatures != null)
					{
						reportSignatures.ForEach(sig => sig.Signatur = null);
					}

					RaiseSignatureChanged();
				}

	      /// <summary>
	      /// IsSignatureProvided has no setter, so code that assigns a Signatur on a slot must call
	      /// this for bindings to re-read it.
	      /// </summary>
	      public void RaiseSignatureChanged()
	      {
		      RaisePropertyChanged("IsSignatureProvided");
	      }

				/// <summary>
				/// True when at least one slot holds a signature; false for a null or empty list.
				/// </summary>
				public bool IsSignatureProvided
				{
					get
					{
						if (ReportSignatures != null)
						{
							return ReportSignatures.Any(sig => sig.Signatur != null);
						}
						return false;
					}
				}

      public bool ImagesSupported
        {
            get { return imagesSupported; }
            set
            {
                if (imagesSupported != value)
                {
                    imagesSupported = value;
                    RaisePropertyChanged("ImagesSupported");
                }
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public bool IsStoreReport
        {
            get { return isStoreReport; }
            set
            {
                if (isStoreReport != value)
                {
                    isStoreReport = value;
                    RaisePropertyChanged("IsStoreReport");
                    IsReportSelectedByUser = true;
                }
            }
        }

        public bool IsStoreReportEnabled
        {
            get { return isStoreReportEnabled; }
            set
            {
                if (isStoreReportEnabled != value)
                {
                    isStoreReportEnabled = value;
                    RaisePropertyChanged("IsStoreReportEnabled");
                }
            }
        }

        public bool IsStoreReportVisible
        {
            get { return isStoreReportVisible; }
            set
            {
                if (isStoreReportVisible != value)
                {
                    isStoreReportVisible = value;
                    RaisePropertyChanged("IsStoreReportVisible");
                }
            }
        }
        #endregion *************************************************************

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Identifier of the checklist a report that supports all checklists is shown for; set on
        /// the per-checklist copies made by Clone.
        /// </summary>
        public string ActiveChecklistIdentifier { get; set; }

        /// <summary>
        /// A copy with its own signature slots and no listeners, so one report can be offered once
        /// per checklist.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the same ReportInfo and
            // scalar settings.
            var clone = (ReportViewType)MemberwiseClone();
            clone.PropertyChanged = null;
            // Signatur is not copied, so a clone starts with IsSignatureProvided false.
            clone.reportSignatures = reportSignatures.Select(u => new Unterschrift { Identifier = u.Identifier, SignatureInfoText = u.SignatureInfoText }).ToList();
            return clone;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
