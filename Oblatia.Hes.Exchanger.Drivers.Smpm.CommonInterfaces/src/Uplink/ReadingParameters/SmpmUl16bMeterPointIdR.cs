/*
 * Packs and parses an uplink reading-parameters packet that carries one part of a value split into
 * pieces. Each part holds PartVal, 13 bytes packed at 8 bits each, followed by a 4-bit PartIdx.
 * PartIdx is checked against 1 to 5 in both directions. The shared base writes or checks the
 * 20-bit header in front, and the full layout fills exactly 128 bits.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bMeterPointIdR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Sets how many 8-bit fields Deserialise reads and how long the default array is. Serialise
    /// depends on PartVal having this length to reach 128 bits.
    /// </summary>
    public const int PartValLength = 13;

    /// <summary>
    /// The array is stored as passed, without a copy or a length check. Its length is only tested
    /// indirectly through the 128-bit total in Serialise.
    /// </summary>
    public SmpmUl16bMeterPointIdR(byte[] partVal, byte partIdx)
    {
        PartVal = partVal;
        PartIdx = partIdx;
    }


    public SmpmUl16bMeterPointIdR()
    {
        PartVal = new byte[PartValLength];
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.MeterPointId;
    public byte[] PartVal { get; set; } = new byte[PartValLength];

    public byte PartIdx { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// With 4 bits the field could hold 0 to 15, but only 1 to 5 are accepted.
    /// </summary>
    public static bool SmpmValidatePartIdx(byte partIdx)
    {
        return partIdx is >= 1 and <= 5;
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


        if (!SmpmValidatePartIdx(PartIdx))
        {
            return ret;
        }

        ptrRest += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (ptrRest == 0)
        {
            return ret;
        }

        // Each element takes 8 bits, so the payload grows with PartVal.Length rather than with
        // PartValLength.
        for (var i = 0; i < PartVal.Length; i++)
        {
            ptrRest += SmpmCommonBase.SmpmPackField(PartVal[i],
                8, ref buf, ptrRest);
        }

        ptrRest += SmpmCommonBase.SmpmPackField(PartIdx,
            4, ref buf, ptrRest);


        // 20 header bits + 13 × 8 data bits + 4 index bits = 128. A 12-byte PartVal would give
        // 120, so the method would return false.
        if (ptrRest != 128)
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


        // The parameterless constructor supplies a 13-byte array, so the loop reads exactly
        // PartValLength bytes.
        var ret = new SmpmUl16bMeterPointIdR();

        for (var i = 0; i < ret.PartVal.Length; i++)
        {
            ret.PartVal[i] = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref ptrRest,
                8);
        }


        ret.PartIdx = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref ptrRest,
            4);


        // The bytes are already read when an index outside 1–5 makes the whole packet null.
        if (!SmpmValidatePartIdx(ret.PartIdx))
        {
            return null;
        }


        return ret;
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
