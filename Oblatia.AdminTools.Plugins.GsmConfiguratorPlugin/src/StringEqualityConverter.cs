using Avalonia.Data.Converters;
using System;
using System.Globalization;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    /// <summary>
    /// True when the value's text equals the parameter's text.
    /// </summary>
    public class StringEqualityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            string.Equals(System.Convert.ToString(value, CultureInfo.InvariantCulture), System.Convert.ToString(parameter, CultureInfo.InvariantCulture));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// True when the value's text equals one of the ';'-separated texts of the parameter.
    /// </summary>
    public class StringEqualAnyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (System.Convert.ToString(parameter) ?? "").Split(';').Contains(System.Convert.ToString(value, CultureInfo.InvariantCulture));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// True when the value's text equals none of the ';'-separated texts of the parameter.
    /// </summary>
    public class StringNotEqualAnyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(System.Convert.ToString(parameter) ?? "").Split(';').Contains(System.Convert.ToString(value, CultureInfo.InvariantCulture));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
