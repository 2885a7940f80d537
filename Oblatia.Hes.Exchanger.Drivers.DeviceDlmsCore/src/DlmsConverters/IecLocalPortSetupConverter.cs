/*
 * Translates the protocol mode of a local port, at index 2 only, between Gurux OpticalProtocolMode
 * and the exchange-side IecLocalPortProtocol. The reader and the writer are inverse mappings: Net
 * corresponds to HDLC and Unknown to PLAIN. Other members, unparsable text or other indices give
 * an empty string when reading and null when writing.
 */
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal class IecLocalPortSetupConverter : IDlmsStateConverterReaderWriter
    {
        public string Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            if (index == 2)
            {
                if (Enum.TryParse(input.ToString(), out OpticalProtocolMode outputOutState))
                {
                    // Modes other than Net and Unknown have no exchange-side counterpart and
                    // render as an empty string.
                    return outputOutState switch
                    {
                        OpticalProtocolMode.Net => IecLocalPortProtocol.HDLC.ToString(),
                        OpticalProtocolMode.Unknown => IecLocalPortProtocol.PLAIN.ToString(),
                        _ => ""
                    };
                }
            }
            return "";
        }

        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            if (index == 2)
            {
                if (Enum.TryParse(input.ToString(), out IecLocalPortProtocol iec))
                {
                    // The switch result is boxed as object, so the last arm returns null for
                    // protocol members that have no device mode.
                    return iec switch
                    {
                        IecLocalPortProtocol.HDLC => OpticalProtocolMode.Net,
                        IecLocalPortProtocol.PLAIN => OpticalProtocolMode.Unknown,
                        _ => null
                    };
                }
            }
            return null;
        }
    }
}
