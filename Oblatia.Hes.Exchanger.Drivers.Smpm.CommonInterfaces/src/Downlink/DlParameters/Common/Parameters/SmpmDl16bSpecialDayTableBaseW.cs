/*
 * Holds the shared wire logic for the special-days-table write packet. After the common 20-bit
 * header, its payload is just a 2-bit method selector, kept in the abstract Index property.
 * Subclasses provide storage for Index, and CommonSerialiseW and CommonDeserialiseW add that
 * selector on top of the base header routines.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common.Parameters;

/// <summary>
/// Включение в специальное расписание отдельных календарных дат.
/// </summary>
public abstract class SmpmDl16bSpecialDayTableBaseW : SmpmDl16bWritingParametersBase
{
    public static SmpmPacketsDlId CmdNum => SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public static WriteSettingNumbers WriteParamNum => WriteSettingNumbers.SpecialDaysTable;
    public abstract SpecialDaysTableMethods Index { get; set; }

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateIndex(SpecialDaysTableMethods index)
    {
        return Enum.IsDefined(typeof(SpecialDaysTableMethods), index);
    }

    public uint CommonSerialiseW(ref byte[] buf)
    {
        uint startIndex = 0;
        // If Index is not a named SpecialDaysTableMethods value, the method returns 0 before
        // writing anything, which is the same failure result as a failed header.
        if (!SmpmValidateIndex(Index)) return startIndex;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0) return startIndex;    
        startIndex += SmpmCommonBase.SmpmPackField((byte)Index, 2, ref buf, startIndex);
        return startIndex;
    }

    public static int CommonDeserialiseW<T>(in byte[] buf, int size, out T specialDayTableW)
        where T : SmpmDl16bSpecialDayTableBaseW, new()
    {
        specialDayTableW = new T();

        var startIndex = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
        if (startIndex == 0) return startIndex;
        
        // The selector is read from bit 20, right after the header. When the header check fails,
        // the method returns 0 but still hands back a default-constructed T.
        specialDayTableW.Index = (SpecialDaysTableMethods)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 2);
        if (!SmpmValidateIndex(specialDayTableW.Index)) return startIndex;

        return startIndex;
    }
    
    public int GetPacketSize()
    {
        return 16;
    }
}
