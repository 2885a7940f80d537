/*
 * Packs and parses an uplink reading-parameters packet that carries one 32-bit unsigned value,
 * LimUVal. Serialise writes the header through the shared base and then packs the value behind it.
 * Deserialise validates the header through the base before it reads the 32-bit value back.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bLimUValR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bLimUValR(uint limUVal)
    {
        LimUVal = limUVal;
    }

    public SmpmUl16bLimUValR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.LimUVal;
    public uint LimUVal { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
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
        // The value's offset comes from the header length returned here. Zero means the header was
        // not written, so the method gives up before packing the value.
        ptrRest += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (ptrRest == 0)
        {
            return ret;
        }

        ptrRest += SmpmCommonBase.SmpmPackField(LimUVal, 32,
            ref buf, ptrRest);


        // The 20-bit header and the 32-bit value must add up to exactly 52 bits. Otherwise the
        // method returns false.
        if (ptrRest != 52)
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

        // Reading resumes at the offset after the checked header. The value is not range-checked,
        // so every 32-bit pattern is accepted.
        var limUVal = (uint)SmpmCommonBase.SmpmGetValFromField(in buf, ref ptrRest,
            32);


        return new SmpmUl16bLimUValR(limUVal);
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
