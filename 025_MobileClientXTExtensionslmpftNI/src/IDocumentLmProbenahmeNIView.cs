/*
 * View contract for the form; the view model pushes the follow-up-sample flag and the
 * multiple-operation-types flag into the view.
 */
namespace MobileClientXT.Extensions.lmpftNI
{
    using MobileClientXT.ExtensionInterface.Shared;
    using System.Waf.Applications;

    public interface IDocumentLmProbenahmeNIView : ILmProbenahmeView, IDocumentFormBaseView, IView, IPrintableView
    {
        void SetIsVerfolgsprobe(bool isVerfolgsProbe);
        void SetIsMehrereBetriebsarten(bool isMehrereBetriebsarten);
    }
}
