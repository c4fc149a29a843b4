/*
 * Collects To and CC recipients and attachment paths in lists; SendMail then copies them into
 * unmanaged Simple MAPI structures, calls MAPISendMail and frees that memory again in every
 * outcome. The lists are never cleared, so repeated SendMail calls reuse all recipients and
 * attachments added so far.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NLog;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Hands a mail with recipients and attachments to the default Windows mail client through
    /// Simple MAPI (MAPISendMail in mapi32.dll). SendMail returns the MAPI status: 0 sent or handed
    /// to the client, anything else an error (e.g. 1 cancelled by the user, 27, 28).
    /// </summary>
    public class MailService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These are the recipClass values of MapiRecipDesc.
        /// </summary>
        private const int MAPI_TO = 1;
        private const int MAPI_CC = 2;
        /// <summary>
        /// MAPI_LOGON_UI is always set so MAPI may ask the user to log on; MAPI_DIALOG is added
        /// only when showDialog is true.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        /// <summary>
        /// Returned in place of a MAPI status when mapi32.dll or its entry point cannot be loaded.
        /// </summary>
        private const int MAPI_E_FAILURE = 2;

        private readonly List<MapiRecipDesc> recipients = new List<MapiRecipDesc>();
        private readonly List<string> attachments = new List<string>();

        public void AddRecipientTo(string email)
        {
            AddRecipient(email, MAPI_TO);
        }

        public void AddRecipientCC(string email)
        {
            AddRecipient(email, MAPI_CC);
        }

        public void AddAttachment(string strAttachmentFileName)
        {
            attachments.Add(strAttachmentFileName);
        }

        /// <summary>
        /// With showDialog the mail client opens the message for the user to edit and send;
        /// without it the message is sent directly.
        /// </summary>
        public int SendMail(string strSubject, string strBody, bool showDialog = true)
        {
            var message = new MapiMessage { subject = strSubject, noteText = strBody };
            // The out arguments write the counts straight into the message, so each pointer and
            // its count stay paired.
            message.recips = GetRecipients(out message.recipCount);
            message.files = GetAttachments(out message.fileCount);
            try
            {
                // The flags are 1 | 8 = 9 with the dialog and 1 without; the message class is
                // marshalled as a pointer to the native structure.
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | (showDialog ? MAPI_DIALOG : 0), 0);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No Simple MAPI on this system (no mail client installed).
                logger.Error(e);
                return MAPI_E_FAILURE;
            }
            finally
            {
                // Runs after success and failure alike; Release frees the strings copied by
                // StructureToPtr and then the block itself.
                Release(message.recips, typeof(MapiRecipDesc), message.recipCount);
                Release(message.files, typeof(MapiFileDesc), message.fileCount);
            }
        }

        private void AddRecipient(string email, int recipClass)
        {
            // The address gets the SMTP: prefix, and the bare email also serves as the display
            // name.
            recipients.Add(new MapiRecipDesc { name = email, address = "SMTP:" + email, recipClass = recipClass });
        }

        private IntPtr GetRecipients(out int count)
        {
            count = recipients.Count;
            // No recipients gives a null pointer with count 0.
            return count == 0 ? IntPtr.Zero : ToArray(recipients);
        }

        private IntPtr GetAttachments(out int count)
        {
            count = attachments.Count;
            if (count == 0)
                return IntPtr.Zero;
            var files = new List<MapiFileDesc>();
            foreach (var file in attachments)
            {
                // Position -1 places the file at no particular spot in the body; the display name
                // is the file name only, so C:\tmp\a.pdf gives a.pdf.
                files.Add(new MapiFileDesc { position = -1, path = file, name = Path.GetFileName(file) });
            }
            return ToArray(files);
        }

        private static IntPtr ToArray<T>(List<T> items)
        {
            int size = Marshal.SizeOf(typeof(T));
            // One contiguous block holds element i at offset i * size; the caller owns it and must
            // hand it to Release.
            IntPtr array = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                // The last argument is false because the fresh block holds no old structure to
                // free.
                Marshal.StructureToPtr(items[i], IntPtr.Add(array, i * size), false);
            }
            return array;
        }

        private static void Release(IntPtr array, Type type, int count)
        {
            if (array == IntPtr.Zero)
                return;
            int size = Marshal.SizeOf(type);
            for (int i = 0; i < count; i++)
            {
                Marshal.DestroyStructure(IntPtr.Add(array, i * size), type);
            }
            Marshal.FreeHGlobal(array);
        }

        /// <summary>
        /// CharSet.Ansi makes every string field an ANSI pointer, as Simple MAPI expects.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr lhSession, IntPtr ulUIParam, MapiMessage lpMessage, int flFlags, int ulReserved);

        /// <summary>
        /// Field order and types must match the native Simple MAPI structures exactly; reordering
        /// breaks the marshalled layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            /// <summary>
            /// No entry ID is supplied, so the recipient is given only by name and address.
            /// </summary>
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
