// Plain stand-in for the Bing Maps WPF control, written for this project: reads "latitude,longitude[,altitude]"
// (invariant culture) into a Location.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Microsoft.Maps.MapControl.WPF.Design
{
    public class LocationConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            var parts = text.Split(',');
            var location = new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            if (parts.Length > 2)
            {
                location.Altitude = double.Parse(parts[2], CultureInfo.InvariantCulture);
            }

            return location;
        }
    }
}
