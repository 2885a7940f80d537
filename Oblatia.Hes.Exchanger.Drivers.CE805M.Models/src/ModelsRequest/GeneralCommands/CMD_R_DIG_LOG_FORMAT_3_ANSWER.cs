/*
 * Parses a reply to the digital log read into its echoed request header and an array of event
 * records, each with its own typed parameters. The constructor reads a 14-byte little-endian
 * header at fixed offsets and hands the whole span to ParseEvents. ParseEvents cuts the bytes
 * after the header into 52-byte records. ParseEventParameters cuts each record, after its 10-byte
 * head, into 6-byte parameters, and ParameterValueDecoding with DecodeBytes turns each 4-byte
 * value into a typed object. Because whole records and parameters are counted by integer division,
 * trailing bytes that do not fill a whole unit are ignored.
 */
using System.Buffers.Binary;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_R_DIG_LOG_FORMAT_3_ANSWER
{
    public ushort MeterNumber { get; set; }
    public DateTime LeftBoundaryTimeInterval { get; set; }
    public ushort Index { get; set; }
    public DateTime RightBoundaryTimeInterval { get; set; }
    public byte MaxNumberEventLogsInAnswer { get; set; }
    public byte VersionIndex { get; set; }
    public EventLog[] EventLog { get; set; }

    /// <summary>
    /// Конструктор для парсинга байтов ответа
    /// </summary>
    /// <param name="bytes">Байты ответа</param>
    public CMD_R_DIG_LOG_FORMAT_3_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Header layout: bytes 0–1 meter number, 2–5 left boundary, 6–7 index, 8–11 right
        // boundary, 12 maximum count, 13 version. A buffer shorter than 14 bytes makes a Slice or
        // index throw before any events are read.
        MeterNumber = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
        LeftBoundaryTimeInterval = UspdTypeConverter.GetDTP32Date(BinaryPrimitives.ReadUInt32LittleEndian(span.Slice(2, 4)));
        Index = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(6, 2));
        RightBoundaryTimeInterval = UspdTypeConverter.GetDTP32Date(BinaryPrimitives.ReadUInt32LittleEndian(span.Slice(8, 4)));
        MaxNumberEventLogsInAnswer = span[12];
        VersionIndex = span[13];
        EventLog = ParseEvents(span);
    }

    private static EventLog[] ParseEvents(Span<byte> span)
    {
        // Events start right after the 14-byte header. A reply of exactly 14 bytes leaves an empty
        // payload, which yields an empty array rather than null.
        var payload = span[14..];

        const int LOG_SIZE = 52; // размер одного лога
        // For example, a 110-byte payload gives 110 / 52 = 2 records, and its last 6 bytes are
        // dropped.
        var logsCount = payload.Length / LOG_SIZE;

        var events = new EventLog[logsCount];

        for (var i = 0; i < logsCount; i++)
        {
            // Record i occupies bytes i*52 through i*52+51 of the payload, so record 1 starts at
            // offset 52.
            var logSpan = payload.Slice(i * LOG_SIZE, LOG_SIZE);

            var logEvents = ParseEventParameters(logSpan);

            // Record head: bytes 0–3 are the fixation time converted from DTP32, 4–5 the event
            // code, and 6–9 the working time; bytes 10 onward hold the parameters.
            var log = new EventLog
            {
                DateTimeFixation = UspdTypeConverter.GetDTP32Date(
                    BinaryPrimitives.ReadUInt32LittleEndian(logSpan.Slice(0, 4))),
                EventCode = BinaryPrimitives.ReadUInt16LittleEndian(logSpan.Slice(4, 2)),
                MeterWorkingTime = BinaryPrimitives.ReadUInt32LittleEndian(logSpan.Slice(6, 4)),
                EventParameters = logEvents
            };

            events[i] = log;
        }

        return events;
    }

    private static EventParameter[] ParseEventParameters(ReadOnlySpan<byte> packet)
    {
        // Skipping the 10-byte record head leaves 42 bytes, which gives 42 / 6 = 7 parameters for
        // every 52-byte record.
        var payload = packet[10..];

        const int PARAMETER_SIZE = 6; // размер одного параметра
        var paramCount = payload.Length / PARAMETER_SIZE;

        var events = new EventParameter[paramCount];

        for (var i = 0; i < paramCount; i++)
        {
            var parameterSpan = payload.Slice(i * PARAMETER_SIZE, PARAMETER_SIZE);

            // Raw bytes are cast straight to the enums without checks, so a byte with no named
            // member keeps its numeric value.
            var type = (ParameterType)parameterSpan[0];
            var dataType = (DataTypeParameter)parameterSpan[1];
            // The four value bytes are copied into a new array, and the parameter keeps this raw
            // copy alongside the decoded value.
            var valueRaw = parameterSpan[2..].ToArray();
            var decoded = ParameterValueDecoding(type, dataType, valueRaw);

            var eventParameter = new EventParameter
            {
                ParameterType = type,
                DataTypeParameter = dataType,
                ParameterValue = valueRaw,
                DecodedParameterValue = decoded
            };

            events[i] = eventParameter;
        }

        return events;
    }

    /// <summary>
    /// Декодирование с учетом типа параметра (ParameterType) и типа данных (DataTypeParameter)
    /// </summary>
    /// <param name="paramType">Тип параметра ParameterType</param>
    /// <param name="dataTypeParam">Тип данных DataTypeParameter</param>
    /// <param name="parValueRaw">Байты параметра</param>
    /// <returns>Полученное значение</returns>
    private static object ParameterValueDecoding(ParameterType paramType, DataTypeParameter dataTypeParam,
        byte[] parValueRaw)
    {
        // A parameter marked NotUsing is never decoded and gets a null decoded value, whatever its
        // data type byte says.
        if (paramType == ParameterType.NotUsing)
            return null;

        if (parValueRaw == null)
            return null;

        // Декодирование в соответствии с типом данных
        object baseValue = DecodeBytes(parValueRaw, dataTypeParam);

        // Если параметр является датой/временем - формируем DateTime
        switch (paramType)
        {
            // Both time parameter kinds treat the decoded number as a count of seconds. Any other
            // parameter type returns the plain decoded value.
            case ParameterType.DateTime:
            case ParameterType.DateTimeEndEvent:
                if (baseValue == null)
                    return null;

                // The nullable DateTime is boxed, so a failed conversion reaches the caller as
                // null.
                return ConvertToDateTime(baseValue);

            default:
                return baseValue;
        }
    }

    /// <summary>
    /// Функция декодирования значений в байтах
    /// </summary>
    /// <param name="bytes">Байты</param>
    /// <param name="dataType">Тип данных DataTypeParameter</param>
    /// <returns>Декодированное значение</returns>
    private static object DecodeBytes(byte[] bytes, DataTypeParameter dataType)
    {
        if (bytes == null || bytes.Length == 0)
            return null;
        
        // BitConverter reads from index 0 in the host byte order, and narrower types use only the
        // leading bytes of the four. None yields a boxed int 0. An unknown data type returns the
        // byte array itself, which later fails conversion to seconds.
        return dataType switch
        {
            DataTypeParameter.None => 0,
            DataTypeParameter.SignedInteger32Bit => BitConverter.ToInt32(bytes, 0),
            DataTypeParameter.UnsignedInteger32Bit => BitConverter.ToUInt32(bytes, 0),
            DataTypeParameter.SignedInteger8Bit => (sbyte)bytes[0],
            DataTypeParameter.SignedInteger16Bit => BitConverter.ToInt16(bytes, 0),
            DataTypeParameter.UnsignedInteger8Bit => bytes[0],
            DataTypeParameter.UnsignedInteger16Bit => BitConverter.ToUInt16(bytes, 0),
            DataTypeParameter.RealNumber32Bit => BitConverter.ToSingle(bytes, 0),
            _ => bytes
        };
    }

    /// <summary>
    /// Преобразует штамп времени в DateTime
    /// </summary>
    /// <param name="baseValue">Штамп времени</param>
    /// <returns>Значение DateTime</returns>
    private static DateTime? ConvertToDateTime(object baseValue)
    {
        if (baseValue == null)
            return null;

        try
        {
            // Convert.ToInt64 rounds a float and throws for a byte array. That exception, and an
            // out-of-range AddSeconds, are caught and turned into null. For example, an unsigned
            // 32-bit value of 3600 gives USPD_BEGIN_DATE plus one hour.
            var seconds = Convert.ToInt64(baseValue);
            return UspdTypeConverter.USPD_BEGIN_DATE.AddSeconds(seconds);
        }
        catch
        {
            return null;
        }
    }
}

/// <summary>
/// One 52-byte event record: a 10-byte head followed by seven 6-byte parameters.
/// </summary>
public class EventLog
{
    /// <summary>
    /// Штамп времени фиксации события ДТП32 (4), [0000; FFFFFFFF]
    /// </summary>
    public DateTime DateTimeFixation { get; set; }

    /// <summary>
    /// Код события WORD (2), [0000; FFFF]
    /// </summary>
    public ushort EventCode { get; set; }
    
    /// <summary>
    /// Время работоспособности счетчика DWORD (4), [00000000; FFFFFFFF]
    /// </summary>
    public uint MeterWorkingTime { get; set; }

    /// <summary>
    /// Список параметров события
    /// </summary>
    public EventParameter[] EventParameters { get; set; }
}

/// <summary>
/// One 6-byte parameter: a type byte, a data type byte and four value bytes. DecodedParameterValue
/// may be null, a boxed number, a DateTime or the raw array.
/// </summary>
public class EventParameter
{
    /// <summary>
    /// Тип параметра BYTE (1) [see ParameterType]
    /// </summary>
    public ParameterType ParameterType { get; set; }

    /// <summary>
    /// Тип данных параметра BYTE (1) [see DataTypeParameter]
    /// </summary>
    public DataTypeParameter DataTypeParameter { get; set; }
    
    /// <summary>
    /// Значение параметра DWORD (4)
    /// </summary>
    public byte[] ParameterValue { get; set; }
    
    /// <summary>
    /// Декодированное значение параметра
    /// </summary>
    public object DecodedParameterValue { get; set; }
}
