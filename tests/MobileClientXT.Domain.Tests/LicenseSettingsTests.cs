/*
 * Checks how a LicenseSettings object built in memory reports its expiry, and how it answers
 * licence questions from the per-field settings that match the static FbGlobal.Current. The first
 * test needs no field. The other two set FbGlobal.Current to LM before asking, because the same
 * settings give different answers depending on which field is active. The class is in the xUnit
 * collection FbGlobal, so it never runs in parallel with other classes in that collection that
 * also set this static value.
 */
using System;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Domain.Tests
{
    /// <summary>
    /// Die Lizenz wird hier als Objekt gebaut (keine Lizenzdatei). Der Ablauf wird verweigert, wenn
    /// GetDaysUntilExpiration negativ ist (so prüft ConfigurationService.ValidateLicense in 008).
    /// </summary>
    [Collection("FbGlobal")]
    public class LicenseSettingsTests
    {
        [Fact]
        public void ExpiredLicenceHasNegativeDaysLeftWhileExpiryTodayIsStillValid()
        {
            // Both dates come from CommonUtils.GetDate(false): the expired licence ends one day
            // before it, the other ends on it.
            var expired = new LicenseSettings { ExpirationDate = CommonUtils.GetDate(false).AddDays(-1) };
            var endsToday = new LicenseSettings { ExpirationDate = CommonUtils.GetDate(false) };

            // An expiry one day back gives a negative count, which is the case that gets refused.
            // An expiry on the same day gives exactly 0, so it still counts as valid.
            Assert.True(expired.GetDaysUntilExpiration() < 0);
            Assert.Equal(0, endsToday.GetDaysUntilExpiration());
            // Without an ExpirationDate there is no count at all: the result is null, not 0.
            Assert.Null(new LicenseSettings().GetDaysUntilExpiration());
        }

        [Fact]
        public void NewLicenceIsDemoAndLicensesNothingWithoutSettingsForTheActiveField()
        {
            // The only settings entry is for FM while LM is active, so none of its licensed
            // bundles may apply.
            FbGlobal.Current = FbGlobal.MobilFachbereich.LM;
            var licence = new LicenseSettings
            {
                FachbereichSettings = new FachbereichSettings[]
                {
                    new FmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessControl } }
                }
            };

            // A licence with no LicenseType set is expected to report Demo.
            Assert.Equal(LicenseType.Demo, licence.LicenseType);
            Assert.False(licence.IsProcessBundleLicensed(LicensedProcessBundle.ProzessControl));
            // Termine is off here, although with LM settings and no step list every step is
            // enabled (next test). With no settings for the active field, nothing is enabled.
            Assert.False(licence.IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Termine));
        }

        [Fact]
        public void SettingsOfTheActiveFieldDecideBundlesDetailsAndSteps()
        {
            FbGlobal.Current = FbGlobal.MobilFachbereich.LM;
            var lm = new LmFachbereichSettings
            {
                LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSampling },
                LicensedBetriebsDetails = new[] { LicensedBetriebsDetail.lbdFull },
                LicensedBetriebsFilters = new[] { LicensedBetriebsFilter.Umkreis },
            };
            // The test relies on the licence seeing later changes made to lm, so the step list can
            // be set further down without rebuilding the licence.
            var licence = new LicenseSettings { FachbereichSettings = new FachbereichSettings[] { lm } };

            Assert.True(licence.IsProcessBundleLicensed(LicensedProcessBundle.ProzessSampling));
            // ProzessControl is not in the LM bundle list, so it is refused even though LM
            // settings exist.
            Assert.False(licence.IsProcessBundleLicensed(LicensedProcessBundle.ProzessControl));
            // lbdFull gibt jedes Betriebsdetail frei, ein einzelner Filter nur sich selbst.
            Assert.True(licence.IsBetriebsDetailLicensed(LicensedBetriebsDetail.Kontrollen));
            Assert.True(licence.IsBetriebsFilterLicensed(LicensedBetriebsFilter.Umkreis));
            Assert.False(licence.IsBetriebsFilterLicensed(LicensedBetriebsFilter.Favoriten));
            // Ohne Liste sind alle Kontrollschritte frei, mit Liste nur die genannten.
            Assert.True(licence.IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Fotos));
            // Fotos was enabled one call earlier with no list. After this assignment the same call
            // must return false.
            lm.KontrolleProcessStepElements = new[] { KontrolleProcessStepElement.Termine };
            Assert.True(licence.IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Termine));
            Assert.False(licence.IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Fotos));
        }
    }
}
