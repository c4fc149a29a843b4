/*
 * Works like the FM number provider, but reads and stores the Hyg counters and flags in user
 * settings. It proposes the next free Hyg sample number by counting up from the last stored number
 * past those the validation service reports as existing. It also keeps one declared number until
 * that number is committed to settings or discarded.
 */
using System.ComponentModel.Composition;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services {
    [Export(typeof(IHygNumberProvider))]
    public class HygNumberProvider : IHygNumberProvider {
        private readonly IHygNumberValidationService numberValidationService;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Pending number from DeclareUsedNumber. CommitUsedNumber persists it; DiscardUsedNumber
        /// clears it.
        /// </summary>
        private int? declaredNumber;

        [ImportingConstructor]
        public HygNumberProvider(IHygNumberValidationService numberValidationService, IConfigurationService configurationService) {
            this.numberValidationService = numberValidationService;
            this.configurationService = configurationService;
        }

        public int GetNextNumber(string pattern = null) {
            var proposedNextNumber = configurationService.GetUserSettings().LastProvidedHygNumber + 1;

            // For example, with 9 stored and no pattern, "10" is checked first. If "10" exists and
            // "11" does not, 11 is returned.
            while (numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", proposedNextNumber))) {
                proposedNextNumber++;
            }

            return proposedNextNumber;
        }

        /// <summary>
        /// Produces the same number as GetNextNumber and returns the IsAutoProvideHygNumber flag,
        /// so callers know whether to fill the number in automatically.
        /// </summary>
        public bool TryGetNextNumber(out int nextNumber, string pattern = null) {
            nextNumber = configurationService.GetUserSettings().LastProvidedHygNumber + 1;

            while (numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", nextNumber))) {
                nextNumber++;
            }

            return configurationService.GetUserSettings().IsAutoProvideHygNumber;
        }

        public void DeclareUsedNumber(int number) {
            declaredNumber = number;
        }

        public void CommitUsedNumber() {
            if (declaredNumber == null) {
                return;
            }

            var lastKnownHygProbenummer = configurationService.GetUserSettings().LastProvidedHygNumber;
            // When auto-provide is on, committing a number at or below the stored one changes
            // nothing, so the counter never goes backwards. When it is off, any declared number
            // overwrites the counter.
            if (declaredNumber.Value <= lastKnownHygProbenummer &&
                configurationService.GetUserSettings().IsAutoProvideHygNumber) {
                return;
            }

            var userSettings = configurationService.GetUserSettings();
            userSettings.LastProvidedHygNumber = declaredNumber.Value;
            // declaredNumber stays set after this, so a later commit without a new declaration
            // stores it again.
            configurationService.StoreUserSettings(userSettings);
        }

        public void DiscardUsedNumber() {
            declaredNumber = null;
        }
    }
}
