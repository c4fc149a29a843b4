/*
 * Prints one AttachedDocument or a sequence of them, each call taking a copy count that defaults
 * to one.
 */
using MobileClientXT.Domain;
using System.Collections.Generic;

namespace MobileClientXT.Applications.Services
{
    public interface IDocumentPrinterService
    {
        void PrintDocument(AttachedDocument document, int numberOfCopies = 1);
        void PrintDocuments(IEnumerable<AttachedDocument> document, int numberOfCopies = 1);
    }
}
