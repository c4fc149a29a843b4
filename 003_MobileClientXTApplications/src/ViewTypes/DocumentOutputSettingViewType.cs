/*
 * Holds the output choices of one row as bindable flags. Each constructor fills either Document or
 * File and leaves the other null, together with the e-mail settings provider and a group id. Every
 * setter raises PropertyChanged only when the value actually changes, so assigning the same value
 * again causes no view update.
 */
using System.ComponentModel;
using System.Windows.Input;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewTypes
{
	/// <summary>
	/// One row of the document output screen: a document or a file with the actions chosen for it
	/// (external edit, print, save, e-mail). The Is...Enabled flags say which actions the row
	/// allows; they are true unless the controller turns them off.
	/// </summary>
	public class DocumentOutputSettingViewType : INotifyPropertyChanged
	{
		#region Fields **********************************************************
		/// <summary>
		/// Each action has a choice flag that starts false and a matching enabled flag.
		/// </summary>
		private bool externalEdit;
		private bool isExternalEditEnabled = true;
		private bool createPrintOut;
		private bool isCreatePrintOutEnabled = true;
		private bool createFile;
		private bool isCreateFileEnabled = true;
		private bool createEmailAttachment;
		private bool isCreateEmailAttachmentEnabled = true;
		/// <summary>
		/// Unlike the four actions above, IsCreatePdf has no enabled flag of its own.
		/// </summary>
		private bool isCreatePdf;
		#endregion ************************************************************

		/// <summary>
		/// Row for a document; File stays null.
		/// </summary>
		public DocumentOutputSettingViewType(AttachedDocument document, IAttachedDocumentEmailSettingsProvider emailSettingsProvider, string groupId)
		{
			Document = document;
			EmailSettingsProvider = emailSettingsProvider;
			GroupId = groupId;
		}

		/// <summary>
		/// Row for an attached file; Document stays null, so Name falls back to the file name.
		/// </summary>
		public DocumentOutputSettingViewType(AttachedFile file, IAttachedDocumentEmailSettingsProvider emailSettingsProvider, string groupId)
		{
			File = file;
			EmailSettingsProvider = emailSettingsProvider;
			GroupId = groupId;
		}

		#region Properties ******************************************************
		public AttachedDocument Document { get; private set; }

		public AttachedFile File { get; private set; }

		public IAttachedDocumentEmailSettingsProvider EmailSettingsProvider { get; private set; }

		/// <summary>
		/// Stored as given; nothing in this class reads it.
		/// </summary>
		public string GroupId { get; private set; }

		/// <summary>
		/// Name shown for the row: the document's name, else the file name.
		/// </summary>
		public string Name
		{
			get { return Document != null ? Document.Name : File.FileName; }
		}

		/// <summary>
		/// A plain auto-property raises no notification, so a command assigned after the view has
		/// bound is not picked up.
		/// </summary>
		public ICommand ShowCommand { get; set; }

		public bool ExternalEdit
		{
			get { return externalEdit; }
			set
			{
				// The comparison keeps bindings from being notified when the value stays the same.
				if (externalEdit != value)
				{
					externalEdit = value;
					RaisePropertyChanged("ExternalEdit");
				}
			}
		}

		public bool IsExternalEditEnabled
		{
			get { return isExternalEditEnabled; }
			set
			{
				if (isExternalEditEnabled != value)
				{
					isExternalEditEnabled = value;
					RaisePropertyChanged("IsExternalEditEnabled");
				}
			}
		}

		public bool CreatePrintOut
		{
			get { return createPrintOut; }
			set
			{
				if (createPrintOut != value)
				{
					createPrintOut = value;
					RaisePropertyChanged("CreatePrintOut");
				}
			}
		}

		public bool IsCreatePrintOutEnabled
		{
			get { return isCreatePrintOutEnabled; }
			set
			{
				if (isCreatePrintOutEnabled != value)
				{
					isCreatePrintOutEnabled = value;
					RaisePropertyChanged("IsCreatePrintOutEnabled");
				}
			}
		}

		public bool CreateFile
		{
			get { return createFile; }
			set
			{
				if (createFile != value)
				{
					createFile = value;
					RaisePropertyChanged("CreateFile");
				}
			}
		}

		public bool IsCreateFileEnabled
		{
			get { return isCreateFileEnabled; }
			set
			{
				if (isCreateFileEnabled != value)
				{
					isCreateFileEnabled = value;
					RaisePropertyChanged("IsCreateFileEnabled");
				}
			}
		}

		public bool CreateEmailAttachment
		{
			get { return createEmailAttachment; }
			set
			{
				if (createEmailAttachment != value)
				{
					createEmailAttachment = value;
					RaisePropertyChanged("CreateEmailAttachment");
				}
			}
		}

		public bool IsCreateEmailAttachmentEnabled
		{
			get { return isCreateEmailAttachmentEnabled; }
			set
			{
				if (isCreateEmailAttachmentEnabled != value)
				{
					isCreateEmailAttachmentEnabled = value;
					RaisePropertyChanged("IsCreateEmailAttachmentEnabled");
				}
			}
		}

		public bool IsCreatePdf
		{
			get { return isCreatePdf; }
			set
			{
				if (isCreatePdf != value)
				{
					isCreatePdf = value;
					RaisePropertyChanged("IsCreatePdf");
				}
			}
		}
		#endregion ************************************************************

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The handler is copied to a local first, so the null check and the call both use the same
		/// subscriber list.
		/// </summary>
		private void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
