using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.UI.Shared.Services
{
    /// <summary>
    /// Verbindet die Unterschriftenfelder (<see cref="ManualSignature"/>) eines Formulars mit seiner Liste von
    /// <see cref="Unterschrift"/>en: je Feld eine Unterschrift, deren Identifier der Name des Felds ist.
    /// <c>afterChange</c> läuft jeweils am Ende, wenn angegeben.
    /// </summary>
    public static class SignatureHelper
    {
        /// <summary>
        /// Übernimmt das Geschriebene eines Felds in die Liste: legt die Unterschrift an oder aktualisiert sie;
        /// ein leeres Feld entfernt sie.
        /// </summary>
        public static void CreateSignature(this ManualSignature signature, List<Unterschrift> unterschriften, Action afterChange = null)
        {
            if (signature == null || unterschriften == null)
                return;

            var unterschrift = unterschriften.FirstOrDefault(u => u.Identifier == signature.Name);
            var strokes = signature.GetStrokesText();
            if (strokes == null)
            {
                if (unterschrift != null)
                    unterschriften.Remove(unterschrift);
            }
            else
            {
                if (unterschrift == null)
                {
                    unterschrift = new Unterschrift { Identifier = signature.Name };
                    unterschriften.Add(unterschrift);
                }
                if (unterschrift.Strokes != strokes)
                {
                    unterschrift.Strokes = strokes;
                    unterschrift.Signatur = signature.Signature;
                }
            }
            afterChange?.Invoke();
        }

        /// <summary>
        /// Zeigt die gespeicherten Unterschriften in den Feldern unter <paramref name="root"/>; Felder ohne Unterschrift werden geleert.
        /// </summary>
        public static void SetSignatures(DependencyObject root, List<Unterschrift> unterschriften, Action afterChange = null)
        {
            if (root == null)
                return;

            foreach (var signature in root.FindVisualChildren<ManualSignature>())
            {
                var unterschrift = unterschriften?.FirstOrDefault(u => u.Identifier == signature.Name);
                signature.SetStrokesText(unterschrift?.Strokes);
            }
            afterChange?.Invoke();
        }

        /// <summary>
        /// Leert alle Felder unter <paramref name="root"/>, verwirft die Unterschriften und hebt den Schreibschutz auf
        /// (<paramref name="setWriteProtection"/> mit false).
        /// </summary>
        public static void RemoveSignatures(DependencyObject root, List<Unterschrift> unterschriften, Action<bool> setWriteProtection, Action afterChange = null)
        {
            if (root != null)
            {
                foreach (var signature in root.FindVisualChildren<ManualSignature>())
                    signature.ClearSignature();
            }
            unterschriften?.Clear();
            setWriteProtection?.Invoke(false);
            afterChange?.Invoke();
        }
    }
}
