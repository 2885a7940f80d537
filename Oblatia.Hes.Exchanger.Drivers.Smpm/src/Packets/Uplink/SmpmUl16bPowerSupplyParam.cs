/*
 * Holds one set of network readings (current, voltage and power factor for three phases, plus
 * frequency) and converts it to and from a 114-bit packed uplink packet. Serialise range-checks
 * every value with the SmpmValidate helpers, then writes an 11-bit header and the fields in wire
 * order through SmpmCommonBase.SmpmPackField. Deserialise reverses this by hand from fixed byte
 * and bit positions, scaling currents and power factors by 1/100 and frequency by 1/10, then
 * applies the same range checks. The two methods share no state, so any layout change must be made
 * in both.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

/// <summary>
/// Параметры сети
/// </summary>
public class SmpmUl16bPowerSupplyParam : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="i1">Ток фазы 1</param>
    /// <param name="i2">Ток фазы 2</param>
    /// <param name="i3">Ток фазы 3</param>
    /// <param name="u1">Напряжение фазы 1</param>
    /// <param name="u2">Напряжение фазы 2</param>
    /// <param name="u3">Напряжение фазы 3</param>
    /// <param name="cosF1">Коэфициент мощности фазы 1</param>
    /// <param name="cosF2">Коэфициент мощности фазы 2</param>
    /// <param name="cosF3">Коэфициент мощности фазы 3</param>
    /// <param name="freq">Частота цепи</param>
    public SmpmUl16bPowerSupplyParam(double i1, double i2, double i3, ushort u1, ushort u2, ushort u3, double cosF1,
        double cosF2, double cosF3, double freq)
    {
        // Values are stored without range checks; the limits are applied only in Serialise and
        // Deserialise.
        I1 = i1;
        I2 = i2;
        I3 = i3;
        U1 = u1;
        U2 = u2;
        U3 = u3;
        CosF1 = cosF1;
        CosF2 = cosF2;
        CosF3 = cosF3;
        Freq = freq;
    }
    /// <summary>
    /// Ток фазы 1
    /// </summary>
    public double I1 { get; set; }
    /// <summary>
    /// Ток фазы 2
    /// </summary>
    public double I2 { get; set; }
    /// <summary>
    /// Ток фазы 3
    /// </summary>
    public double I3 { get; set; }
    /// <summary>
    /// Напряжение фазы 1
    /// </summary>
    public ushort U1 { get; set; }
    /// <summary>
    /// Напряжение фазы 2
    /// </summary>
    public ushort U2 { get; set; }
    /// <summary>
    /// Напряжение фазы 3
    /// </summary>
    public ushort U3 { get; set; }
    /// <summary>
    /// Коэфициент мощности фазы 1
    /// </summary>
    public double CosF1 { get; set; }
    /// <summary>
    /// Коэфициент мощности фазы 2
    /// </summary>
    public double CosF2 { get; set; }
    /// <summary>
    /// Коэфициент мощности фазы 3
    /// </summary>
    public double CosF3 { get; set; }
    /// <summary>
    /// Частота цепи
    /// </summary>
    public double Freq { get; set; }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bPowerSupplyParamId;
    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;
    /// <summary>
    /// The explicit static interface member forwards to the public Deserialise, so generic code can
    /// parse through ISmpmPacket&lt;SmpmPacketsUlId&gt;; the null returned on failure passes
    /// straight through.
    /// </summary>
    static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);

    /// <summary>
    /// Each range matches its field width after scaling: frequency in tenths fits 10 bits (102.3
    /// gives 1023), and a power-factor magnitude in hundredths needs 7 bits (1 gives 100, field
    /// maximum 127).
    /// </summary>
    private static bool SmpmValidateFreq(double freq) => freq is >= 0 and <= 102.3;
    private static bool SmpmValidateCosF(double cosF) => cosF is >= -1 and <= 1;

    /// <summary>
    /// Voltages go unscaled into 9 bits (0..511); currents in hundredths go into 14 bits (163.83
    /// gives 16383).
    /// </summary>
    private static bool SmpmValidateU(uint u) => u is >= 0 and <= 511;
    private static bool SmpmValidateI(double i) => i is >= 0 and <= 163.83;

    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        // On a null buffer or any out-of-range value, false is returned before anything is
        // written.
        if (buf is null)
            return res;
        if (!SmpmValidateFreq(Freq) ||
            !SmpmValidateCosF(CosF1) ||
            !SmpmValidateCosF(CosF2) ||
            !SmpmValidateCosF(CosF3) ||
            !SmpmValidateU(U1) ||
            !SmpmValidateU(U2) ||
            !SmpmValidateU(U3) ||
            !SmpmValidateI(I1) ||
            !SmpmValidateI(I2) ||
            !SmpmValidateI(I3))
            return res;
        uint bitStreamSize = 0;
        // The header is 11 bits: the low 7 bits of CmdNum, a 1 bit, bits 7 and 8 of CmdNum, then a
        // 0 bit. Each call writes at offset bitStreamSize and adds its return value to it, so the
        // call order is the wire order.
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 127, 7, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(1, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitStreamSize);
        // Convert.ToUInt64 rounds half to even, so 1.005 A is sent as 100 or 101 depending on
        // floating-point error. The power-factor magnitudes below are rounded the same way.
        bitStreamSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I1 * 100), 14, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I2 * 100), 14, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I3 * 100), 14, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(U1, 9, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(U2, 9, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(U3, 9, ref buf, bitStreamSize);
        // Each power factor is a sign bit (1 for negative) followed by the rounded magnitude in
        // hundredths, so -0.42 is sent as 1 and then 42.
        bitStreamSize += SmpmCommonBase.SmpmPackField(CosF1 < 0 ? 1u : 0, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)Math.Round(Math.Abs(CosF1 * 100)), 7, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(CosF2 < 0 ? 1u : 0, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)Math.Round(Math.Abs(CosF2 * 100)), 7, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(CosF3 < 0 ? 1u : 0, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)Math.Round(Math.Abs(CosF3 * 100)), 7, ref buf, bitStreamSize);
        // Frequency is sent in tenths, so 50.0 is sent as 500.
        bitStreamSize += SmpmCommonBase.SmpmPackField(Freq == 0 ? 0 : Convert.ToUInt64(Freq * 10), 10, ref buf, bitStreamSize);
        // 11 + 3×14 + 3×9 + 3×8 + 10 = 114 bits, which is 15 bytes less 6 bits; any other total
        // makes the call return false.
        res = bitStreamSize == 15 * 8 - 6;
        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        // Buffers under 16 bytes are rejected before any byte is read, although the last field
        // ends in byte 14.
        if (size < 16)
            return null;
        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl16bPowerSupplyParamId,
            SmpmDffType.SmpmDff83);
        if (!res) return null;
        // The header fills byte 0 and the low 3 bits of byte 1, so I1 takes 5 bits from byte 1,
        // all of byte 2 and bit 0 of byte 3, 14 bits in all, then is divided by 100.
        var i1 = ((((buf[3] & 1) << 13) | (buf[2] << 5) | ((buf[1] & 248) >> 3))) / 100.0;
        var i2 = ((((buf[4] & 127) << 7) | ((buf[3] & 254) >> 1))) / 100.0;
        var i3 = (((buf[6] & 31) << 9) | (buf[5] << 1) | ((buf[4] & 128) >> 7)) / 100.0;
        // The voltages follow I3 at bit 53 and take 9 bits each, split across bytes 6 to 9.
        var u1 = (ushort)(((buf[7] & 63) << 3) | ((buf[6] & 224) >> 5));
        var u2 = (ushort)(((buf[8] & 127) << 2) | ((buf[7] & 192) >> 6));
        var u3 = (ushort)((buf[9] << 1) | ((buf[8] & 128) >> 7));
        // Bit 0 of bytes 10 to 12 is the sign and bits 1 to 7 are the magnitude; byte 0x55 gives
        // magnitude 42 with the sign set, so -0.42. Magnitudes 101 to 127 give values beyond ±1,
        // which the range check below rejects.
        var cosF1 = (((buf[10] & 254) >> 1) / 100.0) * ((buf[10] & 1) == 1 ? -1 : 1);
        var cosF2 = (((buf[11] & 254) >> 1) / 100.0) * ((buf[11] & 1) == 1 ? -1 : 1);
        var cosF3 = (((buf[12] & 254) >> 1) / 100.0) * ((buf[12] & 1) == 1 ? -1 : 1);
        // Frequency is byte 13 plus the low 2 bits of byte 14, 10 bits in tenths.
        var freq = (((buf[14] & 3) << 8 | (buf[13]))) / 10.0;
        // Any value out of range yields null rather than a partly valid packet.
        if (!SmpmValidateFreq(freq) ||
            !SmpmValidateCosF(cosF1) ||
            !SmpmValidateCosF(cosF2) ||
            !SmpmValidateCosF(cosF3) ||
            !SmpmValidateU(u1) ||
            !SmpmValidateU(u2) ||
            !SmpmValidateU(u3) ||
            !SmpmValidateI(i1) ||
            !SmpmValidateI(i2) ||
            !SmpmValidateI(i3))
            return null;
            
            return new SmpmUl16bPowerSupplyParam(i1, i2, i3, u1, u2, u3, cosF1, cosF2, cosF3, freq);
        
    }
}
