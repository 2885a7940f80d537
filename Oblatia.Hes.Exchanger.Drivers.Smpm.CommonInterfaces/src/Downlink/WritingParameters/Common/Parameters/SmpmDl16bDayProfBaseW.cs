/*
 * Encodes and decodes a downlink write of six day-profile entries (hour, minute and tariff each)
 * plus two 6-bit day ids, as a base for concrete writers that choose the parameter number through
 * WriteParamNum. Serialise validates everything first and then writes the common header through
 * the base class. It packs the entries at successive offsets, jumps to offset 116 for the two ids,
 * and succeeds only if the end offset equals SmpmDl16bGetDataSize. CommonDeserialise<T> reads the
 * same layout and validates only after reading, so on false the caller still receives an object
 * that may hold out-of-range values.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

public abstract class
    SmpmDl16bDayProfBaseW : SmpmDl16bWritingParametersBase
{
    public SmpmDl16bDayProfBaseW(SmpmMeterDayW[] smpmMeterDays, byte dayId1, byte dayId2)
    {
        // Stores the caller's array itself, so later changes to it show up when the packet is
        // serialised; the array's length, not SmpmMeterDayWCount, sets how many entries Serialise
        // packs.
        SmpmMeterDaysW = smpmMeterDays;
        DayId1 = dayId1;
        DayId2 = dayId2;
    }

    // Parameterless constructor for deserialization purposes
    public SmpmDl16bDayProfBaseW()
    {
        // Replaces the initializer's array of six nulls with six zeroed entries, so
        // CommonDeserialise can write fields into them without allocating.
        SmpmMeterDaysW = new[]
        {
            new SmpmMeterDayW(),
            new SmpmMeterDayW(),
            new SmpmMeterDayW(),
            new SmpmMeterDayW(),
            new SmpmMeterDayW(),
            new SmpmMeterDayW()
        };
    }

    // Common parameters
    public SmpmMeterDayW[] SmpmMeterDaysW { get; set; } = new SmpmMeterDayW[SmpmMeterDayW.SmpmMeterDayWCount];

    // DayId parameters
    public byte DayId1 { get; set; }
    public byte DayId2 { get; set; }
    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public abstract WriteSettingNumbers WriteParamNum { get; }

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    
    private static bool SmpmValidateDayId(byte dayId)
    {
        // 0–63 is every value 6 bits can hold, the width both ids are packed with.
        return dayId is >= 0 and <= 63;
    }

    public bool Serialise(ref byte[] buf)
    {
        var ret = false;
        uint res = 0;

        foreach (var meterDay in SmpmMeterDaysW)
            if (!SmpmMeterDayW.SmpmValidateMeterDay(meterDay))
                return ret;

        if (!SmpmValidateDayId(DayId1) || !SmpmValidateDayId(DayId2))
            return ret;

        res += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (res == 0)
            return ret;

        for (var i = 0; i < SmpmMeterDaysW.Length; i++)
        {
            res += SmpmPackField(SmpmMeterDaysW[i].Hh, 5, ref buf, res);
            res += SmpmPackField(SmpmMeterDaysW[i].Mm, 6, ref buf, res);
            res += SmpmPackField(SmpmMeterDaysW[i].Tar, 5, ref buf, res);
        }

        // Ids go at fixed offset 116 no matter where the loop stopped; six 16-bit entries after a
        // 20-bit header would end exactly there, and 116 + 6 + 6 = 128 is what the final check
        // requires.
        res = 116;

        res += SmpmPackField(DayId1, 6, ref buf, res);
        res += SmpmPackField(DayId2, 6, ref buf, res);

        ret = res == (int)SmpmPacketSizes.SmpmDl16bGetDataSize;
        return ret;
    }

    public static bool CommonDeserialise<T>(in byte[] buf, int size, out T dayProf) where T : SmpmDl16bDayProfBaseW, new()
    {
        var ret = false;
        dayProf = new T();
        var res = CommonDeserialise(in buf, size, CmdNum, dayProf.WriteParamNum);
        if (res == 0)
            return ret;

        foreach (var smpmMeterDay in dayProf.SmpmMeterDaysW)
        {
            smpmMeterDay.Hh = (byte)SmpmGetValFromField(in buf, ref res, 5);
            smpmMeterDay.Mm = (byte)SmpmGetValFromField(in buf, ref res, 6);
            smpmMeterDay.Tar = (byte)SmpmGetValFromField(in buf, ref res, 5);
        }

        // Reads from the same fixed offset that Serialise writes the ids to.
        res = 116;
        dayProf.DayId1 = (byte)SmpmGetValFromField(in buf, ref res, 6);
        dayProf.DayId2 = (byte)SmpmGetValFromField(in buf, ref res, 6);
        
        foreach (var smpmMeterDay in dayProf.SmpmMeterDaysW)
        {
            ret = SmpmMeterDayW.SmpmValidateMeterDay(smpmMeterDay);
            if (ret == false)
                return ret;
        }

        ret = SmpmValidateDayId(dayProf.DayId1) && SmpmValidateDayId(dayProf.DayId2);
        if (ret == false)
            return ret;

        ret = true;
        return ret;
    }

    public int GetPacketSize()
    {
        return (int)SmpmPacketsSize.Big;
    }
}
