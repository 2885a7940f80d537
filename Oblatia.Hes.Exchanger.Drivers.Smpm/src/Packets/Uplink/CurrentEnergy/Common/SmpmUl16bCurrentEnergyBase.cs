/*
 * Shared encoder and decoder for 128-bit uplink energy packets. Each packet holds an error flag,
 * eight one-bit TarField flags and four energy readings stored as 27-bit counts of hundredths. A
 * subclass passes its own command id to CommonSerialise, which validates the properties and packs
 * them after the 11-bit id header. It also passes the id to the static CommonDeserialise, which
 * writes decoded values through ref parameters and a caller-supplied array.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.CurrentEnergy.Common;

public abstract class SmpmUl16bCurrentEnergyBase(bool errState, bool[] tarField, double eneSumm, double eneField1,
        double eneField2, double eneField3)
{
    /// <summary>
    /// Expected to hold 8 flags: deserialising fills indexes 0-7, and serialising reaches the
    /// 128-bit total only with 8 entries.
    /// </summary>
    public bool[] TarField { get; set; } = tarField;

    public bool ErrState { get; set; } = errState;
    public double EneSumm { get; set; } = eneSumm;
    public double EneField1 { get; set; } = eneField1;
    public double EneField2 { get; set; } = eneField2;
    public double EneField3 { get; set; } = eneField3;

    /// <summary>
    /// Counts the true entries: four true flags, as in {T,T,T,T,F,F,F,F}, give 4 and fail, while
    /// three or fewer pass.
    /// </summary>
    private static bool SmpmValidateTarField(bool[] tarField)
    {
        uint numberOfTarTrue = 0;

        foreach (var tar in tarField)
            numberOfTarTrue += Convert.ToUInt32(tar);

        return numberOfTarTrue <= 3;
    }

    /// <summary>
    /// The bound 999999.99 becomes 99999999 hundredths, below 2^27 = 134217728, so every accepted
    /// value fits its 27-bit field.
    /// </summary>
    private static bool SmpmValidateEne(double eneSumm)
    {
        return eneSumm is >= 0 and <= 999999.99;
    }

    public bool CommonSerialise(ref byte[] buf, SmpmPacketsUlId cmdNum)
    {
        var result = false;
        if (buf == null) return result;

        if (!SmpmValidateTarField(TarField) || !SmpmValidateEne(EneSumm) ||
            !SmpmValidateEne(EneField1) || !SmpmValidateEne(EneField2) ||
            !SmpmValidateEne(EneField3)) return result;

        uint offSetField = 0;
        offSetField += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 0x7f, 7, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x1, 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x0, 1, ref buf, offSetField);

        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(ErrState), 1, ref buf, offSetField);

        foreach (var tar in TarField)
            offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(tar), 1, ref buf, offSetField);

        // Convert.ToUInt64 rounds to the nearest value instead of truncating, so a product that
        // lands just below an integer such as 123456 still packs as 123456.
        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneSumm * 100), 27, ref buf, offSetField);

        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneField1 * 100), 27, ref buf, offSetField);

        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneField2 * 100), 27, ref buf, offSetField);

        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneField3 * 100), 27, ref buf, offSetField);

        // 11 header bits + 1 ErrState + 8 TarField + 4 × 27 energy bits = 128.
        result = offSetField == 128;
        return result;
    }

    /// <summary>
    /// Outputs are written before the range checks, so after a false return from validation they
    /// may already hold decoded values; tarField needs at least 8 slots.
    /// </summary>
    public static bool CommonDeserialise(in byte[] buf, uint size, SmpmPacketsUlId cmdNum, ref bool errState,
        bool[] tarField, ref double eneSumm, ref double eneField1, ref double eneField2, ref double eneField3)
    {
        if (size < 16) return false;

        var result = SmpmCommonBase.SmpmCheckId(in buf, size, cmdNum, SmpmDffType.SmpmDff83);
        if (!result) return false;

        errState = Convert.ToBoolean((buf[1] & 0x08) >> 3);
        tarField[0] = Convert.ToBoolean((buf[1] & 0x10) >> 4);
        tarField[1] = Convert.ToBoolean((buf[1] & 0x20) >> 5);
        tarField[2] = Convert.ToBoolean((buf[1] & 0x40) >> 6);
        tarField[3] = Convert.ToBoolean((buf[1] & 0x80) >> 7);
        tarField[4] = Convert.ToBoolean(buf[2] & 0x01);
        tarField[5] = Convert.ToBoolean((buf[2] & 0x02) >> 1);
        tarField[6] = Convert.ToBoolean((buf[2] & 0x04) >> 2);
        tarField[7] = Convert.ToBoolean((buf[2] & 0x08) >> 3);
        // eneSumm is bits 20-46: the high nibble of buf[2], then buf[3], buf[4] and the low 7 bits
        // of buf[5]. A raw count can reach 134217727 (1342177.27), which the check below rejects.
        eneSumm = (((buf[5] & 0x7F) << 20) | (buf[4] << 12) | (buf[3] << 4) | ((buf[2] & 0xF0) >> 4)) / 100.0;
        eneField1 = (((buf[9] & 0x03) << 25) | (buf[8] << 17) | (buf[7] << 9) | (buf[6] << 1) |
                     ((buf[5] & 0x80) >> 7)) / 100.0;
        eneField2 = (((buf[12] & 0x1F) << 22) | (buf[11] << 14) | (buf[10] << 6) | ((buf[9] & 0xFC) >> 2)) / 100.0;
        eneField3 = ((buf[15] << 19) | (buf[14] << 11) | (buf[13] << 3) | ((buf[12] & 0xE0) >> 5)) / 100.0;

        if (!SmpmValidateTarField(tarField) || !SmpmValidateEne(eneSumm) || !SmpmValidateEne(eneField1) ||
            !SmpmValidateEne(eneField2) || !SmpmValidateEne(eneField3)) return false;

        return true;
    }
}
