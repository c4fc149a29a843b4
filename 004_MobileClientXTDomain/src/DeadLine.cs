using System;
using System.ComponentModel;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Holds a deadline as an amount and a unit, and raises change notifications only when a value
    /// actually changes.
    /// </summary>
    public class DeadLine :  INotifyPropertyChanged
    {
        private DeadLineUnit unit;
        private double val;

        /// <summary>
        /// Typ der Eingabe: Tage, Wochen, Monate, Jahre oder Keine Eingabe
        /// </summary>
        public DeadLineUnit Unit
        {
            get { return unit; }
            set
            {
                if (unit != value)
                {
                    unit = value;
                    RaisePropertyChanged("Unit");
                }
            }
        }

        /// <summary>
        /// Wert für die eingegebene Frist
        /// </summary>
        public double Value
        {
            get { return val; }
            set
            {
                if (val != value)
                {
                    val = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Gibt true, wenn die Eingabe der Frist nicht verwendet werden soll, also wenn der Typ der Eingabe DeadLineUnit.dluNow ist
        /// </summary>
        public bool DeadLineEndsNow => unit == DeadLineUnit.dluNow;

        /// <summary>
        /// Rechnet die eingegebene Frist in Anzahl Tage um, dh 4 Wochen sind 28 Tage ...
        /// </summary>
        public double ConvertToDays => val * (unit == DeadLineUnit.dluWeeks ? 7 :
                                                unit == DeadLineUnit.dluMonths ? 30 :
                                                unit == DeadLineUnit.dluYears ? 365 : 1);

        public override string ToString()
        {
            // Now has no amount, so only its label is shown.
            if (unit == DeadLineUnit.dluNow)
            {
                return DeadLineUnitToString(unit);
            }

            return $"{val} {DeadLineUnitToString(unit)}";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Gibt den Typ (Tage, Monate, Wochen, Jahre) als Text zurück
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string DeadLineUnitToString(DeadLineUnit d)
        {
            switch (d)
            {
                case DeadLineUnit.dluDays: return "Tag(e)";
                case DeadLineUnit.dluMonths: return "Monat(e)";
                case DeadLineUnit.dluWeeks: return "Woche(n)";
                case DeadLineUnit.dluYears: return "Jahr(e)";
                case DeadLineUnit.dluNow: return "Heute";
            }
            // An unknown unit gives an empty label.
            return "";
        }

        /// <summary>
        /// Addiert die Frist zum angegebenen Datum. Die Uhrzeit wird dabei nicht berücksichtigt und auf Mitternacht gesetzt
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public DateTime AddDeadLineToDate(DateTime date)
        {
            // The time of day is dropped before the deadline is added, so the result always falls
            // at midnight.
            var d = new DateTime(date.Year, date.Month, date.Day);
            switch (Unit)
            {
                // Days and weeks keep fractions: 1.5 weeks adds 10.5 days, which puts the time
                // back to noon.
                case DeadLineUnit.dluDays: d = d.AddDays(Value);
                    break;
                case DeadLineUnit.dluWeeks: d = d.AddDays(Value * 7.0);
                    break;
                // Months and years truncate toward zero: 2.9 months adds 2 months. AddMonths
                // clamps to the month's end, so Jan 31 plus 1 month is Feb 28 or 29.
                case DeadLineUnit.dluMonths: d = d.AddMonths((int)Value);
                    break;
                // Now, and any other unit, leaves the date at midnight of the given day.
                case DeadLineUnit.dluYears: d = d.AddYears((int)Value);
                    break;
            }

            return d;
        }

        /// <summary>
        /// Setzt die Frist anhand der Differenz der beiden angegebenen Daten
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public void SetByDateDelta(DateTime startDate, DateTime endDate)
        {
            // Both dates are cut to the day first, so 23:00 to 01:00 the next day counts as 1 day.
            var st = new DateTime(startDate.Year, startDate.Month, startDate.Day);
            var ed = new DateTime(endDate.Year, endDate.Month, endDate.Day);
            var delta = ed - st;

            // An end date on or before the start date gives 0 days. Value is set before Unit, so
            // listeners on Value may still see the old unit.
            Value = (delta.Days > 0 ? delta.Days : 0);
            Unit = DeadLineUnit.dluDays;
        }
    }
}
