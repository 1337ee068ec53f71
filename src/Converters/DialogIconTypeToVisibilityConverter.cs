using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Converters
{
    /// <summary>
    /// Shows the dialog icon whose id is the parameter: 1 success, 2 info, 3 warning, 4 question,
    /// 5 error.
    /// </summary>
    public class DialogIconTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value?.ToString(), parameter?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
