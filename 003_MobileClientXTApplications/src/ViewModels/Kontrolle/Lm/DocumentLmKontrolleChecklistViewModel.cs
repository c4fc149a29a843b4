/*
 * Specialises the checklist view model for LmKontrolle. PrepareChecklistResultKontrollBereich
 * makes sure the Kontrolle has a checklist Kontrollbereich marked as checked; a Bereich that
 * already existed is emptied of its Kontrollpunkte. ConvertChecklistToKontrollDetails has the base
 * helper turn checklist entries into LmKontrollPunkt objects.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;

using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Kontrolle;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Lm
{
    public class DocumentLmKontrolleChecklistViewModel : DocumentKontrolleBaseChecklistViewModel
    {
        public DocumentLmKontrolleChecklistViewModel(IDocumentKontrolleBaseChecklistView view)
            : base(view)
        {
        }

        /// <summary>
        /// Creates LmKontrollPunkt instances from filled checklist entries and adds 
        /// them to generated LmKontrolle instance.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="entries"></param>
        public override void ConvertChecklistToKontrollDetails(KontrolleBase instance, List<ChecklistEntryViewType> entries)
        {
            // The type argument selects LmKontrollPunkt as the kind of Kontrollpunkt the base
            // helper creates.
            CreateKontrollPunkteFromChecklistEntries<LmKontrollPunkt>(instance, entries);
        }

        public override void PrepareChecklistResultKontrollBereich(KontrolleBase instance)
        {
            // Expects an LmKontrolle; other types make kontrolle null and the next access throws,
            // as does any Bereich in the search that is not an LmKontrollBereich.
            var kontrolle = instance as LmKontrolle;

            // find pre-existing IsChecklistenKontrollBereich in current Kontrolle
            var kb = kontrolle.KontrollBereiche.FirstOrDefault(
                contrB => (contrB as LmKontrollBereich).IsChecklistenKontrollBereich);

            // no pre-existing IsChecklistenKontrollBereich exist, create new
            if (kb == null)
            {
                kb = new LmKontrollBereich
                {
                    IsKontrolliert = true,
                    IsChecklistenKontrollBereich = true
                };
                kontrolle.KontrollBereiche.Add(kb);
            }
            else
            {
                // Only the first checklist Bereich found is reused; its old Kontrollpunkte are
                // dropped and it is marked as checked again.
                kb.KontrollPunkte.Clear();
                kb.IsKontrolliert = true;
            }
        }
    }
}
