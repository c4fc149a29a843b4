using MobileClientXT.Domain.Settings;
using System;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Provides Attachment contend on demand (high efficiency memory <--> file storage)
    /// </summary>
    public interface IAttachedDocumentInstanceContentProvider
    {
        /// <summary>
        /// Recieves the content for the given AttachedDocumentInstance (if any)
        /// </summary>
        Byte[] GetContent(AttachedDocumentInstance instance);
        
        /// <summary>
        /// Indicates if content is available (on call of GetContent)
        /// </summary>
        Boolean IsContentAvailable(AttachedDocumentInstance instance);
        
        /// <summary>
        /// Determines persistence state of content
        /// </summary>
        /// <returns>True => Data is persistet and may be retrieved after a while; False => Data will not be persisted outside of application</returns>
        Boolean IsPersistent();
    }

}
