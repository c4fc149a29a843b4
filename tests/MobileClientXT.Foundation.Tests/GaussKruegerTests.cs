using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Foundation.Tests
{
    public class GaussKruegerTests
    {
        // Berlin, Brandenburger Tor, WGS84 52.51628 N / 13.37770 E (1,4 Grad östlich des Meridians 12).
        // Erwartete Gauß-Krüger-Werte (DHDN, 4. Streifen) gerechnet mit PROJ cs2cs: +proj=tmerc +lon_0=12
        // +x_0=4500000 +ellps=bessel +towgs84=598.1,73.7,418.2,0.202,0.045,-2.455,6.7 -> R 4593626.62, H 5821242.72.
        private const double Latitude = 52.51628;
        private const double Longitude = 13.37770;

        [Fact]
        public void WGS84ToGKGivesReferenceValueAndGKToWGS84ReturnsToTheStart()
        {
            var gk = new WGS84ToGK(Latitude, Longitude, 0, "Automatische Ermittlung", "Deutschland Potsdamm 2001");

            Assert.Equal(12, gk.Bezugsmeridian);
            Assert.InRange(gk.Rechtswert, 4593626.62 - 0.1, 4593626.62 + 0.1);
            Assert.InRange(gk.Hochwert, 5821242.72 - 0.1, 5821242.72 + 0.1);

            // So ruft der Betriebe-Import (003 ImportProcessorBetriebe) die Umrechnung auf.
            var wgs = new GKToWGS84(gk.Hochwert, gk.Rechtswert, 0, "auto", "Deutschland Potsdamm 2001");

            // 1e-6 Grad sind etwa 0,1 m.
            Assert.InRange(wgs.Latitude, Latitude - 1e-6, Latitude + 1e-6);
            Assert.InRange(wgs.Longitude, Longitude - 1e-6, Longitude + 1e-6);
        }
    }
}
