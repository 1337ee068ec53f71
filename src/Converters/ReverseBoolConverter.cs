using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Converters
{
    /// <summary>
    /// Shows a view while a flag is false, e.g. a check's introduction until the test starts.
    /// </summary>
    public class ReverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
