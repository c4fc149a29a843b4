/*
 * Base view model for document forms over a domain type. It adds signatures, attached document
 * names, an account with a change hook, print-style switching on the view, and write protection. A
 * form counts as protected when its protection screen is enabled and it either has signatures or
 * was marked protected from outside. Providers linked by ExtensionWriteProtectionHelper exchange
 * state through OnWriteProtectionChanged, which WriteProtectionChanged raises with the current
 * IsWriteProtected result.
 */
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public abstract class DocumentFormBase<TDomain> : ViewModelBase<TDomain, IDocumentFormBaseView>, IExtensionWriteProtectionProvider
    {
        protected DocumentFormBase(IDocumentFormBaseView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            this.Unterschriften = new List<Unterschrift>();
            this.FormAttachedDocuments = new List<string>();
            this.isWriteProtectionScreenEnabled = true;
        }

        public abstract void InitialValues();

        #region LM Autocompletion section

        private Account currentAccount;
        public Account CurrentAccount
        {
            get { return currentAccount; }
            set
            {
                currentAccount = value;
                this.RaisePropertyChanged("CurrentAccount");
                // The hook runs after the notification, so subclasses react to the account already
                // stored; the base hook does nothing.
                this.HandleAccountChanged(currentAccount);
            }
        }

        protected virtual void HandleAccountChanged(Account account)
        {
            //// do nothing
        }
        #endregion

        #region IPrintableView Members

        public Visual GetPrintableVisual()
        {
            // The view must implement IPrintableView; otherwise this cast throws
            // InvalidCastException, and so do the two methods below.
            return ((IPrintableView)this.ViewCore).GetPrintableVisual();
        }

        public void SetPrintStyle()
        {
            ((IPrintableView)this.ViewCore).SetPrintStyle();
        }

        public void SetInputStyle()
        {
            ((IPrintableView)this.ViewCore).SetInputStyle();
        }

        public virtual void PrepareCopyValues()
        {
            // Copying a form drops its signatures, which also lifts any protection that rested
            // only on them.
            this.Unterschriften.Clear();
        }

        #endregion

        [SerializeModelProperty(IsExportProperty = false)]
        public List<Unterschrift> Unterschriften { get; set; }

        #region IExtensionWriteProtectionProvider Members

        public void WriteProtectionChanged()
        {
            if(this.OnWriteProtectionChanged != null)
            {
                this.OnWriteProtectionChanged(this.IsWriteProtected());
            }
        }

        private bool isWriteProtectionScreenEnabled;
        public bool SetEnableWriteProtectionScreen(bool enable = true)
        {
            // Assigns the flag and returns it; enabling only takes effect when at least one
            // signature exists, so with an empty list the result is false even for enable = true.
            return this.isWriteProtectionScreenEnabled = enable && this.Unterschriften.Count > 0;
        }

        private bool tempWriteProtection = false;
        public void SetWriteProtection(bool writeProtected)
        {
            if (writeProtected)
            {
                // An already protected form is left as it is; otherwise the temporary flag
                // protects it even without signatures.
                if (!this.IsWriteProtected())
                {
                    this.tempWriteProtection = true;
                    this.isWriteProtectionScreenEnabled = true;
                }
            }
            else
            {
                // Unprotecting clears all signatures and disables the screen, so IsWriteProtected
                // returns false until SetWriteProtection(true) is called again.
                this.Unterschriften.Clear();
                this.isWriteProtectionScreenEnabled = false;
                this.tempWriteProtection = false;
            }
        }

        public bool IsWriteProtected()
        {
            // Example: with the screen enabled, no signatures and the temporary flag false, the
            // result is false; adding one signature makes it true.
            return this.isWriteProtectionScreenEnabled && (this.Unterschriften.Count > 0 || this.tempWriteProtection);
        }

        public event WriteProtectionChanged OnWriteProtectionChanged;

        #endregion

        [SerializeModelProperty(IsExportProperty = false)]
        public List<string> FormAttachedDocuments { get; set; }
    }
}
