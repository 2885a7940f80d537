/*
 * Base for downlink writers that carry one date and time (year, month, day, hour, minute, second)
 * plus a 6-bit error code, with the parameter number supplied by each subclass. Serialise checks
 * only that each value fits its bit width, then writes the common header. It packs the fields in
 * that order, writes ErrCode at fixed offset 122, and succeeds if the end equals
 * SmpmDl16bGetDataSize. CommonDeserialise<T> reads the same layout into a new T and applies the
 * same width checks afterwards. ErrCode is packed and read back but not range-checked.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

public abstract class
    SmpmDl16bWeekSeasBaseW : SmpmDl16bWritingParametersBase
{
    public SmpmDl16bWeekSeasBaseW(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
    {
        Year = year;
        Mon = mon;
        Day = day;
        Hh = hh;
        Mm = mm;
        Ss = ss;
    }

    // Parameterless constructor for deserialization purposes
    public SmpmDl16bWeekSeasBaseW()
    {
    }

    // Common parameters
    public ushort Year { get; set; }
    public byte Mon { get; set; }
    public byte Day { get; set; }
    public byte Hh { get; set; }
    public byte Mm { get; set; }
    public byte Ss { get; set; }
    public byte ErrCode { get; set; }
    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public abstract WriteSettingNumbers WriteParamNum { get; }
    
    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    
    /// <summary>
    /// Each validator's range is exactly what its field width holds (12, 4, 6, 5, 6 and 6 bits),
    /// not a calendar range. Sentinels such as WeekSeasHourValues.NotDefined = 31 or
    /// WeekSeasDayValues.LastDay = 62 pass, and so does a month of 13.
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
        var ret = false;
        uint res = 0;
        ret =
            SmpmValidateYear(Year) &&
            SmpmValidateMon(Mon) &&
            SmpmValidateDay(Day) &&
            SmpmValidateHour(Hh) &&
            SmpmValidateMinutes(Mm) &&
            SmpmValidateSeconds(Ss);

        if (!ret)
            return ret;

        res += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (res == 0)
            return ret;

        res += SmpmPackField(Year, 12, ref buf, res);
        res += SmpmPackField(Mon, 4, ref buf, res);
        res += SmpmPackField(Day, 6, ref buf, res);

        res += SmpmPackField(Hh, 5, ref buf, res);
        res += SmpmPackField(Mm, 6, ref buf, res);
        res += SmpmPackField(Ss, 6, ref buf, res);

        // The date fields span 12 + 4 + 6 + 5 + 6 + 6 = 39 bits after the header; ErrCode is still
        // placed at fixed offset 122, and 122 + 6 = 128 is the total the check below requires.
        res = 122;
        res += SmpmPackField(ErrCode, 6, ref buf, res);

        ret = res == (int)SmpmPacketSizes.SmpmDl16bGetDataSize;
        return ret;
    }

    public static bool CommonDeserialise<T>(in byte[] buf, int size, out T weekSeas) where T : SmpmDl16bWeekSeasBaseW, new()
    {
        // The object is created before any check, so on false the caller still receives a partly
        // filled instance.
        weekSeas = new T();
        var ret = false;
        var res = CommonDeserialise(in buf, size, CmdNum, weekSeas.WriteParamNum);
        if (res == 0)
            return ret;

        weekSeas.Year = (ushort)SmpmGetValFromField(in buf, ref res, 12);
        weekSeas.Mon = (byte)SmpmGetValFromField(in buf, ref res, 4);
        weekSeas.Day = (byte)SmpmGetValFromField(in buf, ref res, 6);
        weekSeas.Hh = (byte)SmpmGetValFromField(in buf, ref res, 5);
        weekSeas.Mm = (byte)SmpmGetValFromField(in buf, ref res, 6);
        weekSeas.Ss = (byte)SmpmGetValFromField(in buf, ref res, 6);

        res = 122;
        weekSeas.ErrCode = (byte)SmpmGetValFromField(in buf, ref res, 6);

        ret =
            SmpmValidateYear(weekSeas.Year) &&
            SmpmValidateMon(weekSeas.Mon) &&
            SmpmValidateDay(weekSeas.Day) &&
            SmpmValidateHour(weekSeas.Hh) &&
            SmpmValidateMinutes(weekSeas.Mm) &&
            SmpmValidateSeconds(weekSeas.Ss);

        if (!ret)
            return ret;

        ret = true;
        return ret;
    }

    public int GetPacketSize()
    {
        return (int)SmpmPacketsSize.Big;
    }
}
