/*
 * Binding converter that yields true when the bound string contains any of the semicolon-separated
 * substrings in the parameter. For example, the value "LTE-M" with the parameter "GSM;LTE" gives
 * true. An empty segment, such as the one in "GSM;", matches every string.
 */
using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Globalization;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
	public class StringContainsAnyConverter : IValueConverter
	{
		public static readonly StringContainsAnyConverter Instance = new StringContainsAnyConverter();

		public object Convert(object value, Type targetType, object parameter,
#nullable disable
			CultureInfo culture)
#nullable enable
		{
			if (value is string && parameter is string && targetType.IsAssignableTo(typeof(bool)))
			{
				return (System.Convert.ToString(parameter)?.Split(';') ?? new string[0]).Any(str => System.Convert.ToString(value)!.Contains(str));
			}

			// Any other input types, or a target that cannot take a bool, produce a binding error
			// instead of a value.
			return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
		}

		public object ConvertBack(object value, Type targetType, object parameter,
#nullable disable
			CultureInfo culture)
#nullable enable
		{
			throw new NotSupportedException();
		}
	}
}
