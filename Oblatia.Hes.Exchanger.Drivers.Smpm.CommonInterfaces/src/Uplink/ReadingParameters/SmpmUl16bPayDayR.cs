/*
 * Packs and parses an uplink reading-parameters packet whose payload is one byte, PayDay. The
 * value is limited to 1–254 when packing and again after unpacking. It is written as an 8-bit
 * field right after the header handled by the shared base.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bPayDayR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bPayDayR(byte payDay)
    {
        PayDay = payDay;
    }

    public SmpmUl16bPayDayR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.PayDay;
    public byte PayDay { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// This excludes exactly two byte values: 0 and 255. Serialise and Deserialise both call it, so
    /// neither can pass through this class.
    /// </summary>
    private static bool SmpmValidatePayDay(byte payDay)
    {
        return payDay is >= 1 and <= 254;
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


        // Checking first means an invalid PayDay returns false before the header is written into
        // buf.
        if (!SmpmValidatePayDay(PayDay))
        {
            return ret;
        }

        ptrRest += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (ptrRest == 0)
        {
            return ret;
        }

        // All 8 bits of the byte are packed, starting at the offset returned for the header.
        ptrRest += SmpmCommonBase.SmpmPackField(PayDay, 8, ref buf,
            ptrRest);

        // 20 header bits plus 8 value bits give 28. Any other total means the pack failed.
        if (ptrRest != 28)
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

        var payDay = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref ptrRest,
            8);

        // A byte read as 0 or 255 makes Deserialise return null instead of a packet.
        if (!SmpmValidatePayDay(payDay))
        {
            return null;
        }

        return new SmpmUl16bPayDayR(payDay);
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
