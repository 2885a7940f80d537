/*
 * Writes and reads the downlink packet that removes an entry from the special days table,
 * identified only by its 6-bit DayIndex. Serialise checks DayIndex against 0–63, writes the header
 * through CommonSerialiseW and appends the index. Deserialise reads the header into a new
 * instance, sets DayIndex from the next 6 bits and checks it again.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

public class SmpmDl16bSpecialDaysTableRemoveW : SmpmDl16bSpecialDayTableBaseW, ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bSpecialDaysTableRemoveW()
    {
    }

    public override SpecialDaysTableMethods Index { get; set; } = SpecialDaysTableMethods.Remove;

    public byte DayIndex { get; set; }

    private static bool SmpmValidateDayIndex(byte dayIndex)
    {
        return dayIndex >= 0 && dayIndex <= 63;
    }


    public bool Serialise(ref byte[]? buf)
    {
        var res = false;
        uint index = 0;
        if (!SmpmValidateDayIndex(DayIndex)) return res;
        index += CommonSerialiseW(ref buf);
        if (index == 0U)
            return res;

        index += SmpmCommonBase.SmpmPackField(DayIndex, 6U, ref buf, index); // DayIndex

        // 28 is the 22-bit header written by CommonSerialiseW plus the 6-bit DayIndex.
        res = index == 28U;

        return res;
    }

    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialiseW<SmpmDl16bSpecialDaysTableRemoveW>(buf, size, out var signal);
        if (index == 0)
            return null;

        signal.DayIndex = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 6);

        return !SmpmValidateDayIndex(signal.DayIndex) ? null : signal;
    }
}
