/*
 * Packs and parses an uplink reading-parameters packet that carries a 9-bit value, Val. The value
 * is range-checked both before packing and after unpacking, so only values from 5 to 179 ever
 * leave or enter through this class. The shared base writes and checks the header in front of the
 * value.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bMeshChnlNumR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bMeshChnlNumR(ushort val)
    {
        Val = val;
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.MeshChnlNum;
    public ushort Val { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// 9 bits can hold 0 to 511, but only 5 to 179 pass. Both Serialise and Deserialise depend on
    /// this check to reject the rest.
    /// </summary>
    private static bool SmpmValidateVal(ushort val)
    {
        return val is >= 5 and <= 179;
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


        // Validation runs before anything is written, so a rejected Val leaves the buffer
        // untouched.
        if (!SmpmValidateVal(Val))
        {
            return ret;
        }

        ptrRest += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (ptrRest == 0)
        {
            return ret;
        }

        // Only the low 9 bits are packed. Values up to 179 fit in them.
        ptrRest += SmpmCommonBase.SmpmPackField(Val, 9,
            ref buf, ptrRest);

        // 20 header bits plus 9 value bits give 29. Any other total returns false.
        if (ptrRest != 29)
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

        var val = (ushort)SmpmCommonBase.SmpmGetValFromField(in buf, ref ptrRest,
            9);

        // A field read as 0–4 or 180–511 makes Deserialise return null instead of a packet.
        if (!SmpmValidateVal(val))
        {
            return null;
        }

        return new SmpmUl16bMeshChnlNumR(val);
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
