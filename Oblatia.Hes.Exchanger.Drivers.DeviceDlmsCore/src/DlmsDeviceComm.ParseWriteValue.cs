/*
 * Converts a text value into the CLR object that a DLMS write expects for the attribute's data
 * type.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System;
using System.Runtime.CompilerServices;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
    {

        /// <summary>
        /// Each numeric type uses the matching Parse, which depends on the current culture and
        /// throws on malformed or out-of-range text. For example, "300" for UInt8 throws
        /// OverflowException. Bit and octet strings are returned unchanged, and Enum wraps a parsed
        /// byte in GXEnum. All other types, including Boolean, String and the date and time types,
        /// return null.
        /// </summary>
        static object ParseWriteValue(DataType dataType, string value)
        {
            switch (dataType)
            {
                case DataType.Float32:
                    return float.Parse(value);
                case DataType.Int16:
                    return short.Parse(value);
                case DataType.Int32:
                    return int.Parse(value);
                case DataType.Int64:
                    return long.Parse(value);
                case DataType.Int8:
                    return sbyte.Parse(value);
                case DataType.UInt16:
                    return ushort.Parse(value);
                case DataType.UInt32:
                    return uint.Parse(value);
                case DataType.UInt64:
                    return ulong.Parse(value);
                case DataType.UInt8:
                    return byte.Parse(value);
                case DataType.BitString:
                case DataType.OctetString:
                    return value;
                case DataType.Enum:
                    return new GXEnum(byte.Parse(value));
                case DataType.None:
                case DataType.Array:
                case DataType.Structure:
                case DataType.Bcd:
                case DataType.String:
                case DataType.Boolean:
                case DataType.CompactArray:
                case DataType.DateTime:
                case DataType.Date:
                case DataType.Time:
                default:
                    return null;
            }
        }
    }
}
