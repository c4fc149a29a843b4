using System;

namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Bei der Erfassung von Datensätzen werden diverse Werte wie Proben- oder Auftragsnummern verlangt. Als Beispiel
    /// können die Werte hier vorgegeben (reserviert) werden. Dies verhindert z.b mögliche Duplikate bei gleichzeitiger
    /// Verwendung in mehreren Systemen.
    /// </summary>
    public interface INumberProvider
    {
        /// <summary>
        /// deprecated.
        /// 
        /// Holt die nächste noch nicht verwendete Nummer für eine bestimmte Anwendung.
        /// </summary>
        [Obsolete("Use TryGetNextNumber instead")]
        int GetNextNumber(string pattern = null);

        /// <summary>
        /// Holt die nächste noch nicht verwendete Nummer für eine bestimmte Anwendung.
        /// </summary>
        /// <returns>true if a number was available</returns>
        bool TryGetNextNumber(out int number, string pattern = null);

        /// <summary>
        /// Hiermit wird eine Nummer als verwendet deklariert. Da Datensätze (insb. beim Online-Versand) auch verworfen
        /// werden können, besteht auch die Möglichkeit wieder Nummern 'zurückzugeben'.
        /// </summary>
        void DeclareUsedNumber(int number);

        /// <summary>
        /// Mit diesem Aufruf wird die Nummer als verwendet markiert, d.h. sie wird nicht
        /// (mehr) ausgegeben
        /// </summary>
        void CommitUsedNumber();

        /// <summary>
        /// Mit diesem Aufruf können Nummern in den Ausgangszustand versetzt werden, d.h. sie
        /// können wieder ausgegeben werden.
        /// </summary>
        void DiscardUsedNumber();
    }
}
