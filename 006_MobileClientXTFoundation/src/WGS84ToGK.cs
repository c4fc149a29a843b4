/*
 * Converts one WGS84 latitude, longitude (degrees) and altitude (metres) into Gauss-Krüger
 * northing, easting and height on the Bessel ellipsoid, with all of the work done inside the
 * constructor. The steps share private fields and run in a fixed order: ellipsoid constants,
 * geocentric WGS84 x/y/z, the seven Helmert parameters chosen by name, the Helmert transformation
 * to Bessel x/y/z, then Bessel latitude, longitude and height, and last the meridian choice and
 * the Gauss-Krüger series. Callers read the public properties after construction.
 */
using System;

namespace MobileClientXT.Foundation
{
    public class WGS84ToGK
    {

        private double Lat;
        private double Lon;
        private double Alt;
        private string Meridian;
        private string GebietHelmi;

        /// <summary>
        /// Central meridian in degrees, set by MeridianUmrechnung and read by UmrechungGK.
        /// </summary>
        private int newMeridian;

        // Variablen für WGS-Ellipsoid
        private double xW;
        private double yW;
        private double zW;

        // Variablen für Bessel-Ellipsoid
        private double xB;
        private double yB;
        private double zB;

        // Latitude, Longitude, Altitude
        private double B;
        private double L;
        private double H;

        // Stammdaten Ellipsoide
        private double aW;
        private double bW;
        private double e2W;
        private double fW;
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
        /// Each step reads fields written by an earlier one, so the call order matters.
        /// EllipsoidKoordinaten needs aW and e2W from KonstanteParameter, and UmrechungGK needs B
        /// and L from VektorenETRS.
        /// </summary>
        public WGS84ToGK(double latitude, double longitude, double altitude, string bezugsmeridian, string helmerttransformationsArt)
        {
            // Alle Instanziierungen
            Lat = latitude;
            Lon = longitude;
            Alt = altitude;
            Meridian = bezugsmeridian;
            GebietHelmi = helmerttransformationsArt;

            KonstanteParameter();


            // Bestimmung ellipsoidische Vektoren bzgl. WGS-Datums
            EllipsoidKoordinaten();

            // Abfrage der Parameter für die verwendete Transformation
            ParameterHelmert(GebietHelmi);

            // Transformation nach Helmert
            Helmert();

            // Bestimmung geographischer Koordinaten bzgl. Bessel-Datums
            VektorenETRS();

            // Umrechnung auf Gauß-Krüger
            UmrechungGK();
        }

        /// <summary>
        /// Results are in metres. Hohe is set in VektorenETRS; the other properties are set at the
        /// end of UmrechungGK.
        /// </summary>
        public double Hochwert { get; set; }
        public double Rechtswert { get; set; }
        public double Hohe { get; set; }

        public int Bezugsmeridian { get; set; }

        private void KonstanteParameter()
        {
            //Ellipsoid Parameter WGS84
            aW = 6378137.0;
            bW = 6356752.3141;
            e2W = (Math.Pow(aW, 2.0) - Math.Pow(bW, 2.0)) / Math.Pow(aW, 2.0); //Quadrierte 1. numerische Exzentrizität
            fW = (aW - bW) / aW;  //Abplattung
            //Ellipsoid Parameter Bessel
            aB = 6377397.155;
            bB = 6356078.962;
            e2B = (aB * aB - bB * bB) / (aB * aB);  // Quadrierte 1. numerische Exzentrizität
        }

        //Datumskonstanten für die Transformation von WGS84 nach Bessel

        private void ParameterHelmert(string LandesParameter)
        {
            // Only these two strings set parameters. Any other text leaves all seven at 0, so
            // Helmert passes the WGS84 vector through unchanged. Translations are added in metres,
            // rotations are read as arc seconds, and m is read as parts per million.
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

                case "Österreich":
                    dx = -577.326;
                    dy = -90.129;
                    dz = -463.919;
                    ex = 5.137;
                    ey = 1.474;
                    ez = 5.297;
                    m = -2.423;

                    break;
            }
        }

        private void EllipsoidKoordinaten()
        {
            // Bestimmung ellipsoidische Vektoren bzgl. WGS84-Datums

            double W = aW / Math.Sqrt(1 - e2W * Math.Pow(Math.Sin(Lat / 180.0 * Math.PI), 2.0)); //Konstante

            // W is the prime vertical radius of curvature at Lat. At Lat 0 it equals aW, so with
            // Lon 0, xW becomes aW + Alt and yW and zW are 0. The z line scales W by bW²/aW²,
            // which equals 1 − e2W.
            xW = (W + Alt) * Math.Cos(Lat / 180.0 * Math.PI) * Math.Cos(Lon / 180.0 * Math.PI);
            yW = (W + Alt) * Math.Cos(Lat / 180.0 * Math.PI) * Math.Sin(Lon / 180.0 * Math.PI);
            zW = (W * bW * bW / (aW * aW) + Alt) * Math.Sin(Lat / 180.0 * Math.PI);
        }

        private void Helmert()
        {
            // Transformation nach Helmert

            double arg1 = (ex * Math.PI / 180.0) / 3600.0; // Umrechung von Bogensekunden in Bogenmaß - für errechnung mit x,y,z direkt nach Bessel
            double arg2 = (ey * Math.PI / 180.0) / 3600.0;
            double arg3 = (ez * Math.PI / 180.0) / 3600.0;
            // For example, m = -6.7 gives arg4 = 0.9999933.
            double arg4 = m * Math.Pow(10.0, -6.0) + 1.0; //Skalierung als Faktor 

            // Applies the small-angle rotation matrix to the WGS84 vector, with arg1, arg2 and
            // arg3 as the rotations about x, y and z.
            double Px = 1.0 * xW + arg3 * yW + -1.0 * arg2 * zW;
            double Py = -1.0 * arg3 * xW + 1.0 * yW + arg1 * zW;
            double Pz = arg2 * xW + -1.0 * arg1 * yW + 1.0 * zW;

            double vP1 = Px * arg4;
            double vP2 = Py * arg4;
            double vP3 = Pz * arg4;

            // The translation goes through the same matrix and scale, so xB = arg4 · (row 1 of the
            // matrix) · (xW + dx, yW + dy, zW + dz), and likewise for y and z.
            double vP4 = 1 * dx * arg4 + arg3 * dy * arg4 + -1 * arg2 * dz * arg4;
            double vP5 = -1 * arg3 * dx * arg4 + 1 * dy * arg4 + arg1 * dz * arg4;
            double vP6 = arg2 * dx * arg4 + -1 * arg1 * dy * arg4 + 1 * dz * arg4;

            xB = vP1 + vP4;
            yB = vP2 + vP5;
            zB = vP3 + vP6;
        }

        private void VektorenETRS()
        {
            // Bestimmung geographischer Koordinaten bzgl. Bessel-Datums

            double R = Math.Sqrt(xB * xB + yB * yB);

            // Näherungsformel für die Breite

            double θ1 = Math.Atan((zB * aB) / (R * bB));
            // R is the distance from the z axis. θ1 is an auxiliary angle taken from the axis
            // ratio, and θ2 corrects it to the Bessel latitude in one closed-form step, with no
            // iteration.
            double θ2 = Math.Atan((zB + e2B * aB * aB / bB * Math.Pow(Math.Sin(θ1), 3.0)) / (R - e2B * aB * Math.Pow(Math.Cos(θ1), 3.0)));

            // direkte Berechnung des bogens
            double lambda = Math.Atan(yB / xB);

            // Querkrümmungsradius
            double Nϕ = aB / Math.Sqrt(1.0 - e2B * Math.Pow(Math.Sin(θ2), 2.0));

            // Höhe über dem Referenzellipsoid

            double Ph2 = R / Math.Cos(θ2) - Nϕ;

            // Zuweisung Ausgabevariablen
            B = θ2 * 180.0 / Math.PI;
            L = lambda * 180.0 / Math.PI;
            H = Ph2;

            //Zuweisung globale Variable
            Hohe = H;
        }

        /// <summary>
        /// Any text other than the automatic-selection value is parsed by Convert.ToInt32, which
        /// throws for non-numeric text and so makes the constructor fail.
        /// </summary>
        private void MeridianUmrechnung()
        {
            // Abgleich Meridian mit Benutzereingabe
            if (Meridian == "Automatische Ermittlung")
            {
                // Automatische Meridianermittlung

                if (Math.Abs(L) - 6.0 < 1.5)
                {
                    // Each test checks whether |L| minus a meridian is below 1.5. So |L| under 7.5
                    // gives 6, under 10.5 gives 9, under 13.5 gives 12, and anything else gives
                    // 15. For example, L = 11.2 fails the first two tests (5.2 and 2.2) and gives
                    // 12.
                    newMeridian = 6;
                }
                else if (Math.Abs(L) - 9.0 < 1.5)
                {
                    newMeridian = 9;
                }
                else if (Math.Abs(L) - 12.0 < 1.5)
                {
                    newMeridian = 12;
                }
                else
                {
                    newMeridian = 15;
                }
            }
            else
            {
                // aktuelle Benutzereingabe verwenden
                newMeridian = Convert.ToInt32(Meridian);
            }
        }

        private void UmrechungGK()
        {

            // This must run first, because ΔL and the zone offset below both use newMeridian.
            MeridianUmrechnung();

            // Parameterberechnung auf Besselellipsoid

            double n = (aB - bB) / (aB + bB);
            // m0 and M1 to M4 are coefficients of a series in n that gives the meridian arc length
            // mB on the Bessel ellipsoid.
            double m0 = (aB + bB) / 2.0 * (1.0 + 1.0 / 4.0 * Math.Pow(n, 2.0) + 1.0 / 64.0 * Math.Pow(n, 4.0));
            double M1 = -3.0 / 2.0 * n + 9.0 / 16.0 * Math.Pow(n, 3.0) - 3.0 / 32.0 * Math.Pow(n, 5.0);
            double M2 = 15.0 / 16.0 * Math.Pow(n, 2.0) - 15.0 / 32.0 * Math.Pow(n, 4.0);
            double M3 = -35.0 / 48.0 * Math.Pow(n, 3.0) + 105.0 / 256.0 * Math.Pow(n, 5.0);
            double M4 = 315.0 / 512.0 * Math.Pow(n, 4.0);

            // Längenabweichung in Radianten
            double ΔL = (L - newMeridian) * (Math.PI / 180.0);

            // Breitenkreisbogen im Rad
            double B_rad = B / 180.0 * Math.PI;

            // Querkrümmungsradius
            double Nf = aB / Math.Sqrt(1.0 - e2B * Math.Pow(Math.Sin(B_rad), 2.0));

            // Tangens
            double tanB = Math.Tan(B_rad);

            // zweite numerische Exzentrizität
            double eDachQu = Math.Sqrt(aB * aB / (bB * bB) * e2B * Math.Pow(Math.Cos(B_rad), 2.0));

            //Meridianbogenlänge
            double mB = m0 * (B_rad + M1 * Math.Sin(2.0 * B_rad) + M2 * Math.Sin(4.0 * B_rad) + M3 * Math.Sin(6.0 * B_rad) + M4 * Math.Sin(8.0 * B_rad));

            // Berechnung Krümmungskorrektur
            double ah21 = tanB / 2.0 * Nf * Math.Pow(Math.Cos(B_rad), 2.0) * ΔL * ΔL;

            // Berechnung Korrekturglied 4. Ordnung
            double ah22 = tanB / 24.0 * Nf * Math.Pow(Math.Cos(B_rad), 4.0) * (5.0 - tanB * tanB + 9.0 * eDachQu * eDachQu + 4.0 * Math.Pow(eDachQu, 4.0)) * Math.Pow(ΔL, 4.0);

            // The northing is the meridian arc up to latitude B plus second- and fourth-order
            // terms in ΔL. On the central meridian ΔL is 0, so it equals mB.
            Hochwert = mB + ah21 + ah22;

            // Berechnung Rechtswert
            double bh1 = Nf * Math.Cos(B_rad) * ΔL;
            // bh1 + bh2 is the easting measured from the central meridian, before any offsets are
            // added.
            double bh2 = Nf / 6.0 * Math.Pow(Math.Cos(B_rad), 3.0) * (1.0 - tanB * tanB + eDachQu * eDachQu) * Math.Pow(ΔL, 3.0);

            // Adds 500000 plus (newMeridian / 3) million. With meridian 9 that is 500000 + 3 ·
            // 1000000, so a point on that meridian gets a Rechtswert of 3500000. The integer
            // division is exact for 6, 9, 12 and 15.
            Rechtswert = bh1 + bh2 + 500000.0 + (newMeridian / 3) * 1000000;
            Bezugsmeridian = newMeridian;
        }
    }
}
