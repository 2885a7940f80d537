using System;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

public class CEAC_R_EXCH_RESULTS_AUDIT_ANSWER
{
    /// <summary>
    /// Состояние обмена
    /// </summary>
    public ExchangeStatus ExchangeState { get; set; }

    /// <summary>
    /// Качество связи до счетчка в процентах
    /// </summary>
    public byte ConnectionQualityPercent { get; set; }

    /// <summary>
    /// Время последнего обмена
    /// </summary>
    public DateTime ChangeTime { get; set; }

    /// <summary>
    /// Скорость связи
    /// </summary>
    public ushort ExchangeSpeed { get; set; }

    /// <summary>
    /// Отклонение времени относительно УСПД в секундах
    /// </summary>
    public int MeterDeviationSeconds { get; set; }

    /// <summary>
    /// Качество обмена в отсутствии данных о качестве по интерфейсу счетчика
    /// </summary>
    public byte ConnectionQuality { get; set; }

    /// <summary>
    /// Количество ретрансляторов
    /// </summary>
    public byte Repeaters { get; set; }

    /// <summary>
    /// Состояние счетчика
    /// </summary>
    public MeterStatus MeterStatus { get; set; }

    /// <summary>
    /// Состояние счетчика в роутере
    /// </summary>
    public RouterStatus StatusInRouter { get; set; }

    /// <summary>
    /// Стабильность связи
    /// </summary>
    public byte Stability { get; set; }

    /// <summary>
    /// Время получения от счетчика последнего ответа
    /// </summary>
    public DateTime MeterLastAnswer { get; set; }

    /// <summary>
    /// Заводской номер счётчика (ASCII-строка)
    /// </summary>
    public string ManufactoryNumber { get; set; } = string.Empty;

    /// <summary>
    /// Адрес счётчика (ASCII-строка)
    /// </summary>
    public string Address { get; set; } = string.Empty;

    /// <summary>
    /// Время фиксации последнего сбоя 
    /// </summary>
    public uint FixLastCrashSeconds { get; set; }

    /// <summary>
    /// Время фиксации последнего сбоя, преобразованное в дату
    /// </summary>
    public DateTime DtFixLastCrashSeconds { get; }

    /// <summary>
    /// Код выполняемой операции
    /// </summary>
    public OperationCode OperationCode { get; set; }

    /// <summary>
    /// Код сбоя
    /// </summary>
    public byte CrashCode { get; set; }

    public CEAC_R_EXCH_RESULTS_AUDIT_ANSWER(Memory<byte> res)
    {
        // Needs at least 63 bytes, since the last field is at offset 62.
        ExchangeState = (ExchangeStatus)res.Span[0];
        ConnectionQualityPercent = res.Span[1];
        ChangeTime = UspdTypeConverter.GetDT32Date(res.Span.Slice(2, 4));
        // BitConverter follows the host byte order, unlike the BinaryPrimitives reads used
        // elsewhere.
        ExchangeSpeed = BitConverter.ToUInt16(res.Slice(6, 2).ToArray());
        MeterDeviationSeconds = BitConverter.ToInt32(res.Slice(8, 4).ToArray());
        ConnectionQuality = res.Span[12];
        Repeaters = res.Span[13];
        MeterStatus = (MeterStatus)res.Span[14];
        StatusInRouter = (RouterStatus)res.Span[15];
        Stability = res.Span[16];
        MeterLastAnswer = UspdTypeConverter.GetDT32Date(res.Span.Slice(17, 4));
        // The serial number is 16 bytes and the address is 20 bytes, with zero padding trimmed at
        // both ends.
        ManufactoryNumber = UspdTypeConverter.TrimZeroStartEndString(res.Slice(21, 16));
        Address = UspdTypeConverter.TrimZeroStartEndString(res.Slice(37, 20));
        // The same four bytes are kept raw and also decoded as a DT32 date.
        FixLastCrashSeconds = BitConverter.ToUInt32(res.Slice(57, 4).ToArray());
        DtFixLastCrashSeconds = UspdTypeConverter.GetDT32Date(res.Span.Slice(57, 4));
        OperationCode = (OperationCode)res.Span[61];
        CrashCode = res.Span[62];
    }
}
