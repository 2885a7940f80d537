/*
 * Serialises and parses the downlink write-parameter packet for the pay day, a single byte.
 * Serialise checks the range, writes the common header through CommonSerialise and appends PayDay
 * in 8 bits. Deserialise reads the header, takes 8 bits and rejects values outside the range, so
 * both directions accept the same set of values, 1 to 254.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа PayDay(7)
/// </summary>
public class SmpmDl16bPayDayW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="payDay">день расчетного периода</param>
    public SmpmDl16bPayDayW(byte payDay)
    {
        PayDay = payDay;
    }

    /// <summary>
    ///     Конструктор
    /// </summary>
    public SmpmDl16bPayDayW()
    {
    }

    // PayDay - день расчетного периода
    public byte PayDay { get; set; }

    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.PayDay;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidatePayDay(byte payDay)
    {
        // The range 1–254 leaves out 0 and 255 even though 8 bits can hold them. For PayDay 0,
        // Serialise returns false before the buffer is touched.
        return payDay >= 1 && payDay <= 254;
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа PayDay(7)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        var result = false;
        uint startIndex = 0;
        if (!SmpmValidatePayDay(PayDay))
            return result;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        startIndex += SmpmCommonBase.SmpmPackField(PayDay, 8U, ref buf, startIndex);
        // 28 is a 20-bit header plus the 8-bit pay day, the same header length the other 16bWP
        // writers here imply.
        result = startIndex == 28U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (index == 0)
            return null;
        // CommonDeserialise leaves index just after the header, and this read moves it past the
        // 8-bit field by ref.
        var payDay = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 8);
        if (!SmpmValidatePayDay(payDay))
            return null;
        return new SmpmDl16bPayDayW(payDay);
    }

    public new int GetPacketSize()
    {
        return 16;
    }
}
