/*
 * Checks that the persistence layer's licence loading refuses an XML licence file that was
 * serialized without a signature, even though it claims a Full licence valid for a year, and then
 * reports a Demo licence. The licence path is a static command-line setting, so the test changes
 * it and then restores it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using Xunit;

namespace MobileClientXT.Persistence.Tests
{
    /// <summary>
    /// Shares the one LM database fixture with the other tests in the "Persistence" collection,
    /// which xUnit does not run in parallel with each other.
    /// </summary>
    [Collection("Persistence")]
    public class LicenseTests
    {
        private readonly PersistenceFixture fixture;

        public LicenseTests(PersistenceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The client's licence check as ApplicationController starts it: a licence file that carries no valid
        /// signature is refused whatever it says, and the client falls back to an unlicensed demo licence.
        /// </summary>
        [Fact]
        public void Unsigned_licence_file_is_refused_and_the_demo_licence_takes_its_place()
        {
            var licenseFile = Path.Combine(fixture.Folder, "unsigned-license.xml");
            using (var stream = File.Create(licenseFile))
            {
                new XmlSerializer(typeof(LicenseSettings)).Serialize(stream,
                    new LicenseSettings { LicenseType = LicenseType.Full, ExpirationDate = DateTime.Today.AddYears(1) });
            }
            // CommandLine_LicenseFileName is static. The finally block puts the old value back so
            // that later tests in the collection are not affected.
            var previous = CommonUtils.CommandLine_LicenseFileName;
            CommonUtils.CommandLine_LicenseFileName = licenseFile;
            try
            {
                var configurationService = fixture.Get<IConfigurationService>();

                // Validation comes first, and GetLicenseInfo then returns the Demo licence that
                // took the refused one's place.
                Assert.Equal(LicenseValidationResult.licInvalidFormat, configurationService.LoadAndValidateLicense());
                Assert.Equal(LicenseType.Demo, configurationService.GetLicenseInfo().LicenseType);
            }
            finally
            {
                CommonUtils.CommandLine_LicenseFileName = previous;
            }
        }
    }
}
