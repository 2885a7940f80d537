/*
 * Encodes and decodes the writing-parameter packet that carries one date-time for activating the
 * passive data set. After the common 20-bit header, the six components are packed as 12, 4, 6, 5,
 * 6 and 6 bits. Deserialise reads them back in the same order and widths, so any change on one
 * side must be mirrored on the other.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
/// Не используется на D5
/// Активирует пассивный набор данных.
/// Устанавливает дату-время
/// </summary>
public class SmpmDl16bDataPassivActivationW :
    SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bDataPassivActivationW(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
    {
        Year = year;
        Mon = mon;
        Day = day;
        Hh = hh;
        Mm = mm;
        Ss = ss;
    }

    public SmpmDl16bDataPassivActivationW()
    {
    }

    public ushort Year { get; set; }
    public byte Mon { get; set; }
    public byte Day { get; set; }
    public byte Hh { get; set; }
    public byte Mm { get; set; }
    public byte Ss { get; set; }
    public static SmpmPacketsDlId CmdNum => SmpmPacketsDlId.SmpmDl16bWritingParametersId;

    public static WriteSettingNumbers WriteParamNum => WriteSettingNumbers.DataPassivActivation;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Each validator checks only that the value fits its bit width: 4095 for 12 bits, 15 for 4, 63
    /// for 6 and 31 for 5. They do not check calendar sense, so a month of 13 passes and a month of
    /// 16 fails.
    /// </summary>
    private static bool SmpmValidateYear(ushort year)
    {
        return year >= 0 && year <= 4095;
    }

    private static bool SmpmValidateMon(byte mon)
    {
        return mon >= 0 && mon <= 15;
    }

    private static bool SmpmValidateDay(byte day)
    {
        return day >= 0 && day <= 63;
    }

    private static bool SmpmValidateHour(byte hh)
    {
        return hh >= 0 && hh <=
            31;
    }

    private static bool SmpmValidateMinutes(byte mm)
    {
        return mm >= 0 && mm <=
            63;
    }

    private static bool SmpmValidateSeconds(byte ss)
    {
        return ss >= 0 && ss <=
            63;
    }

    /// <summary>
    /// Returns false without calling CommonSerialise if any component is too wide for its field.
    /// Otherwise it writes the header and payload into buf, and reports success only when the final
    /// offset is exactly 59.
    /// </summary>
    public bool Serialise(ref byte[] buf)
    {
        var rez = false;
        uint startIndex = 0;
        rez = SmpmValidateYear(Year) &&
              SmpmValidateMon(Mon) &&
              SmpmValidateDay(Day) &&
              SmpmValidateHour(Hh) &&
              SmpmValidateMinutes(Mm) &&
              SmpmValidateSeconds(Ss);
        if (!rez) return rez;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0) return rez;
        
        startIndex +=
            SmpmCommonBase.SmpmPackField(Year, 12, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField(Mon, 4, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField(Day, 6, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField(Hh, 5, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField(Mm, 6, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField(Ss, 6, ref buf, startIndex);
        
        // 59 is the 20 header bits plus 12+4+6+5+6+6 = 39 payload bits. Any other total means some
        // pack call returned less than its width.
        rez = startIndex == 59;
        
        return rez;
    }

    /// <summary>
    /// Reading starts at the offset CommonDeserialise returns, which is 20. The result is null if
    /// the header check fails or any decoded component fails the width checks that Serialise
    /// applies.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var startIndex = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
        if (startIndex == 0) return null;

        var message = new SmpmDl16bDataPassivActivationW
        {
            Year = (ushort)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 12),
            Mon = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 4),
            Day = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 6),
            Hh = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 5),
            Mm = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 6),
            Ss = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 6)
        };
        var rez =
            SmpmValidateYear(message.Year) &&
              SmpmValidateMon(message.Mon) &&
              SmpmValidateDay(message.Day) &&
              SmpmValidateHour(message.Hh) &&
              SmpmValidateMinutes(message.Mm) &&
              SmpmValidateSeconds(message.Ss);
        if (!rez) return null;
        return message;
    }

    public int GetPacketSize()
    {   
        return 16;
    }

    /// <summary>
    /// This explicit static implementation of the interface member lets code that is generic over
    /// ISmpmPacket call Deserialise through a type parameter.
    /// </summary>
    static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size) =>
        Deserialise(in buf, size);
}
