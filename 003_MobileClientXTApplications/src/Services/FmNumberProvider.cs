/*
 * Proposes and records sequence numbers for FM samples, based on the last number stored in user
 * settings. The next number is found by counting up from stored+1 past every number whose
 * formatted form already exists according to the validation service. Proposing stores nothing. A
 * caller declares the number it used, then commits it to persist it as the new last number, or
 * discards it.
 */
using System.ComponentModel.Composition;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services {
    [Export(typeof(IFmNumberProvider))]
    public class FmNumberProvider : IFmNumberProvider {
        private readonly IFmNumberValidationService numberValidationService;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Number set by DeclareUsedNumber and waiting for CommitUsedNumber. Null when nothing is
        /// pending.
        /// </summary>
        private int? declaredNumber;

        [ImportingConstructor]
        public FmNumberProvider(IFmNumberValidationService numberValidationService, IConfigurationService configurationService) {
            this.numberValidationService = numberValidationService;
            this.configurationService = configurationService;
        }

        public int GetNextNumber(string pattern = null) {
            var proposedNextNumber = configurationService.GetUserSettings().LastProvidedFmNumber + 1;

            // The pattern formats the number before the existence check. For example, with last
            // number 41 and pattern "FM-{0}", if "FM-42" exists but "FM-43" does not, 43 is
            // returned.
            while (numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", proposedNextNumber))) {
                proposedNextNumber++;
            }

            return proposedNextNumber;
        }

        /// <summary>
        /// Computes the same number as GetNextNumber. The return value is the auto-provide setting,
        /// not whether a number was found.
        /// </summary>
        public bool TryGetNextNumber(out int nextNumber, string pattern = null) {
            nextNumber = configurationService.GetUserSettings().LastProvidedFmNumber + 1;

            while (numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", nextNumber))) {
                nextNumber++;
            }

            return configurationService.GetUserSettings().IsAutoProvideFmNumber;
        }

        public void DeclareUsedNumber(int number) {
            declaredNumber = number;
        }

        public void CommitUsedNumber() {
            if (declaredNumber == null) {
                return;
            }

            var lastKnownFmProbenummer = configurationService.GetUserSettings().LastProvidedFmNumber;
            // With auto-provide on, a number not above the stored one is not persisted. For
            // example, with 50 stored, committing 45 keeps 50. With auto-provide off, 45 would be
            // stored.
            if (declaredNumber.Value <= lastKnownFmProbenummer &&
                configurationService.GetUserSettings().IsAutoProvideFmNumber) {
                return;
            }

            var userSettings = configurationService.GetUserSettings();
            userSettings.LastProvidedFmNumber = declaredNumber.Value;
            // The declared number is not cleared after storing, so committing again writes the
            // same value.
            configurationService.StoreUserSettings(userSettings);
        }

        public void DiscardUsedNumber() {
            declaredNumber = null;
        }
    }
}
