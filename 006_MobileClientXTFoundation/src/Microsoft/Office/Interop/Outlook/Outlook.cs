namespace Microsoft.Office.Interop.Outlook {
    
    
    /// <summary>
    /// Defines common values for OlImportance.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlImportance")]
    public enum OlImportance {
        
        /// <summary>
        /// Low importance.
        /// </summary>
        olImportanceLow = 0,
        
        /// <summary>
        /// Normal importance.
        /// </summary>
        olImportanceNormal = 1,
        
        /// <summary>
        /// High importance.
        /// </summary>
        olImportanceHigh = 2,
    }

    /// <summary>
    /// Represents a recipient on an Outlook item. Recipient objects are elements of the Recipients collection object.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00063045-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImport()]
    public interface Recipient {
        
        /// <summary>
        /// DispId 3093 is used for both get and set; COM late binding routes calls by these ids.
        /// </summary>
        int Type {
            [System.Runtime.InteropServices.DispIdAttribute(3093)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3093)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }

    /// <summary>
    /// Represents a mail message.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00063034-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImport()]
    public interface _MailItem {
        
        /// <summary>
        /// <para>Represents the collection of Attachment objects for the Outlook item. Read-only.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns an Attachments collection object that represents the set of item attachments.</para>
        /// </returns>
        Outlook.Attachments Attachments {
            // Marshalled as a COM interface pointer, so the caller gets the live Outlook
            // collection.
            [System.Runtime.InteropServices.DispIdAttribute(63509)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Specifies the main message text.
        /// </summary>
        /// <returns>
        /// <para>Returns a string representing the main message text.</para>
        /// </returns>
        string Body {
            // Get and set share DispId 37120 and marshal the text as a BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(37120)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(37120)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// <para>Specifies the importance of the item. Read/write.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns an OlImportance constant indicating the importance of the item.</para>
        /// </returns>
        OlImportance Importance {
            // Value travels as an OlImportance integer: 0 low, 1 normal, 2 high.
            [System.Runtime.InteropServices.DispIdAttribute(23)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(23)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// <para>Specifies the subject of the item.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns a string representing the subject of this item.</para>
        /// </returns>
        string Subject {
            // Get and set share DispId 55 and marshal the text as a BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(55)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(55)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// <para>Displays the Outlook item.</para>
        /// </summary>
        /// <param name="Modal">
        /// <para>Optional. Specifies how a new window opens.  True indicates that the inspector window for the item is displayed and other windows are inaccessible until the item is closed.  False indicates that Outlook creates an inspector window for the   item and immediately returns; other windows remain accessible. The default is False.</para>
        /// </param>
        [System.Runtime.InteropServices.DispIdAttribute(61606)]
        void Display([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// <para>Represents the collection of all Recipient structures for the Outlook item. Read-only.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns a Recipients collection object that represents the set of item recipients.</para>
        /// </returns>
        Outlook.Recipients Recipients {
            // Returns the live recipients collection; adding to it changes the item itself.
            [System.Runtime.InteropServices.DispIdAttribute(63508)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// <para>Sends the mail item.</para>
        /// </summary>
        /// <exception cref="T:System.Runtime.InteropServices.COMException">
        /// <para>Exceptions returned by this method are plain COM errors with no additional information.</para>
        /// </exception>
        [System.Runtime.InteropServices.DispIdAttribute(61557)]
        void Send();
    }

    /// <summary>
    /// Represents the collection of attachments of an Outlook item.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0006303C-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface Attachments : System.Collections.IEnumerable {
        
        /// <summary>
        /// <para>Creates an Attachment object.</para>
        /// </summary>
        /// <param name="Source">
        /// <para>The source providing the attachment, for example a path to a file.</para>
        /// </param>
        /// <param name="Type">
        /// <para>Optional. Specifies the type of attachment.</para>
        /// </param>
        /// <param name="Position">
        /// <para>Optional. Specifies where the attachment is placed within the body of the item.</para>
        /// </param>
        /// <param name="DisplayName">
        /// <para>Optional. Specifies the name of the attachment shown with the item.</para>
        /// </param>
        /// <returns>
        /// <para>Returns an Attachment object that represents the attachment that is added to the Attachments collection.</para>
        /// </returns>
        /// <exception cref="T:System.Runtime.InteropServices.COMException">
        /// <para>Exceptions returned by this method are plain COM errors with no additional information.</para>
        /// </exception>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        Outlook.Attachment Add(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] 
                    object Source, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] 
                    object Type, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] 
                    object Position, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] 
                    object DisplayName);
    }

    /// <summary>
    /// Represents the collection of all recipients for an Outlook item.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0006303B-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface Recipients : System.Collections.IEnumerable {
        
        /// <returns>
        /// <para>Returns a 32-bit integer indicating the number of objects in the collection. Read-only. Because objects in the collection are indexed starting with 1, the value of the Count property is the same as the index value of the last object in the collection. </para>
        /// </returns>
        int Count {
            // Recipients are indexed from 1, so Count equals the index of the last one; with 3
            // recipients, valid indexes are 1 to 3.
            [System.Runtime.InteropServices.DispIdAttribute(80)]
            get;
        }

        /// <summary>
        /// <para>Adds a recipient to the Recipients collection object.</para>
        /// </summary>
        /// <param name="Name">
        /// <para>[in]Required. The name of the recipient to be added to the Recipients collection. </para>
        /// </param>
        /// <returns>
        /// <para>Returns a Recipient object </para>
        /// </returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(111)]
        Outlook.Recipient Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// <para>Removes a single Recipient object from the Recipients collection object.</para>
        /// </summary>
        /// <param name="Index">
        /// <para>Required. The position of a Recipient in the collection is represented by a number, 1 through the total number of objects in the collection.</para>
        /// </param>
        /// <exception cref="T:System.Runtime.InteropServices.COMException">
        /// <para>Exceptions returned by this method are plain COM errors with no additional information.</para>
        /// </exception>
        [System.Runtime.InteropServices.DispIdAttribute(84)]
        void Remove([System.Runtime.InteropServices.InAttribute()] int Index);
        
        /// <summary>
        /// <para>Resolves all unresolved strings in the collection.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns  True if all Recipients in the collection resolve correctly; returns  False if one or more Recipients cannot be resolved.</para>
        /// </returns>
        [System.Runtime.InteropServices.DispIdAttribute(126)]
        bool ResolveAll();
    }
}
