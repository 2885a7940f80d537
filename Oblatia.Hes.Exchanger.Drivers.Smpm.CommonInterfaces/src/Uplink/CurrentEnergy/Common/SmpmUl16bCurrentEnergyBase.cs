/*
 * Holds the 16-byte uplink layout that several current-energy packets share: an error flag, eight
 * tariff flags and four energy readings, each sent as hundredths in a 27-bit field. Derived
 * packets pass their own id to CommonSerialise, which validates the fields and then packs them
 * with SmpmPackField. They also pass it to the static CommonDeserialise, which checks size and
 * header, unpacks the same bits by hand into ref outputs and a caller's array, and validates the
 * result. Both paths allow at most three set tariff flags and each energy between 0 and
 * 999,999.99.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy.Common;

public abstract class SmpmUl16bCurrentEnergyBase
{
    /// <summary>
    /// Summary tariff fields
    /// </summary>
    public bool[] TarField { get; set; } = [false, false, false, false, false, false, false, false];
    /// <summary>
    /// Positive constructor
    /// </summary>
    public SmpmUl16bCurrentEnergyBase(bool errState, bool[] tarField, double eneSumm, double eneField1, double eneField2, double eneField3)
    {
        // The array is stored by reference, so later changes to the caller's array show up in
        // TarField.
        ErrState = errState;
        TarField = tarField;
        EneSumm = eneSumm;
        EneField1 = eneField1;
        EneField2 = eneField2;
        EneField3 = eneField3;
    }
    /// <summary>
    /// Object constructor
    /// </summary>
    public SmpmUl16bCurrentEnergyBase()
    {

    }

    /// <summary>
    /// Calculation execution status
    /// </summary>
    public bool ErrState { get; set; }

    /// <summary>
    /// Active and reactive energy in all tariffs
    /// </summary>
    public double EneSumm { get; set; }
    /// <summary>
    /// Active and reactive energy in tariff1
    /// </summary>
    public double EneField1 { get; set; }
    /// <summary>
    /// Active and reactive energy in tariff2
    /// </summary>
    public double EneField2 { get; set; }
    /// <summary>
    /// Active and reactive energy in tariff3
    /// </summary>
    public double EneField3 { get; set; }
    /// <summary>
    /// Counts the set flags and rejects more than three; the array length is not checked here.
    /// </summary>
    private static bool SmpmValidateTarField(bool[] tarField)
    {
        uint total = 0;
        foreach (var item in tarField)
        {
            total += Convert.ToUInt32(item);
        }
        return total <= 3;
    }
    /// <summary>
    /// The top of this range is 99,999,999 hundredths, which fits the 27-bit field whose maximum is
    /// 134,217,727. Negative values are rejected before Convert.ToUInt64 could throw on them.
    /// </summary>
    private static bool SmpmValidateEne(double eneSumm)
    {
        return (eneSumm >= 0) && (eneSumm <= 999_999.99);
    }

    /// <summary>
    /// Returns false without packing on a null buf or a failed check. Otherwise it returns true
    /// only when 128 bits were written, which needs TarField to hold exactly eight flags.
    /// </summary>
    public bool CommonSerialise(ref byte[] buf, SmpmPacketsUlId cmdNum)
    {
        bool res = false;

        if (buf == null) return res;

        if (!SmpmValidateTarField(TarField) ||
            !SmpmValidateEne(EneSumm) ||
            !SmpmValidateEne(EneField1) ||
            !SmpmValidateEne(EneField2) ||
            !SmpmValidateEne(EneField3))
        {
            return res;
        }

        uint bitPos = 0;

        //Ul logic id
        bitPos += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 0x7F, SmpmCommonBase.CmdNumLowerPartLength, ref buf, bitPos);
        //phyId bit
        bitPos += SmpmCommonBase.SmpmPackField(1, SmpmCommonBase.PhyIdLength, ref buf, bitPos);
        //Ul logic id
        bitPos += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, SmpmCommonBase.CmdNumHigherPartLength, ref buf, bitPos);
        //empty bit
        bitPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitPos);

        //ErrState
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(ErrState), 1, ref buf, bitPos);
        // Packs one bit per element, first element first, from bit 12 on.
        foreach (var tar in TarField)
        {
            //TarField
            bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(tar), 1, ref buf, bitPos);
        }
        //EneSumm
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneSumm * 100), 27, ref buf, bitPos);
        //EneField1
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneField1 * 100), 27, ref buf, bitPos);
        //EneField2
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneField2 * 100), 27, ref buf, bitPos);
        //EneField3
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneField3 * 100), 27, ref buf, bitPos);


        // Convert.ToUInt64 rounds each scaled energy to the nearest integer, so 1234.56 goes out
        // as 123456. The bits add up as 11 header + 1 + 8 + 4 × 27 = 128.
        res = bitPos == 128;

        return res;
    }

    /// <summary>
    /// Fills errState, tarField[0..7] and the four energies, and returns false when size is below
    /// UlSize, the header id is not cmdNum, or a decoded value fails validation; by then the
    /// outputs are already overwritten. tarField must be a non-null array of at least eight
    /// entries.
    /// </summary>
    public static bool CommonDeserialise(in byte[] buf, int size, SmpmPacketsUlId cmdNum, ref bool errState, bool[] tarField, ref double eneSumm, ref double eneField1, ref double eneField2, ref double eneField3)
    {
        if (size < SmpmCommonBase.UlSize) return false;

        bool res = false;

        //check logic id
        res = SmpmCommonBase.SmpmCheckId(in buf, size, cmdNum, SmpmDffType.SmpmDff83);
        if (!res) return false;

        //ErrState
        errState = Convert.ToBoolean((buf[1] & 0x08) >> 3);
        //TarField
        tarField[0] = Convert.ToBoolean((buf[1] & 0x10) >> 4);
        tarField[1] = Convert.ToBoolean((buf[1] & 0x20) >> 5);
        tarField[2] = Convert.ToBoolean((buf[1] & 0x40) >> 6);
        tarField[3] = Convert.ToBoolean((buf[1] & 0x80) >> 7);
        // Flags 4 to 7 sit in the low nibble of byte 2, after flags 0 to 3 in the high nibble of
        // byte 1.
        tarField[4] = Convert.ToBoolean((buf[2] & 0x01));
        tarField[5] = Convert.ToBoolean((buf[2] & 0x02) >> 1);
        tarField[6] = Convert.ToBoolean((buf[2] & 0x04) >> 2);
        tarField[7] = Convert.ToBoolean((buf[2] & 0x08) >> 3);
        //EneSumm
        eneSumm = (((((((buf[5] & 0x7F) << 20) |
                        (buf[4] << 12) |
                        (buf[3] << 4) |
                        (((buf[2] & 0xF0) >> 4)))) /
                        100.0)));
        //EneField1
        eneField1 = (((((((buf[9] & 0x03) << 25) |
                        (buf[8] << 17) |
                        (buf[7] << 9) |
                        (buf[6] << 1) |
                        (((buf[5] & 0x80) >> 7)))) /
                        100.0)));
        //EneField2
        eneField2 = (((((((buf[12] & 0x1F) << 22) |
                        (buf[11] << 14) |
                        (buf[10] << 6) |
                        (((buf[9] & 0xFC) >> 2)))) /
                        100.0)));
        //EneField3
        eneField3 = (((((((buf[15] << 19) |
                        (buf[14] << 11) |
                        (buf[13] << 3) |
                        (((buf[12] & 0xE0) >> 5)))) /
                        100.0))));

        // check val
        if (!SmpmValidateTarField(tarField) ||
            !SmpmValidateEne(eneSumm) ||
            !SmpmValidateEne(eneField1) ||
            !SmpmValidateEne(eneField2) ||
            !SmpmValidateEne(eneField3))
        {
            // EneSumm starts at bit 20 with the high nibble of byte 2. A 27-bit field can decode
            // to as much as 1,342,177.27, so values above 999,999.99 are rejected here.
            return false;
        }

        return true;
    }
}
