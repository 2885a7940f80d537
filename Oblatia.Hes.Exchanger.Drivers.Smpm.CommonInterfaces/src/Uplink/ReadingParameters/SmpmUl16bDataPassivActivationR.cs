/*
 * Builds and reads the uplink reading-parameters packet carrying a date and time. The fields are
 * packed after the shared header from the base class as bit fields of 12, 4, 6, 5, 6 and 6 bits
 * for Year, Mon, Day, Hh, Mm and Ss. Serialise checks every field's range before writing anything,
 * then packs the fields in that order. Deserialise reads them back in the same order and widths
 * and runs the same checks on the result, so both sides must change together.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bDataPassivActivationR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.DataPassivActivation;

    public SmpmUl16bDataPassivActivationR(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
    {
        Year = year;
        Mon = mon;
        Day = day;
        Hh = hh;
        Mm = mm;
        Ss = ss;
    }

    public SmpmUl16bDataPassivActivationR()
    {
    }

    public ushort Year { get; set; }
    public byte Mon { get; set; }
    public byte Day { get; set; }
    public byte Hh { get; set; }
    public byte Mm { get; set; }
    public byte Ss { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Each validator bounds a field only by its bit width: 12 bits gives 0 to 4095 for the year
    /// and 4 bits gives 0 to 15 for the month. So values such as month 13 or hour 25 still pass.
    /// </summary>
    private static bool SmpmValidateYear(ushort year)
    {
        return year is >= 0 and <= 4095;
    }
    private static bool SmpmValidateMon(byte mon)
    {
        return mon is >= 0 and <= 15;
    }
    private static bool SmpmValidateDay(byte day)
    {
        return day is >= 0 and <= 63;
    }
    private static bool SmpmValidateHour(byte hh)
    {
        return hh is >= 0 and <= 31;
    }
    private static bool SmpmValidateMinutes(byte mm)
    {
        return mm is >= 0 and <= 63;
    }
    private static bool SmpmValidateSeconds(byte ss)
    {
        return ss is >= 0 and <= 63;
    }
    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        
        uint resSize = 0;
        
        // Validation runs before packing, so an out-of-range value returns false before the buffer
        // is touched.
        res = SmpmValidateYear(Year) && SmpmValidateMon(Mon) && SmpmValidateDay(Day)
              && SmpmValidateHour(Hh) && SmpmValidateMinutes(Mm) && SmpmValidateSeconds(Ss);
        if (!res)
            return res;
        
        resSize += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (resSize == 0)
            return res;
        resSize += SmpmCommonBase.SmpmPackField(Year, 12, ref buf, resSize);
        resSize += SmpmCommonBase.SmpmPackField(Mon, 4, ref buf, resSize);
        resSize += SmpmCommonBase.SmpmPackField(Day, 6, ref buf, resSize);
        resSize += SmpmCommonBase.SmpmPackField(Hh, 5, ref buf, resSize);
        resSize += SmpmCommonBase.SmpmPackField(Mm, 6, ref buf, resSize);
        resSize += SmpmCommonBase.SmpmPackField(Ss, 6, ref buf, resSize);

        // The six fields total 12+4+6+5+6+6 = 39 bits, so 59 means the common header contributed
        // 20.
        res = resSize == 59;
        
        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        var offset = CommonDeserialise(buf, size, CmdNum, ReadParamNum);
        if (offset == 0)
            return null;
        // Each read advances offset by its field width, so the initializer order must match the
        // packing order in Serialise.
        var packet = new SmpmUl16bDataPassivActivationR
        {
            Year = (ushort)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 12),
            Mon = (byte)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 4),
            Day = (byte)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 6),
            Hh = (byte)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 5),
            Mm = (byte)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 6),
            Ss = (byte)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 6)
        };

        // A decoded packet that fails any range check is discarded and null is returned.
        var valid = SmpmValidateYear(packet.Year) && SmpmValidateMon(packet.Mon) && SmpmValidateDay(packet.Day)
              && SmpmValidateHour(packet.Hh) && SmpmValidateMinutes(packet.Mm) && SmpmValidateSeconds(packet.Ss);
        
        if (!valid)
            return null;
        
        return packet;
    }
    public int GetPacketSize()
    {
        return 16;
    }
}
