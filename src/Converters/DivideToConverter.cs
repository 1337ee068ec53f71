using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Converters
{
    /// <summary>
    /// Divides a size by the parameter, e.g. a screen width of 360 with "1.5" gives 240. The
    /// parameter is read in the invariant culture, whatever the app's language.
    /// </summary>
    public class DivideToConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / double.Parse(parameter.ToString(), CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
