/*
 * Converts attribute index 2 of a register. Other indices give an empty string on reading and null
 * on writing. Reading returns ToString unchanged. Writing picks the target number type from the
 * reported dataType, so the same text can become a byte, an sbyte or a float.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS.Enums;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal class RegisterConverter : IDlmsStateConverterReaderWriter
    {
        public string Parse(object input, int index, DataType dataType = DataType.None)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            if (index == 2)
            {
                return input.ToString();
            }
            return "";
        }

        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            if (index == 2)
            {
                // Only UInt8, Int8 and Float32 are written. Text outside the type's range, or any
                // other data type, gives null: "300" fails as UInt8, while "-5" as Int8 returns
                // sbyte -5.
                switch (dataType)
                {
                    case DataType.UInt8:
                        if(byte.TryParse(input.ToString(), out byte valueUInt8))
                        {
                            return valueUInt8;
                        }
                        break;
                    case DataType.Int8:
                        if (sbyte.TryParse(input.ToString(), out sbyte valueInt8))
                        {
                            return valueInt8;
                        }
                        break;
                    default:
                        if(dataType == DataType.Float32 && float.TryParse(input.ToString(), out float valueFloat32))
                        {
                            return valueFloat32;
                        }
                        break;
                }
                return null;
            }
            return null;
        }
    }
}
