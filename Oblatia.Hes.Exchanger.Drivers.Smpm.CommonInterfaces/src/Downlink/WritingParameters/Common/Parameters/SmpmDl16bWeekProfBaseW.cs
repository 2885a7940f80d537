/*
 * Holds a week of seven day-profile numbers and encodes them, with an error code, as a downlink
 * write whose parameter number each subclass supplies. Serialise validates the profile numbers
 * (0–31) and ErrCode (0–62) before writing the common header. It packs each entry in 5 bits,
 * places ErrCode at fixed offset 122, and succeeds only if the total equals SmpmDl16bGetDataSize.
 * CommonDeserialise<T> fills a fresh T in the same order and validates after reading.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

public class SmpmWeekProfW
{
    /// <summary>
    /// Seven slots, one per day; the constructor replaces the initializer's array with another of
    /// the same size. Serialise and CommonDeserialise walk however many elements the array has, so
    /// assigning another length changes the packet.
    /// </summary>
    public byte[] DayProfs { get; set; } = new byte[7];

    public SmpmWeekProfW()
    {
        DayProfs = new byte[7];
    }

    public bool SmpmValidateWeekProf()
    {
        foreach (var dayProf in DayProfs)
        {
            // 0–31 is the full range of the 5-bit field each entry is packed into.
            var res = dayProf is >= 0 and <= 31;
            if (!res)
                return false;
        }

        return true;
    }
}

public abstract class
    SmpmDl16bWeekProfBaseW : SmpmDl16bWritingParametersBase
{
    public SmpmDl16bWeekProfBaseW(SmpmWeekProfW smpmWeekProf)
    {
        SmpmWeekProfW = smpmWeekProf;
    }

    // Parameterless constructor for deserialization purposes
    public SmpmDl16bWeekProfBaseW()
    {
        SmpmWeekProfW = new SmpmWeekProfW();
    }

    // Common parameters
    public SmpmWeekProfW SmpmWeekProfW { get; set; } = new();
    public byte ErrCode { get; set; }
    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public abstract WriteSettingNumbers WriteParamNum { get; }

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    
    public bool Serialise(ref byte[] buf)
    {
        var ret = false;
        uint res = 0;

        if (!SmpmWeekProfW.SmpmValidateWeekProf())
        {
            return ret;
        }

        if (!SmpmValidateErrCode(ErrCode))
        {
            return ret;
        }

        res += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (res == 0)
            return ret;

        for (var i = 0; i < SmpmWeekProfW.DayProfs.Length; i++)
        {
            res += SmpmPackField(SmpmWeekProfW.DayProfs[i], 5, ref buf, res);
        }

        // The seven 5-bit entries take 35 bits; ErrCode then ends at 122 + 6 = 128 whatever the
        // header length.
        res = 122;
        res += SmpmPackField(ErrCode, 6, ref buf, res);

        ret = res == (int)SmpmPacketSizes.SmpmDl16bGetDataSize;
        return ret;
    }

    private static bool SmpmValidateErrCode(byte errCode)
    {
        // 62 equals CommonProfErrors.Err; 63, the only other 6-bit value, is rejected.
        return errCode is >= 0 and <= 62;
    }

    public static bool CommonDeserialise<T>(in byte[] buf, int size, out T weekProf) where T : SmpmDl16bWeekProfBaseW, new()
    {
        weekProf = new T();
        var ret = false;
        var res = CommonDeserialise(in buf, size, CmdNum, weekProf.WriteParamNum);
        if (res == 0)
            return ret;


        for (var i = 0; i < weekProf.SmpmWeekProfW.DayProfs.Length; i++)
        {
            weekProf.SmpmWeekProfW.DayProfs[i] = (byte)SmpmGetValFromField(in buf, ref res, 5);
        }

        res = 122;
        weekProf.ErrCode = (byte)SmpmGetValFromField(in buf, ref res, 6);


        if (!weekProf.SmpmWeekProfW.SmpmValidateWeekProf())
        {
            return ret;
        }

        if (!SmpmValidateErrCode(weekProf.ErrCode))
        {
            return ret;
        }

        ret = true;
        return ret;
    }

    public int GetPacketSize()
    {
        return (int)SmpmPacketsSize.Big;
    }
}
