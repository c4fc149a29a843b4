/*
 * Holds the settings for composing an e-mail: the recipient address with a fallback default, extra
 * recipients parsed from free text, which attached file types to include and from which owner,
 * plus subject and body. Address keeps only values that contain '@'; any other value clears it, so
 * the getter returns the default. Files are attached only after SetFurtherAttachmentInfo has set a
 * non-empty owner and a list of types.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain
{
    public class EmailSettings
    {
        public const string DefaultAddressHersteller = @"emailAdressatHersteller";

        private const string DefaultAddressStandard = @"emailAdressatStandard";
        private readonly string defaultAddress;

        private string address;

        private List<string> furtherRecipients;

        private AttachedFileType[] attachedFileTypes;

        public EmailSettings()
        {
            defaultAddress = DefaultAddressStandard;
        }

        public EmailSettings(string defaultAddress)
        {
            // A null or empty argument falls back to the standard default.
            this.defaultAddress = string.IsNullOrEmpty(defaultAddress) ? DefaultAddressStandard : defaultAddress;
        }

        public string Address
        {
            get { return address ?? defaultAddress; }
            set
            {
                // For example, 'info' is rejected and Address then returns the default, while
                // 'a@b' is kept.
                if (!string.IsNullOrEmpty(value) && value.Contains("@"))
                {
                    address = value;
                    return;
                }

                address = null;
            }
        }

        public void SetFurtherRecipients(string recipients)
        {
            if (string.IsNullOrEmpty(recipients))
            {
                furtherRecipients = new List<string>();
                return;
            }

            // Splits on spaces, line breaks, commas and semicolons. Empty pieces from adjacent
            // separators are dropped, so 'a@x; b@y' gives two entries.
            var list = recipients.Split(' ', '\n', '\r', ',', ';');
            furtherRecipients = list.Where(r => !string.IsNullOrEmpty(r) && !string.IsNullOrEmpty(r.Trim())).ToList();
        }

        /// <summary>
        /// Stays null until SetFurtherRecipients runs.
        /// </summary>
        public List<string> FurtherRecipients => furtherRecipients;

        public string AttachmentOwner { get; private set; }

        /// <summary>
        /// Legt fest, wer die Dateien hochgeladen hat und welche dateien angehängt werden sollen
        /// </summary>
        /// <param name="ownerId"></param>
        /// <param name="fileTypes"></param>
        /// <param name="add">Neuer Dateityp wird zum bestehenden Dateityp hinzugefügt, wenn der Wert true ist</param>
        public void SetFurtherAttachmentInfo(string ownerId, AttachedFileType[] fileTypes = null, bool add = true)
        {
            AttachmentOwner = ownerId;

            // Appending needs an existing list; otherwise the given types replace it. Appending
            // does not remove duplicates.
            if (add && attachedFileTypes != null && fileTypes != null)
            {
                var l = attachedFileTypes.ToList();
                l.AddRange(fileTypes);
                attachedFileTypes = l.ToArray();
            }
            else
            {
                // Null types become a one-element array holding the enum's default value, so files
                // of that type still match in IsAttachFile.
                attachedFileTypes = fileTypes ?? new AttachedFileType[1];
            }
        }

        public bool IsAttachFile(AttachedFile file)
        {
            return !string.IsNullOrEmpty(AttachmentOwner) &&
                   attachedFileTypes != null &&
                   file != null &&
                   attachedFileTypes.Contains(file.FileType);
        }

        public bool IsCc { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// gibt true, wenn der Text lokalisiert werden kann, also ein Sprachstring verwendet wird
        /// </summary>
        public bool IsLocalizable { get; set; }

        /// <summary>
        /// Dieser Text wird beim Öffnen des EMail-Editors oberhalb des TO-Felds angezeigt
        /// </summary>
        public string Zusatz { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is EmailSettings e)
            {
                // Subject and body are compared through their MD5 hashes, with null treated as
                // empty. Address compares the effective value, including the default.
                return string.Equals(Address, e.Address) &&
                       string.Equals(CommonUtils.GetMd5(Subject ?? ""), CommonUtils.GetMd5(e.Subject ?? "")) &&
                       string.Equals(CommonUtils.GetMd5(Body ?? ""), CommonUtils.GetMd5(e.Body ?? ""));
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
