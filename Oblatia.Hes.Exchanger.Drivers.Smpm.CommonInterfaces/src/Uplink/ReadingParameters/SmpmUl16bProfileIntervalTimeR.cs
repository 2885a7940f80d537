/*
 * Carries a profile interval time as a 12-bit field after the shared read-parameters header.
 * Serialise checks the range, writes the header with CommonSerialize and then packs the field.
 * Deserialise reads the header and the field, then applies the same range check, so both
 * directions keep one limit.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bProfileIntervalTimeR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bProfileIntervalTimeR(ushort intervalTime)
    {
        IntervalTime = intervalTime;
    }

    public SmpmUl16bProfileIntervalTimeR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.ProfileIntervalTime;
    public ushort IntervalTime { get; set; }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateIntervalTime(ushort intervalTime)
    {
        // 4095 is the largest number 12 bits can hold, so any value that passes fits the field
        // packed in Serialise. The lower bound always holds for a ushort.
        return intervalTime is >= 0 and <= 4095;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        bool res = false;
        uint pos = 0;

        if (!SmpmValidateIntervalTime(IntervalTime))
        {
            return res;
        }

        // Serialization
        pos += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (pos == 0) return res;

        pos += SmpmPackField(IntervalTime, 12, ref buf, pos);

        // This is true only when the running bit count ends at 32, for example 20 header bits plus
        // the 12-bit field.
        res = pos == 32;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        // Zero is the failure value of the header read, so null is returned and the field is never
        // read.
        if (pos == 0) return null;

        var intervalTime = (ushort)SmpmGetValFromField(in buf, ref pos, 12);
        if (!SmpmValidateIntervalTime(intervalTime))
        {
            return null;
        }

        return new SmpmUl16bProfileIntervalTimeR(intervalTime);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
