using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Converters
{
    /// <summary>
    /// Shows the dialog button whose id is the parameter (1 OK, 2 Yes, 3 No, 4 Cancel) when the
    /// dialog's button type has it: type 2 asks Yes or No, any other type has OK.
    /// </summary>
    public class DialogButtonTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var button = parameter?.ToString();

            return value?.ToString() == "2" ? button == "2" || button == "3" : button == "1";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
