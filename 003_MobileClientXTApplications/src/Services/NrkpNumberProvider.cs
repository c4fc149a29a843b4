/*
 * Proposes NRKP sample numbers and records which ones are actually used. A proposal is the first
 * free number above the last provided number kept in the user settings. Callers get a proposal
 * from GetNextNumber or TryGetNextNumber and announce the chosen number with DeclareUsedNumber.
 * They then call CommitUsedNumber to write it to the settings or DiscardUsedNumber to drop it. The
 * declared number is held in this instance between those calls.
 */
using System.ComponentModel.Composition;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services
{
    [Export(typeof(INrkpNumberProvider))]
    public class NrkpNumberProvider : INrkpNumberProvider
    {
        private readonly INrkpNumberValidationService numberValidationService;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Null means no number is pending. DeclareUsedNumber sets it, and only DiscardUsedNumber
        /// clears it; committing leaves it set.
        /// </summary>
        private int? declaredNumber;

        [ImportingConstructor]
        public NrkpNumberProvider(INrkpNumberValidationService numberValidationService, IConfigurationService configurationService)
        {
            this.numberValidationService = numberValidationService;
            this.configurationService = configurationService;
        }

        /// <summary>
        /// Starts at the last provided number plus one and counts up while the formatted number
        /// already exists. For example, with last 41, pattern "P-{0}" and P-42 taken, it returns
        /// 43. A null pattern checks the bare number.
        /// </summary>
        public int GetNextNumber(string pattern = null)
        {
            var nextNumber = this.configurationService.GetUserSettings().LastProvidedNrkpNumber + 1;

            while (this.numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", nextNumber)))
            {
                nextNumber++;
            }

            return nextNumber;
        }

        public bool TryGetNextNumber(out int nextNumber, string pattern = null)
        {
            nextNumber = this.configurationService.GetUserSettings().LastProvidedNrkpNumber + 1;

            while (this.numberValidationService.ProbenummerExists(string.Format(pattern ?? "{0}", nextNumber)))
            {
                nextNumber++;
            }

            // The number is always computed. The return value only reports whether automatic
            // provision is switched on in the user settings.
            return this.configurationService.GetUserSettings().IsAutoProvideNrkpNumber;
        }

        public void DeclareUsedNumber(int number)
        {
            this.declaredNumber = number;
        }

        public void CommitUsedNumber()
        {
            if (this.declaredNumber == null)
            {
                return;
            }

            var lastProvided = this.configurationService.GetUserSettings().LastProvidedNrkpNumber;

            // With automatic provision on, the stored value only moves upward. With it off, any
            // declared number is stored, even a lower one. For example, with last 50 and declared
            // 45, the stored value becomes 45 only when automatic provision is off.
            if (this.declaredNumber.Value > lastProvided || !this.configurationService.GetUserSettings().IsAutoProvideNrkpNumber)
            {
                var settings = this.configurationService.GetUserSettings();
                settings.LastProvidedNrkpNumber = this.declaredNumber.Value;
                this.configurationService.StoreUserSettings(settings);
            }
        }

        public void DiscardUsedNumber()
        {
            this.declaredNumber = null;
        }
    }
}
