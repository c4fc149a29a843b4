/*
 * Finds the next free number by starting one past the last number stored in the user settings and
 * skipping every value whose formatted form already exists as a sample number. A caller reserves a
 * number with DeclareUsedNumber and later either persists it with CommitUsedNumber or drops it
 * with DiscardUsedNumber. Only CommitUsedNumber writes to the settings.
 */
using System.ComponentModel.Composition;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services
{
    [Export(typeof(INumberProvider))]
    public class NumberProvider : INumberProvider
    {
        private readonly INumberValidationService numberValidationService;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Number passed to DeclareUsedNumber, or null when none is pending; CommitUsedNumber
        /// stores it but does not clear it.
        /// </summary>
        private int? declaredNumber;

        [ImportingConstructor]
        public NumberProvider(INumberValidationService numberValidationService, IConfigurationService configurationService)
        {
            this.numberValidationService = numberValidationService;
            this.configurationService = configurationService;
        }

        public int GetNextNumber(string pattern = null)
        {
            var candidateNumber = configurationService.GetUserSettings().LastProvidedNumber + 1;
            // The pattern turns the number into the checked text, e.g. "P{0}" with a stored 41
            // checks "P42", then "P43" if that exists.
            while (numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", candidateNumber)))
            {
                candidateNumber++;
            }
            return candidateNumber;
        }

        public bool TryGetNextNumber(out int nextNumber, string pattern = null)
        {
            nextNumber = configurationService.GetUserSettings().LastProvidedNumber + 1;
            while (numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", nextNumber)))
            {
                nextNumber++;
            }
            // The number is computed either way; the return value only says whether automatic
            // numbering is switched on.
            return configurationService.GetUserSettings().IsAutoProvideNumber;
        }

        public void DeclareUsedNumber(int number)
        {
            declaredNumber = number;
        }

        public void CommitUsedNumber()
        {
            if (!declaredNumber.HasValue)
                return;

            var oldVal = configurationService.GetUserSettings().LastProvidedNumber;
            // With automatic numbering on, the stored value never goes down: declared 5 with
            // stored 7 is ignored. With it off, any declared number is stored, even a lower one.
            if (declaredNumber.Value <= oldVal && configurationService.GetUserSettings().IsAutoProvideNumber) 
                return;

            var userSettings = configurationService.GetUserSettings();
            userSettings.LastProvidedNumber = declaredNumber.Value;
            configurationService.StoreUserSettings(userSettings);
        }

        public void DiscardUsedNumber()
        {
            declaredNumber = null;
        }
    }
}
