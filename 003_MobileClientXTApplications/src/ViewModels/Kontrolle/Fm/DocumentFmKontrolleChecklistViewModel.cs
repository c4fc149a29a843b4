/*
 * Turns checklist entries of the Fm kind into control points and prepares the single control area
 * that holds checklist results. The area is reused if it already exists; otherwise it is created
 * and added to the control.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Fm
{
    public class DocumentFmKontrolleChecklistViewModel : DocumentKontrolleBaseChecklistViewModel
    {
        public DocumentFmKontrolleChecklistViewModel(IDocumentKontrolleBaseChecklistView view)
            : base(view)
        {
        }
        
        public override void ConvertChecklistToKontrollDetails(KontrolleBase instance, List<ChecklistEntryViewType> entries)
        {
            // Passes FmKontrollPunkt as the type argument so that the base helper creates points
            // of the Fm kind.
            CreateKontrollPunkteFromChecklistEntries<FmKontrollPunkt>(instance, entries);
        }

        public override void PrepareChecklistResultKontrollBereich(KontrolleBase instance)
        {
            // The instance must be an FmKontrolle; with any other type the cast yields null and
            // the next line throws.
            FmKontrolle masterKontrolle = instance as FmKontrolle;

            // Only the first area flagged as a checklist area is used, so repeated calls fill the
            // same area and do not add new ones.
            KontrollBereichBase kbb = masterKontrolle.KontrollBereiche.FirstOrDefault(kb => (kb as FmKontrollBereich).IsChecklistenKontrollBereich);
            if (kbb == null)
            { 
                FmKontrollBereich kontrollBereich = new FmKontrollBereich();
                kontrollBereich.IsKontrolliert = true;
                kontrollBereich.IsChecklistenKontrollBereich = true;

                kbb = kontrollBereich;

                masterKontrolle.KontrollBereiche.Add(kbb);
            }
            else
            {
                // Clearing the old points makes a new conversion replace the earlier checklist
                // results instead of adding to them.
                kbb.KontrollPunkte.Clear();
                kbb.IsKontrolliert = true;
            }
        }
    }
}
