/*
 * Saves parameter values to Base64 text and restores them into the same list. SerializeValues has
 * WriteValue encode each value according to its editor's value type. DeserializeValues passes each
 * tag to GetValue, which reads the matching payload and stores the result on the parameter. Values
 * carry no names and are assigned by position, so DeserializeValues needs the same parameters in
 * the same order as when they were written. Integers take 4 bytes, doubles 8 and booleans 1;
 * strings take a ushort byte count followed by their UTF-8 bytes.
 */
using System.Collections.Generic;
using System.Text;
using Oblatia.AdminTools.DataModel.UILib;
using System;
using System.IO;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Packs a list of ParameterValue values into Base64 text and unpacks them again. Each value is one
    /// tag byte, its payload, and then an EOD byte.
    /// </summary>
    public static class ParameterValueDefaultSerializer
    {
        /// <summary>
        /// These numbers are the bytes written to the stream, so changing one breaks reading any
        /// text already saved.
        /// </summary>
        private enum Tags : byte
        {
            NULL = 0,
            INT64 = 1,
            DOUBLE = 2,
            BOOL = 3,
            STRING = 17,
            ARRAY = 161,
            EOD = 240,
            ERROR = 255
        }

        /// <summary>
        /// Any exception while writing discards everything written so far and returns the Base64 of
        /// no bytes, so a caller never receives a partial list.
        /// </summary>
        public static string SerializeValues(IReadOnlyList<ParameterValue> values)
        {
            try
            {
                // The stream starts at 2048 bytes and grows when the values need more.
                using var memStream = new MemoryStream(2048);
                using var bw = new BinaryWriter(memStream);
                for (int i = 0; i < values.Count; ++i)
                {
                    ParameterValue p = values[i];
                    WriteValue(bw, p);
                    bw.Write((byte)Tags.EOD);
                }

                // The stream's buffer can be longer than what was written. Only the bytes written
                // so far are encoded.
                return Convert.ToBase64String(memStream.GetBuffer().AsSpan(..(int)memStream.Position));
            }
            catch (Exception)
            {
                
            }

            
            return Convert.ToBase64String(Array.Empty<byte>());
        }

        /// <summary>
        /// A tag is always written first, followed by the payload that GetValue expects for that
        /// tag; only strings and arrays carry their own length.
        /// </summary>
        private static void WriteValue(BinaryWriter bw, ParameterValue p)
        {
            object value = p.Value;
            // The property pattern also matches a null p, so a missing parameter, a missing editor
            // or a null value each becomes a NULL tag with no payload.
            if (p is not { Editor: not null } || value is null)
            {
                bw.Write((byte)Tags.NULL);
                return;
            }

            EditorsTypes evt = p.Editor.EditorsType;
            EditorValueType vt = p.Editor.EditorValueType;
            // The `or` pattern applies only to vt, so this branch needs a ListBox editor together
            // with one of the three value types; other ListBox value types fall through to the
            // checks below.
            if (evt == EditorsTypes.ListBox && vt is EditorValueType.Int64 or EditorValueType.String or EditorValueType.Object)
            {
                bw.Write((byte)Tags.ARRAY);
                // A value that is not an object?[] still gets a count of 0, so the reader sees an
                // empty array.
                ushort len = 0;
                if (value is object?[] list)
                {
                    // GetValue reads the count back with ReadUInt16. Items inside the array have
                    // no EOD byte after them.
                    len = (ushort)list.Length;
                    bw.Write(len);
                    for (int j = 0; j < len; j++)
                    {
                        // Items of any type not handled below are written as a NULL tag, so the
                        // number of items still matches the count.
                        object? lValue = list[j];
                        if (lValue is null)
                            bw.Write((byte)Tags.NULL);
                        else if (lValue is long || lValue is int || lValue.GetType().IsEnum)
                        {
                            // Ints, longs and enums are written as 4 bytes through
                            // Convert.ToInt32. A long outside the Int32 range throws
                            // OverflowException, which SerializeValues catches, returning the
                            // empty encoding for the whole list. GetValue returns these items as
                            // int.
                            bw.Write((byte)Tags.INT64);
                            bw.Write(Convert.ToInt32(lValue));
                        }
                        else if (lValue is string str)
                        {
                            bw.Write((byte)Tags.STRING);
                            byte[] bytes = Encoding.UTF8.GetBytes(str);
                            bw.Write((ushort)bytes.Length);
                            bw.Write(bytes);
                        }
                        else bw.Write((byte)Tags.NULL);
                    }
                    return;
                }

                bw.Write(len); // write 0
                return;
            }
            else if (vt == EditorValueType.Boolean)
            {
                bw.Write((byte)Tags.BOOL);
                // Any value that is not a bool is stored as false.
                if (value is bool boolean)
                {
                    bw.Write(boolean);
                    return;
                }

                bw.Write(false);
                return;
            }
            else if (vt == EditorValueType.Double)
            {
                bw.Write((byte)Tags.DOUBLE);
                // The tag has already been written, so the catch writes 0d to keep exactly 8
                // payload bytes after it.
                try
                {
                    // Text is parsed with the current culture, and text that fails to parse
                    // becomes 0. For example, "2.5" under a culture that uses '.' as its decimal
                    // separator gives 2.5.
                    if (value is string strValue)
                    {
                        value = 0;
                        if (double.TryParse(strValue, out double valueDouble))
                            value = valueDouble;
                    }

                    bw.Write(Convert.ToDouble(value));
                }
                catch
                {
                    bw.Write(0d);
                }

                return;
            }
            else if (vt == EditorValueType.Int64)
            {
                bw.Write((byte)Tags.INT64);
                try
                {
                    // int.TryParse turns "42" into 42, while "42.7" or a number beyond the Int32
                    // range gives 0. Non-text values that Convert.ToInt32 rejects also become 0
                    // through the catch.
                    if (value is string strValue)
                    {
                        value = 0;
                        if (int.TryParse(strValue, out int valueInt))
                            value = valueInt;
                    }

                    bw.Write(Convert.ToInt32(value));
                }
                catch
                {
                    bw.Write(0);
                }

                return;
            }
            else if (vt == EditorValueType.String)
            {
                bw.Write((byte)Tags.STRING);
                // A value that is not a string keeps the STRING tag but gets a zero length.
                if (value is string strValue)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(strValue);
                    bw.Write((ushort)bytes.Length);
                    bw.Write(bytes);
                }
                else bw.Write((ushort)0);

                return;
            }
            else if (vt == EditorValueType.DateTime)
            {
                // Dates are written under the STRING tag. GetValue turns them back into dates only
                // when the parameter's editor is DateTime.
                bw.Write((byte)Tags.STRING);
                if (value is string strValue)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(strValue);
                    bw.Write((ushort)bytes.Length);
                    bw.Write(bytes);
                    return;
                }
                if (value is DateTime dtValue)
                {
                    // ToString and the TryParse in GetValue both use the current culture. Text
                    // written under another culture may fail to parse and is then returned as the
                    // raw string.
                    var str = dtValue.ToString() ?? "";

                    byte[] bytes = Encoding.UTF8.GetBytes(str);
                    bw.Write((ushort)bytes.Length);
                    bw.Write(bytes);
                    return;
                }
                if (value is DateTimeOffset dtoValue)
                {
                    // The text ends with the offset, such as "+03:00" or "-05:00". GetValue uses its
                    // sign to choose DateTimeOffset parsing.
                    var str = dtoValue.ToString() ?? "";

                    byte[] bytes = Encoding.UTF8.GetBytes(str);
                    bw.Write((ushort)bytes.Length);
                    bw.Write(bytes);
                    return;
                }

                // Any other type writes a zero length, which GetValue reads back as text, not as a
                // date.
                bw.Write((ushort)0);
                return;
            }

            // Value types that are not handled above are written as NULL, so they read back as
            // null.
            bw.Write((byte)Tags.NULL);
        }

        /// <summary>
        /// Invalid Base64 makes FromBase64String throw before any parameter changes. If the text
        /// holds fewer values than the list, the ReadByte for the next tag throws
        /// EndOfStreamException, which is not caught here.
        /// </summary>
        public static void DeserializeValues(IReadOnlyList<ParameterValue> values, string data)
        {
            using var ms = new MemoryStream(Convert.FromBase64String(data));
            using var br = new BinaryReader(ms);
            for (int i = 0; i < values.Count; ++i)
            {
                var tag = (Tags)br.ReadByte();
                ParameterValue par = values[i];
                // Normally the loop runs once: one value, then the EOD tag ends it. The position
                // check skips decoding when the tag was the last byte.
                while (tag != Tags.EOD && ms.Position < ms.Length)
                {
                    try
                    {
                        // Value is set before ValueUpdated is raised, so handlers already see the
                        // new value; each call passes a new ParameterValueUpdatedArg.
                        par.Value = GetValue(tag, par, br);
                        par.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), par);  
                    }
                    catch (Exception)
                    {
                        // The value is read; its EOD is read too, so the next parameter starts
                        // at its own tag.
                        br.ReadByte();
                        break;
                    }
                    tag = (Tags)br.ReadByte();
                }
            }
        }

        /// <summary>
        /// Reads the payload for one tag and returns it boxed. The parameter is used only to decide
        /// whether strings become dates.
        /// </summary>
        private static object GetValue(Tags tag, ParameterValue value, BinaryReader br)
        {
            switch (tag)
            {
                case Tags.NULL: return null!;
                // Returns an int, not a long, to match the 4 bytes that WriteValue writes.
                case Tags.INT64: return br.ReadInt32();
                case Tags.DOUBLE: return br.ReadDouble();
                case Tags.BOOL: return br.ReadBoolean();
                case Tags.STRING:
                    {
                        ushort slen = br.ReadUInt16();
                        if (slen > 0)
                        {
                            var str = Encoding.UTF8.GetString(br.ReadBytes(slen));
                            if (value.Editor is { EditorValueType: EditorValueType.DateTime })
                            {
                                // A '+' anywhere, or a '-' six characters from the end with a ':'
                                // three from the end, selects DateTimeOffset parsing. A failed
                                // parse in either branch falls through and returns the raw string.
                                if (str.Contains('+') || str.Length > 6 && str[^6] == '-' && str[^3] == ':') //DateTimeOffset: +03:00 or -05:00
                                {
                                    if (DateTimeOffset.TryParse(str, out var rezDateOffset))
                                        return rezDateOffset;
                                }
                                else
                                {
                                    if (DateTime.TryParse(str, out var rezDate))
                                        return rezDate;
                                }
                            }

                            return str;
                        }

                        // A zero length returns without reading any further bytes.
                        return "";
                    }
                case Tags.ARRAY:
                    ushort arrLen = br.ReadUInt16();
                    // Each item is read with its own tag and with no EOD between items, matching
                    // the array writer. A DateTime editor also turns string items into dates here.
                    var items = new object[arrLen];
                    for (int arr = 0; arr < arrLen; arr++)
                    {
                        object listValue = GetValue((Tags)br.ReadByte(), value, br);
                        items[arr] = listValue;
                    }

                    return items;
                // Any other tag, ERROR included, returns null and reads nothing more.
                default: return null!;
            }
        }
    }
}
