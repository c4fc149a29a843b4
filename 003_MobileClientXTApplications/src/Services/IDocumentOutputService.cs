using MobileClientXT.Domain;
using System.Collections.Generic;

namespace MobileClientXT.Applications.Services
  {
    /// <summary>
    /// Saves, mails or opens documents and files. Each list may be null, so either kind can be
    /// passed alone.
    /// </summary>
    public interface IDocumentOutputService
      {
        /// <summary>
        /// Saves the given documents and files
        /// </summary>
        /// <param name="documentsToSave">attached documents to save (can be null)</param>
        /// <param name="filesToSave">attached files to save (can be null)</param>
        void Save(IList<AttachedDocument> documentsToSave, IList<AttachedFile> filesToSave);
        /// <summary>
        /// Sends given documents an files as Mailattachment
        /// </summary>
        /// <param name="emailSettings"></param>
        /// <param name="documentsToSend">attached documents to send (can be null)</param>
        /// <param name="filesToSend">attached files to send (can be null)</param>
        void Send(EmailSettings emailSettings, IList<AttachedDocument> documentsToSend, IList<AttachedFile> filesToSend);

        /// <summary>
        /// Saves documents temporarely and calls default tool to make manuall changes to file different file-types.
        /// </summary>
        /// <param name="documentsToEdit">attached documents to edit (can be null)</param>
        /// <param name="filesToEdit">attached files to edit (can be null)</param>
        void EditExternally(IList<AttachedDocument> documentsToEdit, IList<AttachedFile> filesToEdit);
      }
  }
