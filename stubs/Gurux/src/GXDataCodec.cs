// Stand-in for the Gurux DLMS library (not served here): A-XDR encoding and decoding of COSEM data.
using System.Collections;
using System.Text;
using Gurux.DLMS.Enums;

namespace Gurux.DLMS
{
    internal static class GXDataCodec
    {
        internal static void SetLength(GXByteBuffer bb, int length)
        {
            if (length < 0x80) bb.SetUInt8((byte)length);
            else if (length < 0x100) { bb.SetUInt8(0x81); bb.SetUInt8((byte)length); }
            else if (length < 0x10000) { bb.SetUInt8(0x82); bb.SetUInt16((ushort)length); }
            else { bb.SetUInt8(0x84); bb.SetUInt32((uint)length); }
        }

        internal static int GetLength(GXByteBuffer bb)
        {
            int b = bb.GetUInt8();
            if (b < 0x80) return b;
            int n = b & 0x7F, v = 0;
            for (int i = 0; i < n; ++i) v = (v << 8) | bb.GetUInt8();
            return v;
        }

        /// <summary>The A-XDR type a .NET value is written as when no type is given.</summary>
        internal static DataType TypeOf(object value) => value switch
        {
            null => DataType.None,
            bool => DataType.Boolean,
            sbyte => DataType.Int8,
            byte => DataType.UInt8,
            short => DataType.Int16,
            ushort => DataType.UInt16,
            int => DataType.Int32,
            uint => DataType.UInt32,
            long => DataType.Int64,
            ulong => DataType.UInt64,
            float => DataType.Float32,
            double => DataType.Float64,
            string => DataType.String,
            byte[] => DataType.OctetString,
            GXByteBuffer => DataType.OctetString,
            GXDateTime => DataType.OctetString,
            GXEnum => DataType.Enum,
            Enum => DataType.Enum,
            GXBitString => DataType.BitString,
            GXStructure => DataType.Structure,
            IEnumerable => DataType.Array,
            _ => throw new ArgumentException("Cannot encode " + value.GetType())
        };

        /// <summary>Writes tag and content. DataType.None takes the type from the value.</summary>
        internal static void SetData(GXByteBuffer bb, DataType type, object value)
        {
            if (type == DataType.None) type = TypeOf(value);
            if (value == null && type != DataType.Structure && type != DataType.Array && type != DataType.OctetString && type != DataType.String)
            {
                bb.SetUInt8(0);
                return;
            }
            bb.SetUInt8((byte)type);
            switch (type)
            {
                case DataType.None: return;
                case DataType.Boolean: bb.SetUInt8(Convert.ToBoolean(value) ? (byte)1 : (byte)0); break;
                case DataType.Int8: bb.SetInt8(Convert.ToSByte(Num(value))); break;
                case DataType.UInt8: bb.SetUInt8(Convert.ToByte(Num(value))); break;
                case DataType.Enum: bb.SetUInt8(value is GXEnum e ? e.Value : Convert.ToByte(Num(value))); break;
                case DataType.Int16: bb.SetInt16(Convert.ToInt16(Num(value))); break;
                case DataType.UInt16: bb.SetUInt16(Convert.ToUInt16(Num(value))); break;
                case DataType.Int32: bb.SetInt32(Convert.ToInt32(Num(value))); break;
                case DataType.UInt32: bb.SetUInt32(Convert.ToUInt32(Num(value))); break;
                case DataType.Int64: bb.SetInt64(Convert.ToInt64(Num(value))); break;
                case DataType.UInt64: bb.SetUInt64(Convert.ToUInt64(Num(value))); break;
                case DataType.Float32: bb.SetFloat(Convert.ToSingle(Num(value))); break;
                case DataType.Float64: bb.SetDouble(Convert.ToDouble(Num(value))); break;
                case DataType.Bcd: bb.SetUInt8(Convert.ToByte(Num(value))); break;
                case DataType.OctetString:
                    {
                        byte[] b = value switch
                        {
                            null => System.Array.Empty<byte>(),
                            byte[] x => x,
                            GXByteBuffer x => x.Data,
                            GXDateTime dt => DateBytes(dt),
                            string s => Encoding.ASCII.GetBytes(s),
                            _ => GXCommonCore.GetAsByteArray(value)
                        };
                        SetLength(bb, b.Length);
                        bb.Set(b);
                        break;
                    }
                case DataType.String:
                case DataType.StringUTF8:
                    {
                        byte[] b = value is byte[] x ? x : (type == DataType.String ? Encoding.ASCII : Encoding.UTF8).GetBytes(Convert.ToString(value) ?? "");
                        SetLength(bb, b.Length);
                        bb.Set(b);
                        break;
                    }
                case DataType.BitString:
                    {
                        string bits = value is GXBitString gb ? gb.Value : Convert.ToString(value) ?? "";
                        SetLength(bb, bits.Length);
                        for (int i = 0; i < bits.Length; i += 8)
                        {
                            byte v = 0;
                            for (int j = 0; j < 8; ++j) if (i + j < bits.Length && bits[i + j] == '1') v |= (byte)(0x80 >> j);
                            bb.SetUInt8(v);
                        }
                        break;
                    }
                case DataType.DateTime: GXDateTimeCodec.WriteDateTime(bb, AsDateTime(value)); break;
                case DataType.Date: GXDateTimeCodec.WriteDate(bb, AsDateTime(value)); break;
                case DataType.Time: GXDateTimeCodec.WriteTime(bb, AsDateTime(value)); break;
                case DataType.Structure:
                case DataType.Array:
                    {
                        var items = value == null ? new List<object>() : ((IEnumerable)value).Cast<object>().ToList();
                        SetLength(bb, items.Count);
                        foreach (var it in items) SetData(bb, DataType.None, it);
                        break;
                    }
                default: throw new ArgumentException("Unsupported data type " + type);
            }
        }

        private static object Num(object value) => value switch
        {
            GXEnum e => e.Value,
            Enum en => Convert.ToInt64(en),
            string s when s.Length == 0 => 0,
            _ => value
        };

        private static byte[] DateBytes(GXDateTime dt)
        {
            var t = new GXByteBuffer();
            if (dt is GXDate) GXDateTimeCodec.WriteDate(t, dt);
            else if (dt is GXTime) GXDateTimeCodec.WriteTime(t, dt);
            else GXDateTimeCodec.WriteDateTime(t, dt);
            return t.Data;
        }

        internal static GXDateTime AsDateTime(object value) => value switch
        {
            GXDateTime g => g,
            DateTime d => new GXDateTime(d),
            DateTimeOffset o => new GXDateTime(o),
            byte[] b when b.Length == 12 => GXDateTimeCodec.ReadDateTime(new GXByteBuffer(b)),
            string s => new GXDateTime(DateTime.Parse(s)),
            _ => throw new ArgumentException("Not a date-time: " + value)
        };

        /// <summary>Reads one tagged value; the tag goes to type.</summary>
        internal static object GetData(GXByteBuffer bb, out DataType type)
        {
            type = (DataType)bb.GetUInt8();
            return GetValue(bb, type);
        }

        internal static object GetData(GXByteBuffer bb) => GetData(bb, out _);

        internal static object GetValue(GXByteBuffer bb, DataType type)
        {
            switch (type)
            {
                case DataType.None: return null;
                case DataType.Array:
                    {
                        int n = GetLength(bb);
                        var a = new GXArray();
                        for (int i = 0; i < n; ++i) a.Add(GetData(bb));
                        return a;
                    }
                case DataType.Structure:
                    {
                        int n = GetLength(bb);
                        var s = new GXStructure();
                        for (int i = 0; i < n; ++i) s.Add(GetData(bb));
                        return s;
                    }
                case DataType.Boolean: return bb.GetUInt8() != 0;
                case DataType.BitString:
                    {
                        int bits = GetLength(bb);
                        var sb = new StringBuilder(bits);
                        byte[] raw = bb.GetBytes((bits + 7) / 8);
                        for (int i = 0; i < bits; ++i) sb.Append((raw[i / 8] & (0x80 >> (i % 8))) != 0 ? '1' : '0');
                        return new GXBitString(sb.ToString());
                    }
                case DataType.Int32: return bb.GetInt32();
                case DataType.UInt32: return bb.GetUInt32();
                case DataType.OctetString: return bb.GetBytes(GetLength(bb));
                case DataType.String: return Encoding.ASCII.GetString(bb.GetBytes(GetLength(bb)));
                case DataType.StringUTF8: return Encoding.UTF8.GetString(bb.GetBytes(GetLength(bb)));
                case DataType.Bcd: return bb.GetUInt8();
                case DataType.Int8: return bb.GetInt8();
                case DataType.Int16: return bb.GetInt16();
                case DataType.UInt8: return bb.GetUInt8();
                case DataType.UInt16: return bb.GetUInt16();
                case DataType.Int64: return bb.GetInt64();
                case DataType.UInt64: return bb.GetUInt64();
                case DataType.Enum: return new GXEnum(bb.GetUInt8());
                case DataType.Float32: return bb.GetFloat();
                case DataType.Float64: return bb.GetDouble();
                case DataType.DateTime: return GXDateTimeCodec.ReadDateTime(bb);
                case DataType.Date: return GXDateTimeCodec.ReadDate(bb);
                case DataType.Time: return GXDateTimeCodec.ReadTime(bb);
                // Tags not listed here throw, compact arrays among them, while the Gurux library
                // decodes compact arrays.
                default: throw new ArgumentException("Unsupported data type tag " + (int)type);
            }
        }

        /// <summary>Turns a raw decoded value into the form a UI data type asks for (octet strings to dates or text).</summary>
        internal static object ChangeType(object value, DataType type)
        {
            if (value == null || type == DataType.None) return value;
            if (value is byte[] b)
            {
                switch (type)
                {
                    case DataType.DateTime: return b.Length == 12 ? GXDateTimeCodec.ReadDateTime(new GXByteBuffer(b)) : value;
                    case DataType.Date: return b.Length >= 5 ? GXDateTimeCodec.ReadDate(new GXByteBuffer(b)) : value;
                    case DataType.Time: return b.Length >= 4 ? GXDateTimeCodec.ReadTime(new GXByteBuffer(b)) : value;
                    case DataType.String: return Encoding.ASCII.GetString(b);
                    case DataType.StringUTF8: return Encoding.UTF8.GetString(b);
                    case DataType.OctetString: return b;
                    case DataType.Array:
                    case DataType.Structure:
                    case DataType.BitString:
                        return value;
                    default:
                        return GetValue(new GXByteBuffer(b), type);
                }
            }
            return value;
        }
    }
}
