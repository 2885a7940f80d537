/*
 * Packs and parses an uplink reading-parameters packet whose payload is a single bit holding a
 * Topology value. Serialise checks that Val is a defined Topology member before writing the shared
 * header. Deserialise reads the bit back and checks it against the enum again. Besides the read
 * parameter number, the class also exposes a write-setting number.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bNetTopologyR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bNetTopologyR(Topology val)
    {
        Val = val;
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.NetTopology;

    public static WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.NetTopology;
    public Topology Val { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Enum.IsDefined accepts only declared Topology members. A value cast from any other integer
    /// fails, so it is neither packed nor returned from Deserialise.
    /// </summary>
    private static bool SmpmValidateVal(Topology val)
    {
        return Enum.IsDefined(typeof(Topology), val);
    }

    /// <summary>
    ///     Функция упаковки
    /// </summary>
    /// <param name="buf">
    ///     Буфер для упаковки
    /// </param>
    /// <returns>
    ///     Результат работы функции, true - ок, false - не ок
    /// </returns>
    public bool Serialise(ref byte[] buf)

    {
        var ret = false;

        var ptrRest = 0u;


        if (!SmpmValidateVal(Val))
        {
            return ret;
        }

        ptrRest += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (ptrRest == 0)
        {
            return ret;
        }

        // The enum is widened to ulong and only one bit is packed. Just the values 0 and 1 can
        // travel in this field.
        ptrRest += SmpmCommonBase.SmpmPackField((ulong)Val,
            1,
            ref buf, ptrRest);

        // The 20-bit header plus the 1-bit value gives 21. Any other count returns false.
        if (ptrRest != 21)
        {
            return ret;
        }

        ret = true;
        return ret;
    }


    /// <summary>
    ///     Функция распаковки
    /// </summary>
    /// <param name="buf">
    ///     Буфер для распаковки
    /// </param>
    /// <param name="size">
    ///     Размер буфера
    /// </param>
    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        var ptrRest = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (ptrRest == 0)
        {
            return null;
        }

        // The one-bit read yields 0 or 1, which is cast straight to Topology. If either number is
        // not a declared member, the check below rejects it.
        var val = (Topology)SmpmCommonBase.SmpmGetValFromField(in buf, ref ptrRest, 1);

        if (!SmpmValidateVal(val))
        {
            return null;
        }

        return new SmpmUl16bNetTopologyR(val);
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
