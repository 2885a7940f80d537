/*
 * Turns event-journal parameter values read from a device into display strings, and marks selected
 * event codes with a version suffix. One ConvertToString overload chooses its handling by the
 * declared DLMS data type. The other first checks an optional Format entry in the extended map and
 * then the value's runtime type. Both throw a plain Exception when nothing fits.
 * GetSpecificParameterCode checks the journal and parameter OBIS codes, the SPODES version and the
 * event code against the single SpecificJournal held in the static field.
 */
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters.Utils;

// Конвертер параметров в строковый объект. Данный класс ориентирован на обработку параметров журналов событий
internal static class ConverterEVentParameterToViewType
{
    // Списко настроек журналов с особым форматом записи параметра журнала
    static readonly SpecificJournal specificJournalSpodes2 = new(
        journalObis: "0.0.99.98.3.255",
        parameterObis: "0.0.96.11.3.255",
        eventCodesSpecific: [ 55, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69 ],
        forSpodes: "2.0",
        addPrefix: "_v2")
        ;

    /// <summary>
    /// Конвертация в строку по типу полученного значения
    /// </summary>        
    internal static string ConvertToString(DataType sourceType, object val, Dictionary<string, string> extended)
    {
        switch (sourceType)
        {
            // Octet strings are decoded as UTF-8 with NUL characters removed, so the bytes 'A',
            // 'B', 0 give "AB". A value of any other type, even a string, falls through to the
            // exception.
            case DataType.OctetString:
                if (val is GXByteBuffer buffer)
                { return Encoding.UTF8.GetString(buffer.Data).Replace("\x0",""); }

                if(val is byte[] bb)
                { return Encoding.UTF8.GetString(bb).Replace("\x0", ""); }                
                break;

            case DataType.Array:

                if (val is GXArray arr)
                {
                    return String.Join(".", arr.ToArray());
                }
                break;
            case DataType.DateTime:

                if (val is DateTime t)
                {
                    // The "d" pattern gives the current culture's short date and drops the time of
                    // day.
                    return t.ToString("d");
                }

                if (val is DateTimeOffset t2 )
                {
                    return t2.ToString();
                }


                if (val != null)
                {
                    
                    // Text that parses as a date is returned as it is, not reformatted. A null or
                    // unparsable value falls through to the exception.
                    if(DateTime.TryParse(val.ToString(), out t))
                    { return val.ToString(); }
                   
                }

                
            break;
            default:
                if(val != null && !String.IsNullOrWhiteSpace(val.ToString()))
                {
                    return val.ToString();
                }
                break;
        }

        throw new Exception($"Ожидаемый формат {sourceType} не соответствует формату полученного значения {val}");
    }

    /// <summary>
    /// Конвертация с расширенной информацией
    /// </summary>    
    internal static string ConvertToString(object val, Dictionary<string, string> extended = null)
    {
        if (extended != null)
        {
            // The Format entry is parsed case-sensitively. A missing key or an unknown name goes
            // straight to the generic handling below, and so do GsmModuleType and GsmModuleState.
            if (extended.ContainsKey(ExtendedType.Format.ToString()))
            {
                if (Enum.TryParse(extended[ExtendedType.Format.ToString()], out Format rsFormate))
                {

                    switch (rsFormate)
                    {
                        case Format.GsmModuleType:
                            break;
                        case Format.GsmModuleState:
                            break;
                        case Format.Ip:

                            // Only a GXArray gets the dotted address form here; any other value
                            // drops to the generic handling below.
                            if (val is GXArray ipArray)
                            {
                                return String.Join(".", ipArray.ToArray());
                            }

                            break;
                        case Format.Seconds:

                            // An integer count of seconds becomes days and time, so 90061 gives
                            // "01 01:01:01". Non-integer text is returned unchanged, without the
                            // blank check below.
                            if (int.TryParse(val.ToString(), out int ds))
                            {
                                TimeSpan timeSpan = TimeSpan.FromSeconds(ds);

                                // Форматирование с указанием дней
                                return timeSpan.ToString(@"dd\ hh\:mm\:ss");
                            }
                            return val.ToString() ?? string.Empty;
                    }
                }
            }
        }

        if (val is GXByteBuffer buffer)
        { return Encoding.UTF8.GetString(buffer.Data).Replace("\x0", ""); }

        if (val is byte[] bb)
        { return Encoding.UTF8.GetString(bb).Replace("\x0", ""); }

        if (val is GXArray arr)
        {
            // Without the Ip format, arrays are joined with spaces, so 1, 2, 3 gives "1 2 3".
            return String.Join(" ", arr.ToArray());
        }

        if (val is DateTime t)
        {
            return t.ToString("d");
        }

        string v = val.ToString();

        if (!String.IsNullOrWhiteSpace(v))
        {
            return v;
        }

        throw new Exception($"Не удалось обработать параметр журнала {val}");
    }

    /// <summary>
    /// Получить код события для случая особого формата для параметра журнала
    /// </summary>
    internal static (bool specificJournalFlag, string code) GetSpecificParameterCode(string journalObis, string parameterObis, string spodes, string code)
    {
        (bool, string) defaultValue = (false, code);

        // Проверка наличия Obis кода журнала в списке особых журолов регистрации событий
        if(specificJournalSpodes2.journalObis != journalObis || specificJournalSpodes2.parameterObis != parameterObis)
        {
            return defaultValue;
        }

        // A null or empty SPODES version counts as a match, so only a different non-empty version
        // skips the special handling.
        if (!String.IsNullOrEmpty(spodes) && specificJournalSpodes2.forSpodes != spodes)
        {
            return defaultValue;
        }

        // Проверка наличия кода события
        if(!specificJournalSpodes2.eventCodesSpecific.Select(s => s.ToString()).Contains(code))
        {
            return defaultValue;
        }

        // A matching code gets the suffix appended, so "58" becomes "58_v2".
        return (true, code + specificJournalSpodes2.addPrefix);
    }

    private record SpecificJournal(
        string journalObis,
        string parameterObis,
        int[] eventCodesSpecific,
        string forSpodes,
        string addPrefix);
}
