/*
 * Converts HDLC setup attributes between device values and text by attribute index. Index 2 is a
 * communication speed held as the Gurux CommSpeed enum, and indices 7 to 9 are 16-bit unsigned
 * numbers. When nothing matches, the reader returns an empty string and the writer returns null.
 */
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;
using System;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal class IecHdlcSetupConverter : IDlmsStateConverterReaderWriter
    {
        public string Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            switch (index)
            {
                case 2:
                    // Any "Baudrate" in the text is shortened to "Baud" before the name is matched
                    // against CommSpeed, so both spellings reach the same member.
                    if (input != null && input.ToString() != null && Enum.TryParse(input.ToString()
                        .Replace("Baudrate","Baud"), out CommSpeed speed))
                    {
                        return speed.ToString();
                    }
                break;
                case 7:
                case 8:
                case 9:
                    // Indices 7 to 9 are rendered only when the caller reports UInt16. Any other
                    // data type falls through to the empty string.
                    if (dataType == DataType.UInt16)
                    {
                        if (ushort.TryParse(input.ToString(), out ushort value))
                        {
                            return value.ToString();
                        }
                    }
                    break;
            }
            return "";
        }
        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            switch (index)
            {
                case 2:
                    // Unlike the reader, the writer does no "Baudrate" rewrite, so the text must
                    // already be a CommSpeed name or number.
                    if (Enum.TryParse(input.ToString(), out CommSpeed speed))
                    {
                        return speed;
                    }
                    break;
                case 7:
                case 8:
                case 9:
                    // The writer parses indices 7 to 9 as ushort whatever the dataType. Text
                    // outside 0 to 65535 gives null.
                    if (ushort.TryParse(input.ToString(), out ushort value))
                    {
                        return value;
                    }
                    break;
            }
            return null;
        }
    }
}
