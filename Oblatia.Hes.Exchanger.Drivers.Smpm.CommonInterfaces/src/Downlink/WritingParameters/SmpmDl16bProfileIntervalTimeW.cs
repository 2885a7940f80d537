/*
 * Serialises and parses the downlink write-parameter packet that sets the profile interval time as
 * a 12-bit field. Serialise validates IntervalTime, writes the common header with this class's
 * command and parameter numbers, then appends the value. Deserialise reads the header, takes 12
 * bits and validates again, and returns null on any failure.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа ProfileIntervalTime(15)
/// </summary>
public class SmpmDl16bProfileIntervalTimeW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="intervalTime">размер интервала времени в минутачх</param>
    public SmpmDl16bProfileIntervalTimeW(ushort intervalTime)
    {
        IntervalTime = intervalTime;
    }

    /// <summary>
    ///     Конструктор
    /// </summary>
    public SmpmDl16bProfileIntervalTimeW()
    {
    }

    // IntervalTime - размер интервала времени в минутачх
    public ushort IntervalTime { get; set; }

    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;

    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.ProfileIntervalTime;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateIntervalTime(ushort intervalTime)
    {
        // 4095 is the largest value that fits in 12 bits, so a value such as 5000 makes Serialise
        // return false, and nothing is packed.
        return intervalTime >= 0 && intervalTime <= 4095;
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа ProfileIntervalTime(15)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        var result = false;
        uint startIndex = 0;
        if (!SmpmValidateIntervalTime(IntervalTime))
            return result;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        startIndex += SmpmCommonBase.SmpmPackField(IntervalTime, 12U, ref buf, startIndex);
        // 32 is the 20-bit header plus the 12-bit interval; any other total makes the method
        // return false.
        result = startIndex == 32U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (index == 0)
            return null;
        // Reads the 12 bits that follow the header; the check below then rejects any value above
        // 4095.
        var intervalTime = (ushort)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 12);
        if (!SmpmValidateIntervalTime(intervalTime))
            return null;
        return new SmpmDl16bProfileIntervalTimeW(intervalTime);
    }

    /// <summary>
    /// The fixed 16 does not depend on the field width, and it matches the other 16bWP writers
    /// here.
    /// </summary>
    public new int GetPacketSize()
    {
        return 16;
    }
}
