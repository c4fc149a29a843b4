using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Tam
{
    /// <summary>
    /// Checklist step for Tam inspections: turns checklist answers into TamKontrollPunkt entries held
    /// in a dedicated checklist area.
    /// </summary>
    public class DocumentTamKontrolleChecklistViewModel : DocumentKontrolleBaseChecklistViewModel
    {
        public DocumentTamKontrolleChecklistViewModel(IDocumentKontrolleBaseChecklistView view)
            : base(view)
        {
        }
        
        public override void ConvertChecklistToKontrollDetails(KontrolleBase instance, List<ChecklistEntryViewType> entries)
        {
            CreateKontrollPunkteFromChecklistEntries<TamKontrollPunkt>(instance, entries);
        }

        /// <summary>
        /// Makes sure exactly one checklist area exists and starts empty. The cast assumes the
        /// instance is an TamKontrolle and that every area is an TamKontrollBereich; any other type
        /// makes the lambda throw.
        /// </summary>
        public override void PrepareChecklistResultKontrollBereich(KontrolleBase instance)
        {
            TamKontrolle masterKontrolle = instance as TamKontrolle;

            KontrollBereichBase kbb = masterKontrolle.KontrollBereiche.FirstOrDefault(kb => (kb as TamKontrollBereich).IsChecklistenKontrollBereich);
            if (kbb == null)
            { 
                TamKontrollBereich kontrollBereich = new TamKontrollBereich();
                kontrollBereich.IsKontrolliert = true;
                kontrollBereich.IsChecklistenKontrollBereich = true;

                kbb = kontrollBereich;

                masterKontrolle.KontrollBereiche.Add(kbb);
            }
            else
            {
                // If the area is reused, its old points are removed so that converting the
                // checklist again does not add duplicate points.
                kbb.KontrollPunkte.Clear();
                kbb.IsKontrolliert = true;
            }
        }
    }
}
