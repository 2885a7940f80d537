/*
 * Holds one 16-byte uplink layout for energy packets that carry an index, a tariff number, a
 * two-bit energy type and four readings, each with its own validity flag. CommonSerialise checks
 * the tariff number and the readings and then packs them with SmpmPackField. The static
 * CommonDeserialise checks size and header id, unpacks the same bits by hand into ref variables,
 * and applies the same checks. The first reading has a 27-bit field and a limit of 999,999.99,
 * while the other three use 23-bit fields and a limit of 83,886.07; all are sent as hundredths.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy.Common;

public abstract class SmpmUl16bEnergyBase
{
    /// <summary>
    /// Sent in nine bits, bits 11 to 19, and range checked by neither path.
    /// </summary>
    public ushort Idx { get; set; }

    /// <summary>
    /// Sent in four bits, bits 20 to 23; both paths accept only 0 to 4.
    /// </summary>
    public byte TarNum { get; set; }

    /// <summary>
    /// Тип измерения энергии
    /// </summary>
    public SmpmEneType EneType { get; set; }

    /// <summary>
    /// Достоверность
    /// </summary>
    public bool Valid0 { get; set; }
    /// <summary>
    /// Sent as hundredths in 27 bits, bits 27 to 53, right after Valid0.
    /// </summary>
    public double Energy0 { get; set; }

    /// <summary>
    /// Достоверность
    /// </summary>
    public bool Valid1 { get; set; }
    /// <summary>
    /// Sent as hundredths in 23 bits, bits 55 to 77. Energy2 and Energy3 follow the same pattern,
    /// each 24 bits further on.
    /// </summary>
    public double Energy1 { get; set; }

    /// <summary>
    /// Достоверность
    /// </summary>
    public bool Valid2 { get; set; }
    public double Energy2 { get; set; }

    /// <summary>
    /// Достоверность
    /// </summary>
    public bool Valid3 { get; set; }
    public double Energy3 { get; set; }

    /// <summary>
    /// Returns false without packing when the tariff number or a reading is out of range, and true
    /// only when 126 bits were written. The checks come first because Convert.ToUInt64 throws on a
    /// negative reading. Validity flags, Idx and EneType are packed unchecked.
    /// </summary>
    public bool CommonSerialise(ref byte[] buf, SmpmPacketsUlId cmdNum)
    {
        bool res = false;

        if (!SmpmValidateTarNum(TarNum) ||
            !SmpmValidateEnergyPeriodOn(Energy0) ||
            !SmpmValidateEnergyPeriodFor(Energy1) ||
            !SmpmValidateEnergyPeriodFor(Energy2) ||
            !SmpmValidateEnergyPeriodFor(Energy3))
        {
            return res;
        }


        // After the common header come Idx 9, TarNum 4 and EneType 2, then each reading's validity
        // bit followed by its value.
        uint bitPos = 0;

        //Ul logic id
        bitPos += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 0x7F, SmpmCommonBase.CmdNumLowerPartLength, ref buf, bitPos);
        //phyId bit
        bitPos += SmpmCommonBase.SmpmPackField(1, SmpmCommonBase.PhyIdLength, ref buf, bitPos);
        //Ul logic id
        bitPos += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, SmpmCommonBase.CmdNumHigherPartLength, ref buf, bitPos);
        //empty bit
        bitPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitPos);

        //Idx
        bitPos += SmpmCommonBase.SmpmPackField(Idx, 9, ref buf, bitPos);
        //TarNum
        bitPos += SmpmCommonBase.SmpmPackField(TarNum, 4, ref buf, bitPos);
        //EneType
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneType), 2, ref buf, bitPos);
        //Valid0
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid0), 1, ref buf, bitPos);
        //Energy0
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy0 * 100), 27, ref buf, bitPos);
        //Valid1
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid1), 1, ref buf, bitPos);
        //Energy1
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy1 * 100), 23, ref buf, bitPos);
        //Valid2
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid2), 1, ref buf, bitPos);
        //Energy2
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy2 * 100), 23, ref buf, bitPos);
        //Valid3
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid3), 1, ref buf, bitPos);
        //Energy3
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy3 * 100), 23, ref buf, bitPos);


        // 11 + 9 + 4 + 2 + (1 + 27) + 3 × (1 + 23) = 126, which leaves the top two bits of byte 15
        // unused.
        res = bitPos == 126;

        return res;
    }

    /// <summary>
    /// Returns false when size is below UlSize, the header does not carry cmdNum, or a check fails.
    /// Every output is written before the checks run, so on a false return the outputs hold the
    /// decoded values.
    /// </summary>
    public static bool CommonDeserialise(in byte[] buf, int size, SmpmPacketsUlId cmdNum, ref ushort idx, ref byte tarNum, 
        ref SmpmEneType eneType, 
        ref bool valid0, ref double energy0, 
        ref bool valid1, ref double energy1, 
        ref bool valid2, ref double energy2, 
        ref bool valid3, ref double energy3)
    {
        if (size < SmpmCommonBase.UlSize) return false;

        bool res = false;

        //check logic id
        res = SmpmCommonBase.SmpmCheckId(buf, size, cmdNum, SmpmDffType.SmpmDff83);
        // Fields are read least significant bit first. Idx takes its low five bits from the top of
        // byte 1 and its high four from the bottom of byte 2, so byte 1 = 0x18 and byte 2 = 0x01
        // give (1 << 5) | 3 = 35.
        if (!res) return false;

        //Idx
        idx = (ushort)((((buf[2] & 0x0F) << 5) |
                                ((buf[1] & 0xF8) >> 3)));
        //TarNum
        tarNum = (byte)((buf[2] & 0xF0) >> 4);
        //EneType
        eneType = (SmpmEneType)(buf[3] & 0x03);
        //Valid0
        valid0 = Convert.ToBoolean((buf[3] & 0x04) >> 2);
        //Energy0
        energy0 = (((((buf[6] & 0x3F) << 21) |
                                    (buf[5] << 13) |
                                    (buf[4] << 5) |
                                    (((buf[3] & 0xF8) >> 3)))) /
                    100.0);
        //Valid1
        valid1 = Convert.ToBoolean((buf[6] & 0x40) >> 6);
        //Energy1
        energy1 = (((((buf[9] & 0x3F) << 17) |
                                    (buf[8] << 9) |
                                    (buf[7] << 1) |
                                    (((buf[6] & 0x80) >> 7)))) /
                    100.0);
        //Valid2
        valid2 = Convert.ToBoolean((buf[9] & 0x40) >> 6);
        //Energy2
        energy2 = (((((buf[12] & 0x3F) << 17) |
                                    (buf[11] << 9) |
                                    (buf[10] << 1) |
                                    (((buf[9] & 0x80) >> 7)))) /
                    100.0);
        //Valid3
        valid3 = Convert.ToBoolean((buf[12] & 0x40) >> 6);
        //Energy3
        energy3 = (((((buf[15] & 0x3F) << 17) |
                                    (buf[14] << 9) |
                                    (buf[13] << 1) |
                                    (((buf[12] & 0x80) >> 7)))) /
                    100.0);

        // check val
        if (!SmpmValidateTarNum(tarNum) ||
            !SmpmValidateEnergyPeriodOn(energy0) ||
            !SmpmValidateEnergyPeriodFor(energy1) ||
            !SmpmValidateEnergyPeriodFor(energy2) ||
            !SmpmValidateEnergyPeriodFor(energy3))
        {
            // EneType is not checked; its two bits always give 0 to 3.
            return false;
        }


        return true;
    }

    /// <summary>
    /// Limits Energy1 to Energy3 to (2^23 − 1) / 100 = 8,388,607 / 100 = 83,886.07, the most a
    /// 23-bit field of hundredths holds.
    /// </summary>
    private static bool SmpmValidateEnergyPeriodFor(double energy)
    {
        return (energy >= 0) && (energy <= 83_886.07);
    }

    /// <summary>
    /// A 27-bit field could reach 1,342,177.27, so this limit is below what the field can carry.
    /// </summary>
    private static bool SmpmValidateEnergyPeriodOn(double energy)
    {
        return (energy >= 0) && (energy <= 999_999.99);
    }

    /// <summary>
    /// A byte is never negative, so only the upper bound of 4 applies, although the 4-bit field
    /// could carry up to 15.
    /// </summary>
    private static bool SmpmValidateTarNum(byte tarNum)
    {
        return (tarNum >= 0) && (tarNum <= 4);
    }
}
