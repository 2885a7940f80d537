/*
 * Converts only index 6 of a TCP-UDP setup, as an unsigned 16-bit number in both directions.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

internal class TcpUdpSetupConverter : IDlmsStateConverterReaderWriter
{
	public string Parse(object input, int index, DataType dataType)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		// Reading also requires the UInt16 type; anything else, or text out of range such as
		// "70000", gives an empty string.
		if (index == 6 && dataType == DataType.UInt16 && ushort.TryParse(input.ToString(), out var val))
		{
			return val.ToString();
		}
		return "";
	}

	object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		// Writing ignores dataType and gives null when the index or the text does not fit.
		if (index == 6 && ushort.TryParse(input.ToString(), out var val))
		{
			return val;
		}
		return null;
	}
}
