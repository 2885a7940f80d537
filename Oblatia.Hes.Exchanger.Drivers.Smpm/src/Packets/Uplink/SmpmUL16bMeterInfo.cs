using Oblatia.Hes.Exchanger.Drivers.Smpm;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

/// <summary>
/// Ответ со служебной информацией от счетчика
/// </summary>
public class SmpmUl16bMeterInfo : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="serialNum">Серийный номер</param>
    /// <param name="sCSDv0">Версия  программного обеспечения</param>
    /// <param name="sCSDv1">Подверсия программного обеспечения</param>
    /// <param name="sCSDv2">Номер релиза  программного обеспечения</param>
    /// <param name="sCSDv4">Модификация прошивки</param>
    /// <param name="cTI">Коэффициент трансформации по току</param>
    /// <param name="cTU">Коэффициент трансформации по напряжению</param>
    public SmpmUl16bMeterInfo(ulong serialNum, byte sCSDv0, byte sCSDv1, ushort sCSDv2, byte sCSDv4, ushort cTI, ushort cTU)
    {
        SerialNum = serialNum;
        SCSDv0 = sCSDv0;
        SCSDv1 = sCSDv1;
        SCSDv2 = sCSDv2;
        SCSDv4 = sCSDv4;
        CTI = cTI;
        CTU = cTU;
    }
    /// <summary>
    /// Серийный номер
    /// </summary>
    public ulong SerialNum { get; set; }
    /// <summary>
    /// Версия программного обеспечения
    /// </summary>
    public byte SCSDv0 { get; set; }
    /// <summary>
    /// Подверсия программного обеспечения
    /// </summary>
    public byte SCSDv1 { get; set; }
    /// <summary>
    /// Номер релиза программного обеспечения
    /// </summary>
    public ushort SCSDv2 { get; set; }
    /// <summary>
    /// Модификация прошивки
    /// </summary>
    public byte SCSDv4 { get; set; }
    /// <summary>
    /// Коэффициент трансформации по току
    /// </summary>
    public ushort CTI { get; set; }
    /// <summary>
    /// Коэффициент трансформации по напряжению
    /// </summary>
    public ushort CTU { get; set; }

    /// <summary>
    /// The packet id is wider than seven bits, so Serialise splits it: the low 7 bits go first and
    /// bits 7–8 go in a 2-bit field after a marker bit.
    /// </summary>
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bMeterInfoId;
    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);


    /// <summary>
    /// Fifteen decimal digits at most; 999999999999999 fits in the 50-bit field packed below. The
    /// lower bound always holds for ulong.
    /// </summary>
    private static bool SmpmValidateSerialNum(ulong serialNum) => serialNum is >= 0 and <= 999999999999999;
    /// <summary>
    /// A transformation ratio of zero is rejected; 4095 is the largest value a 12-bit field holds.
    /// </summary>
    private static bool SmpmValidateCt(ushort ct) => ct is >= 1 and <= 4095;

    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        if (buf is null)
            return res;
        // Validation runs before any packing, so a rejected object leaves the buffer untouched.
        if (!SmpmValidateSerialNum(SerialNum) ||
            !SmpmValidateCt(CTI) ||
            !SmpmValidateCt(CTU))
            return res;
        uint bitStreamSize = 0;
        // Header layout: 7 low id bits, a 1 bit, 2 high id bits, then a 0 bit, 11 bits in all
        // before the payload.
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 127, 7, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(1, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(SerialNum, 50, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(SCSDv0, 8, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(SCSDv1, 8, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(SCSDv2, 16, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(SCSDv4, 8, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(CTI, 12, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(CTU, 12, ref buf, bitStreamSize);
        // The header takes 11 bits and the payload takes 50+8+8+16+8+12+12 = 114 bits, 125 in all.
        // That is 16 bytes less 3 bits; any other total means a field did not pack as expected.
        res = bitStreamSize == 16 * 8 - 3;
        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        // Buffers shorter than 16 bytes are rejected before any index is read, so the reads up to
        // buf[15] below stay in range.
        if (size < 16)
            return null;
        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl16bMeterInfoId,
            SmpmDffType.SmpmDff83);
        if (!res) return null;
        // The 11-bit header ends at bit 3 of byte 1, so the serial number starts at the top five
        // bits of buf[1]. It is rebuilt little-endian across bytes 1–7.
        ulong serialNum =
            ((ulong)(buf[7] & 0x1F) << 45) | ((ulong)buf[6] << 37) | ((ulong)buf[5] << 29) | ((ulong)buf[4] << 21) |
            ((ulong)buf[3] << 13) | ((ulong)buf[2] << 5) | ((ulong)(buf[1] & 0xF8) >> 3);
        // From here every field is offset by 3 bits: it takes the upper 3 bits of one byte and the
        // lower 5 bits of the next.
        var SCSDv0 = (byte)(((buf[8] & 0x1F) << 3) | ((buf[7] & 0xE0) >> 5));
        var SCSDv1 = (byte)(((buf[9] & 0x1F) << 3) | ((buf[8] & 0xE0) >> 5));
        var SCSDv2 = (ushort)(((buf[11] & 0x1F) << 11) | (buf[10] << 3) | ((buf[9] & 0xE0) >> 5));
        var SCSDv4 = (byte)(((buf[12] & 0x1F) << 3) | ((buf[11] & 0xE0) >> 5));
        var ctI = (ushort)(((buf[14] & 0x01) << 11) | (buf[13] << 3) | ((buf[12] & 0xE0) >> 5));
        // CTU starts at bit 1 of byte 14, after the top bit of CTI, and ends in the low 5 bits of
        // byte 15.
        var ctU = (ushort)(((buf[15] & 0x1F) << 7) | ((buf[14] & 0xFE) >> 1));
        // Decoded values are checked against the same limits Serialise uses, so any object that is
        // returned can be serialised again.
        if (!SmpmValidateSerialNum(serialNum) ||
            !SmpmValidateCt(ctI) ||
            !SmpmValidateCt(ctU))
            return null;
        return new SmpmUl16bMeterInfo(serialNum, SCSDv0, SCSDv1, SCSDv2, SCSDv4, ctI, ctU);
    }
}
