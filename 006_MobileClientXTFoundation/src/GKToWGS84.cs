using System;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Umkehrung von WGS84ToGK: Gauß-Krüger (Bessel) -> geographische Koordinaten bzgl. WGS84.
    /// </summary>
    public class GKToWGS84
    {

        private double Hoch;
        private double Rechts;
        private double Alt;
        private string Meridian;
        private string GebietHelmi;

        private int newMeridian;

        // Variablen für WGS-Ellipsoid
        private double xW;
        private double yW;
        private double zW;

        // Variablen für Bessel-Ellipsoid
        private double xB;
        private double yB;
        private double zB;

        // Latitude, Longitude bzgl. Bessel (Grad)
        private double B;
        private double L;

        // Stammdaten Ellipsoide
        private double aW;
        private double bW;
        private double e2W;
        private double aB;
        private double bB;
        private double e2B;

        // Parameter für Helmerttransformation (7 Parameter)
        private double dx;
        private double dy;
        private double dz;
        private double ex;
        private double ey;
        private double ez;
        private double m;

        /// <summary>
        /// Rechenweg in umgekehrter Reihenfolge zu WGS84ToGK: Konstanten, Bezugsmeridian,
        /// Gauß-Krüger -> Bessel geographisch, Bessel kartesisch, inverse Helmerttransformation,
        /// WGS84 geographisch. Die Höhe gilt als Höhe über dem Bessel-Ellipsoid.
        /// </summary>
        public GKToWGS84(double hochwert, double rechtswert, double altitude, string bezugsmeridian, string helmerttransformationsArt)
        {
            // Alle Instanziierungen
            Hoch = hochwert;
            Rechts = rechtswert;
            Alt = altitude;
            Meridian = bezugsmeridian;
            GebietHelmi = helmerttransformationsArt;

            KonstanteParameter();

            // Bezugsmeridian aus Rechtswert oder Benutzereingabe
            MeridianUmrechnung();

            // Umrechnung Gauß-Krüger -> geographische Koordinaten bzgl. Bessel
            UmrechnungGK();

            // Bestimmung ellipsoidische Vektoren bzgl. Bessel-Datums
            EllipsoidKoordinaten();

            // Abfrage der Parameter für die verwendete Transformation
            ParameterHelmert(GebietHelmi);

            // inverse Transformation nach Helmert
            Helmert();

            // Bestimmung geographischer Koordinaten bzgl. WGS84-Datums
            VektorenWGS();
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        private void KonstanteParameter()
        {
            //Ellipsoid Parameter WGS84
            aW = 6378137.0;
            bW = 6356752.3141;
            e2W = (Math.Pow(aW, 2.0) - Math.Pow(bW, 2.0)) / Math.Pow(aW, 2.0); //Quadrierte 1. numerische Exzentrizität
            //Ellipsoid Parameter Bessel
            aB = 6377397.155;
            bB = 6356078.962;
            e2B = (aB * aB - bB * bB) / (aB * aB);  // Quadrierte 1. numerische Exzentrizität
        }

        //Datumskonstanten wie in WGS84ToGK (dort WGS84 -> Bessel, hier rückwärts angewendet)

        private void ParameterHelmert(string LandesParameter)
        {
            // Jeder andere Text lässt alle Parameter 0: der Vektor bleibt unverändert.
            switch (LandesParameter)
            {
                case "Deutschland Potsdamm 2001":
                    dx = -598.1;
                    dy = -73.7;
                    dz = -418.2;
                    ex = 0.202;
                    ey = 0.045;
                    ez = -2.455;
                    m = -6.7;

                    break;
            }
        }

        private void MeridianUmrechnung()
        {
            if (Meridian == "auto")
            {
                // Kennziffer vor den 6 Stellen des Rechtswerts = Meridian / 3, z.B. 4 500 000 -> 12°
                newMeridian = (int)Math.Floor(Rechts / 1000000.0) * 3;
            }
            else
            {
                // aktuelle Benutzereingabe verwenden
                newMeridian = Convert.ToInt32(Meridian);
            }
        }

        /// <summary>
        /// Fußpunktbreite aus dem Hochwert, dann Reihenentwicklung in y (Abstand vom Meridian).
        /// </summary>
        private void UmrechnungGK()
        {
            // Parameterberechnung auf Besselellipsoid (wie WGS84ToGK)
            double n = (aB - bB) / (aB + bB);
            double m0 = (aB + bB) / 2.0 * (1.0 + 1.0 / 4.0 * Math.Pow(n, 2.0) + 1.0 / 64.0 * Math.Pow(n, 4.0));

            // Koeffizienten der Fußpunktbreite
            double N1 = 3.0 / 2.0 * n - 27.0 / 32.0 * Math.Pow(n, 3.0) + 269.0 / 512.0 * Math.Pow(n, 5.0);
            double N2 = 21.0 / 16.0 * Math.Pow(n, 2.0) - 55.0 / 32.0 * Math.Pow(n, 4.0);
            double N3 = 151.0 / 96.0 * Math.Pow(n, 3.0) - 417.0 / 128.0 * Math.Pow(n, 5.0);
            double N4 = 1097.0 / 512.0 * Math.Pow(n, 4.0);

            double sigma = Hoch / m0;
            double Bf = sigma + N1 * Math.Sin(2.0 * sigma) + N2 * Math.Sin(4.0 * sigma) + N3 * Math.Sin(6.0 * sigma) + N4 * Math.Sin(8.0 * sigma);

            // Querkrümmungsradius, Tangens, zweite numerische Exzentrizität im Fußpunkt
            double Nf = aB / Math.Sqrt(1.0 - e2B * Math.Pow(Math.Sin(Bf), 2.0));
            double tf = Math.Tan(Bf);
            double etaQu = aB * aB / (bB * bB) * e2B * Math.Pow(Math.Cos(Bf), 2.0);

            // Abstand vom Bezugsmeridian ohne Kennziffer und 500 km Zuschlag
            double y = Rechts - (newMeridian / 3) * 1000000 - 500000.0;
            double yN = y / Nf;

            double B_rad = Bf
                + tf / 2.0 * (-1.0 - etaQu) * Math.Pow(yN, 2.0)
                + tf / 24.0 * (5.0 + 3.0 * tf * tf + 6.0 * etaQu - 6.0 * tf * tf * etaQu - 3.0 * etaQu * etaQu - 9.0 * tf * tf * etaQu * etaQu) * Math.Pow(yN, 4.0);

            double ΔL = yN / Math.Cos(Bf)
                + (-1.0 - 2.0 * tf * tf - etaQu) / (6.0 * Math.Cos(Bf)) * Math.Pow(yN, 3.0)
                + (5.0 + 28.0 * tf * tf + 24.0 * Math.Pow(tf, 4.0) + 6.0 * etaQu + 8.0 * tf * tf * etaQu) / (120.0 * Math.Cos(Bf)) * Math.Pow(yN, 5.0);

            B = B_rad * 180.0 / Math.PI;
            L = newMeridian + ΔL * 180.0 / Math.PI;
        }

        private void EllipsoidKoordinaten()
        {
            // Bestimmung ellipsoidische Vektoren bzgl. Bessel-Datums

            double W = aB / Math.Sqrt(1 - e2B * Math.Pow(Math.Sin(B / 180.0 * Math.PI), 2.0)); //Konstante

            xB = (W + Alt) * Math.Cos(B / 180.0 * Math.PI) * Math.Cos(L / 180.0 * Math.PI);
            yB = (W + Alt) * Math.Cos(B / 180.0 * Math.PI) * Math.Sin(L / 180.0 * Math.PI);
            zB = (W * bB * bB / (aB * aB) + Alt) * Math.Sin(B / 180.0 * Math.PI);
        }

        /// <summary>
        /// Umkehrung von WGS84ToGK.Helmert (Bessel = Maßstab * Drehung * (WGS + Verschiebung)):
        /// durch den Maßstab teilen, mit der transponierten Drehmatrix drehen (kleine Winkel),
        /// Verschiebung abziehen.
        /// </summary>
        private void Helmert()
        {
            double arg1 = (ex * Math.PI / 180.0) / 3600.0; // Umrechung von Bogensekunden in Bogenmaß
            double arg2 = (ey * Math.PI / 180.0) / 3600.0;
            double arg3 = (ez * Math.PI / 180.0) / 3600.0;
            double arg4 = m * Math.Pow(10.0, -6.0) + 1.0; //Skalierung als Faktor 

            double Px = xB / arg4;
            double Py = yB / arg4;
            double Pz = zB / arg4;

            xW = 1.0 * Px + -1.0 * arg3 * Py + arg2 * Pz - dx;
            yW = arg3 * Px + 1.0 * Py + -1.0 * arg1 * Pz - dy;
            zW = -1.0 * arg2 * Px + arg1 * Py + 1.0 * Pz - dz;
        }

        private void VektorenWGS()
        {
            // Bestimmung geographischer Koordinaten bzgl. WGS84-Datums

            double R = Math.Sqrt(xW * xW + yW * yW);

            // Näherungsformel für die Breite
            double θ1 = Math.Atan((zW * aW) / (R * bW));
            double θ2 = Math.Atan((zW + e2W * aW * aW / bW * Math.Pow(Math.Sin(θ1), 3.0)) / (R - e2W * aW * Math.Pow(Math.Cos(θ1), 3.0)));

            double lambda = Math.Atan2(yW, xW);

            // Zuweisung Ausgabevariablen
            Latitude = θ2 * 180.0 / Math.PI;
            Longitude = lambda * 180.0 / Math.PI;
        }
    }
}
