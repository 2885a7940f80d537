/*
 * Encodes and decodes the 16-byte uplink packet holding three currents, three voltages, three
 * power factors and a frequency. Serialise range-checks every value, scales the fractional ones to
 * integers and packs them after an 11-bit header. Deserialise reads the same fields from
 * hard-coded byte and bit positions, scales them back and rechecks the ranges, so the layouts in
 * both methods must stay in step.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
public class SmpmUl16bPowerSupplyParam : ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bPowerSupplyParamId;

    public SmpmUl16bPowerSupplyParam(double i1, double i2, double i3, ushort u1, ushort u2, ushort u3, double cosF1, double cosF2, double cosF3, double freq)
    {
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

    public SmpmUl16bPowerSupplyParam()
    {
    }
    public double I1 { get; set; }
    public double I2 { get; set; }
    public double I3 { get; set; }
    public ushort U1 { get; set; }
    public ushort U2 { get; set; }
    public ushort U3 { get; set; }
    public double CosF1 { get; set; }
    public double CosF2 { get; set; }
    public double CosF3 { get; set; }
    public double Freq { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    /// <summary>
    /// Each limit is the largest value its scaled field can hold: 1023 / 10 = 102.3 for the 10-bit
    /// frequency, 511 for a 9-bit voltage and 16383 / 100 = 163.83 for a 14-bit current.
    /// </summary>
    private static bool SmpmValidateFreq(double freq)
    {
        return freq >= 0 && freq <= 102.3;
    }
    private static bool SmpmValidateCosF(double cosF)
    {
        return cosF >= -1 && cosF <= 1;
    }
    private static bool SmpmValidateU(uint u)
    {
        return u is >= 0 and <= 511;
    }
    private static bool SmpmValidateI(double i)
    {
        return i >= 0 && i <= 163.83;
    }
    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        // buf must also be non-null; a failed check returns false before anything is packed.
        if (buf != null && SmpmValidateFreq(Freq) && SmpmValidateCosF(CosF1) 
                        && SmpmValidateCosF(CosF2) && SmpmValidateCosF(CosF3) && SmpmValidateU(U1) 
                        && SmpmValidateU(U2) && SmpmValidateU(U3) && SmpmValidateI(I1) && SmpmValidateI(I2) && SmpmValidateI(I3))
        {
            uint resSize = 0;
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0b01111111, 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(1, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, resSize);
            // Currents are sent in hundredths, so 12.34 becomes 1234, rounded to the nearest
            // integer by Convert.ToUInt64.
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I1 * 100), 14, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I2 * 100), 14, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I3 * 100), 14, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(U1, 9, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(U2, 9, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(U3, 9, ref buf, resSize);
            // Each power factor takes 8 bits: a sign bit that is set for negative values, then its
            // magnitude in hundredths.
            resSize += SmpmCommonBase.SmpmPackField(CosF1 < 0 ? (uint)1 : 0, 1, ref buf, resSize);
            // The magnitude is rounded, so 0.857 is sent as 86.
            resSize += SmpmCommonBase.SmpmPackField((ulong)Math.Round(Math.Abs(CosF1 * 100)), 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(CosF2 < 0 ? (uint)1 : 0, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)Math.Round(Math.Abs(CosF2 * 100)), 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(CosF3 < 0 ? (uint)1 : 0, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)Math.Round(Math.Abs(CosF3 * 100)), 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((Freq == 0) ? 0 : Convert.ToUInt64(Freq * 10), 10, ref buf, resSize);

            // 114 = 11 header bits + 42 current bits + 27 voltage bits + 24 power-factor bits + 10
            // frequency bits.
            res = resSize == 114;
        }

        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        const int requiredBufSize = 16;
        if (size < requiredBufSize)
            return null;

        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(buf, size, SmpmPacketsUlId.SmpmUl16bPowerSupplyParamId,
            SmpmDffType.SmpmDff83);
        if (!res)
            return null;

        // I1 starts at bit 3 of buf[1] and takes five bits there, all of buf[2] and bit 0 of
        // buf[3]; a raw 1234 gives 12.34.
        var i1 = (((buf[3] & 0b00000001) << 13) | (buf[2] << 5) | ((buf[1] & 0b11111000) >> 3)) / 100d;
        var i2 = (((buf[4] & 0b01111111) << 7) | ((buf[3] & 0b11111110) >> 1)) / 100d;
        var i3 = (((buf[6] & 0b00011111) << 9)| (buf[5] << 1) | ((buf[4] & 0b10000000) >> 7)) / 100d;
        var u1 = (ushort)(((buf[7] & 0b00111111) << 3) | ((buf[6] & 0b11100000) >> 5));
        var u2 = (ushort)(((buf[8] & 0b01111111) << 2) | ((buf[7] & 0b11000000) >> 6));
        var u3 = (ushort)(((buf[9] & 0b11111111) << 1) | ((buf[8] & 0b10000000) >> 7));
        // Bit 0 of each byte is the sign and bits 1 to 7 the magnitude. A magnitude above 100
        // decodes past 1, so the packet is rejected below.
        var cosF1 = (((buf[10] & 0b11111110) >> 1) / 100d) * ((buf[10] & 0b1) == 1 ? -1 : 1);
        var cosF2 = (((buf[11] & 0b11111110) >> 1) / 100d) * ((buf[11] & 0b1) == 1 ? -1 : 1);
        var cosF3 = (((buf[12] & 0b11111110) >> 1) / 100d) * ((buf[12] & 0b1) == 1 ? -1 : 1);
        // The frequency is all of buf[13] plus the two low bits of buf[14], in tenths, so a raw
        // 500 gives 50.0.
        var freq = (((buf[14] & 0b00000011) << 8) | buf[13]) / 10d;
        
        if (!SmpmValidateFreq(freq) || !SmpmValidateCosF(cosF1) ||
            !SmpmValidateCosF(cosF2) || !SmpmValidateCosF(cosF3) ||
            !SmpmValidateU(u1) || !SmpmValidateU(u2) || !SmpmValidateU(u3) ||
            !SmpmValidateI(i1) || !SmpmValidateI(i2) || !SmpmValidateI(i3))
            return null;
        return new SmpmUl16bPowerSupplyParam(i1, i2, i3, u1, u2, u3, cosF1, cosF2, cosF3, freq);
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
