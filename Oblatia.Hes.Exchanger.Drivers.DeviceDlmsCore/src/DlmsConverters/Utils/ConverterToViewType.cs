using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters.Utils;

/// <summary>
/// converter from source data type to view data type
/// </summary>
internal static class ConverterToViewType
{
    /// <summary>
    /// converter from source data type to view data type
    /// </summary>
    /// <param name="sourceType">
    /// data type of incoming value
    /// </param>
    /// <param name="val">
    /// data value if comming
    /// </param>
    /// <param name="extended">
    /// additional information for parse
    /// </param>
    internal static string ConvertToString(DataType sourceType, object? val, Dictionary<string, string>? extended)
    {
        // Every branch that cannot produce text falls through to the exception after the switch,
        // so a type mismatch or a null value is never returned as an empty string.
        switch (sourceType)
        {
            //if attribute of type GXByteBuffer into string
            case DataType.OctetString:
                // Octet strings are decoded as UTF-8 and embedded NUL bytes are stripped, so
                // fixed-width fields padded with zeros come out without trailing "\0".
                if (val is Gurux.DLMS.GXByteBuffer buffer)
                    return System.Text.Encoding.UTF8.GetString(buffer.Data).Replace("\0", "");
                if (val is byte[] bytes)
                    return System.Text.Encoding.UTF8.GetString(bytes).Replace("\0", "");
                break;
            
            //points to type GXArray - arrays of the form "1.1.1.1.255"
            case DataType.Array:
                // Elements are joined with dots, e.g. an array 1,1,1,1,255 becomes "1.1.1.1.255".
                if (val is Gurux.DLMS.GXArray array)
                    return string.Join(".", array.ToArray());
                break;
            
            case DataType.DateTime:
                DateTime dateval ;
                // A DateTime is shown by its short date pattern only, so the time of day is
                // dropped and the text depends on the current culture.
                if (val is DateTime)
                    return ((DateTime)val).ToString("d");
                if (val is DateTimeOffset)
                    return ((DateTimeOffset)val).ToString();
                // Any other value is accepted only if its text parses as a date, and that text is
                // returned unchanged rather than reformatted.
                if (val != null && (val.ToString() != null && DateTime.TryParse(val.ToString(), out dateval)))
                    return val.ToString()!;
                break;
            
            default:
                // Null, empty and whitespace-only values are all rejected here and end in the
                // exception below.
                if (val != null && !string.IsNullOrWhiteSpace(val.ToString()))
                    return val.ToString()!;
                break;
        }
        throw new Exception($"Ожидаемый формат {sourceType} не соответствует формату полученного значения {val}");
    }
    
    /// <summary>
    /// converter from source data type to view data type
    /// </summary>
    /// <param name="val">
    /// data value if comming
    /// </param>
    /// <param name="extended">
    /// additional information for parse
    /// </param>
    internal static string ConvertToString(object? val, Dictionary<string, string>? extended = null)
    {
        //parsing according to the extended parameter
        if (extended is not null)
        {
            //if the extended dictionary has a single key viewType
            if (extended.Count == 1 && extended.ContainsKey("viewType"))
            {
                //try to get the value of the ExtendedPropertyViewTypes enum
                if (Enum.TryParse(extended["viewType"], out ExtendedPropertyViewTypes vType))
                {
                    // Cases that break instead of returning end in the exception below, so
                    // GsmModuleType and an unconvertible GsmModuleState always throw.
                    switch (vType)
                    {
                        //if the type is IP, expect GXArray
                        case ExtendedPropertyViewTypes.Ip:
                            // Same dotted form as the Array case of the typed overload, used when
                            // the map marks the value as an IP address.
                            if (val is Gurux.DLMS.GXArray array)
                                return string.Join(".", array.ToArray());
                            break;
                        
                        case ExtendedPropertyViewTypes.GsmModuleState:
                            //parsing according to the table (json file)
                            if (uint.TryParse(val.ToString(), out uint stateNumber))
                            {
                                // The JSON table is read from a resource embedded in this
                                // assembly, so the name must match the embedded resource name
                                // exactly, not a file path.
                                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                                using (System.IO.Stream? stream = assembly.GetManifestResourceStream("Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules.NB01.json"))
                                {
                                    if (stream is not null)
                                    {
                                        using (StreamReader reader = new StreamReader(stream))
                                        {
                                            var json = reader.ReadToEnd();
                                            var parser = System.Text.Json.JsonSerializer.Deserialize<STO.GsmModules.GsmModuleStateParser>(json);
                                        }
                                    }
                                    var resources = assembly.GetManifestResourceNames();
                                }
                            }
                            break;
                        
                        case ExtendedPropertyViewTypes.GsmModuleType:
                            break;
                        
                        // A whole number of seconds is shown as days, hours, minutes and seconds,
                        // e.g. 90061 becomes "01 01:01:01"; non-numeric text is returned as it is.
                        case ExtendedPropertyViewTypes.Seconds:
                            if (int.TryParse(val.ToString(), out int seconds))
                               return TimeSpan.FromSeconds(seconds).ToString("dd\\ hh\\:mm\\:ss");
                            return val.ToString() ?? string.Empty;
                    }
                }
            }
            // Reached when extended has any other shape than a single valid viewType key, or when
            // the chosen view type produced no text.
            throw new Exception($"Не удается обработать параметр журнала {val}: extended в карте объектов некорректен");
        }
        
        //bytes === GXByteBuffer in string view
        if (val is Gurux.DLMS.GXByteBuffer buffer)
            return System.Text.Encoding.UTF8.GetString(buffer.Data).Replace("\0", "");

        // Without extended data, octet strings are decoded the same way as in the typed overload.
        if (val is byte[] bytes)
            return System.Text.Encoding.UTF8.GetString(bytes).Replace("\0", "");

        //an array, elements separated by spaces
        if (val is Gurux.DLMS.GXArray gxArray)
        {
            // Unlike the dotted IP form, generic arrays are joined with spaces.
            return string.Join(" ", gxArray.ToArray());
        }

        if (val is DateTime)
            return ((DateTime)val).ToString("d");

        // Null val throws here rather than reaching the exception below.
        string value = val.ToString()!;
        if (!string.IsNullOrWhiteSpace(value))
            return value;

        throw new Exception($"Не удалось обработать параметр журнала {val}");
    }
}
