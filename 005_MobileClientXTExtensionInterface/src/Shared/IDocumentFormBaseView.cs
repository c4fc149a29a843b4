using System;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Domain;

namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Die DocumentFormView/ViewModel haben eine abzuleitende View sowie ein abzuleitendes ViewModel (dieses Interface sollte vom
    /// abzuleitenden View implementiert werden und im Prinzip nur die entsprechenden Methoden aufrufen bzw. benötigte Members implementieren.
    /// Alle anderen views können innerhalb xaml per Namespace adressiert werden
    /// </summary>
    public interface IDocumentFormBaseView : IView, IPrintableView
    {
        /// <summary>
        /// Anzeigen der signaturen in der abgeleitete View instanz.
        /// </summary>
        void SetSignatures();

        /// <summary>
        /// Counterpart to SetSignatures. It clears the displayed signatures from the view.
        /// </summary>
        void RemoveSignatures();

        /// <summary>
        /// Matches the EventHandler signature, so it can be hooked directly to a button click.
        /// </summary>
        void CreateSignature(object sender, EventArgs e);
    }
}
