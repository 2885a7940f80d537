/*
 * Reads and writes the reading-parameters uplink packet for the second radio settings. These are
 * uplink and downlink frequency, baud and power, plus the LBT enable flag, force flag and time.
 * Baud rates are held as rates in the object and sent as one-byte codes through BoudDictionary,
 * which both directions share. Serialise validates the rates and LBT time, writes the shared
 * header, packs the fields and expects 124 bits. Deserialise returns null on a bad header or on a
 * baud code missing from the dictionary.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters;

public class SmpmUl16bRf2 : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static SettingNumbers ParamNum { get; } = SettingNumbers.Rf2;

    /// <summary>
    /// Maps each wire code 0 to 6 to a baud rate, doubling from 50 to 3200. Adding or changing an
    /// entry changes both encoding and decoding.
    /// </summary>
    public static Dictionary<byte, ushort> BoudDictionary = new()
        {{0, 50}, {1, 100}, {2, 200}, {3, 400}, {4, 800}, {5, 1600}, {6, 3200}};

    public SmpmUl16bRf2(uint ulFreq, ushort ulBoud, byte ulPw, uint dlFreq,
        ushort dlBoud, byte dlPw, bool lbtEn, bool lbtForce, byte lbtTime)
    {
        UlFreq = ulFreq;
        UlBoud = ulBoud;
        UlPw = ulPw;
        DlFreq = dlFreq;
        DlBoud = dlBoud;
        DlPw = dlPw;
        LbtEn = lbtEn;
        LbtForce = lbtForce;
        LbtTime = lbtTime;
    }

    public uint UlFreq { get; set; }
    public ushort UlBoud { get; set; }
    public byte UlPw { get; set; }
    public uint DlFreq { get; set; }
    public ushort DlBoud { get; set; }
    public byte DlPw { get; set; }
    public bool LbtEn { get; set; }
    public bool LbtForce { get; set; }
    public byte LbtTime { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    /// <summary>
    /// LBT time is packed into 6 bits, so 63 is the largest value it can carry.
    /// </summary>
    private bool SmpmValidateLbtTime(byte lbtTime) => lbtTime is >= 0 and <= 63;
    /// <summary>
    /// The range is checked along with membership in BoudDictionary. A value such as 300 is
    /// rejected here rather than packed as code 0.
    /// </summary>
    private bool SmpmValidateBoud(ushort ulBoud) => ulBoud is >= 0 and <= 3200 && BoudDictionary.ContainsValue(ulBoud);

    public bool Serialise(ref byte[] buf)
    {
        uint offsetBits = 0;
        if (!SmpmValidateBoud(UlBoud) || !SmpmValidateBoud(DlBoud) || !SmpmValidateLbtTime(LbtTime)) return false;

        offsetBits = CommonSerialize(ref buf, CmdNum, ParamNum);
        if (offsetBits == 0) return false;

        offsetBits += SmpmCommonBase.SmpmPackField(UlFreq, 32, ref buf, offsetBits);
        // Reverse lookup from rate to code, for example 400 to 3; SmpmValidateBoud has already
        // ensured a match exists.
        offsetBits += SmpmCommonBase.SmpmPackField(BoudDictionary.FirstOrDefault(x => x.Value == UlBoud).Key, 8, ref buf,
            offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(UlPw, 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(DlFreq, 32, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(BoudDictionary.FirstOrDefault(x => x.Value == DlBoud).Key, 8, ref buf,
            offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(DlPw, 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(LbtEn), 1, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(LbtForce), 1, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(LbtTime, 6, ref buf, offsetBits);

        // 124 bits is the 20-bit header plus 32 + 8 + 8 + 32 + 8 + 8 + 1 + 1 + 6 = 104 bits of
        // fields.
        return offsetBits == 124;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        var correctData = CommonDeserialise(in buf, size, CmdNum, ParamNum);
        if (!correctData) return null;

        var tempUlFreq = (uint)((buf[6] & 0xF) << 28 | buf[5] << 20 | buf[4] << 12 | buf[3] << 4 | ((buf[2] & 0xF0) >> 4));
        // The byte at bits 52 to 59 is a baud code; a code not in BoudDictionary, such as 7,
        // yields null rather than a rate.
        if (!BoudDictionary.TryGetValue((byte)(((buf[7] & 0xF) << 4) | ((buf[6] & 0xF0) >> 4)), out var tempUlBaud)) return null;
        var tempUlPw = (byte)(((buf[8] & 0xF) << 4) | ((buf[7] & 0xF0) >> 4));
        var tempDlFreq = (uint)((buf[12] & 0xF) << 28 | buf[11] << 20 | buf[10] << 12 | buf[9] << 4 | ((buf[8] & 0xF0) >> 4));
        if (!BoudDictionary.TryGetValue((byte)(((buf[13] & 0xF) << 4) | ((buf[12] & 0xF0) >> 4)), out var tempDlBaud)) return null;

        var tempDlPw = (byte)(((buf[14] & 0xF) << 4) | ((buf[13] & 0xF0) >> 4));
        // Bit 116 is the top nibble's lowest bit in buf[14]; the force flag follows at bit 117.
        var tempLbtEnable = Convert.ToBoolean((buf[14] & 0x10) >> 4);
        var tempLbtForceEnable = Convert.ToBoolean((buf[14] & 0x20) >> 5);
        // LBT time spans bits 118 to 123: two bits from the top of buf[14] and four from the low
        // nibble of buf[15]. buf[14] = 0xC0 and buf[15] = 0x05 give (5 << 2) | 3 = 23. Six bits
        // cannot exceed 63, so no range check follows.
        var tempLbtTime = (byte)(((buf[15] & 0xF) << 2) | ((buf[14] & 0xC0) >> 6));
        
        return new SmpmUl16bRf2(tempUlFreq, tempUlBaud, tempUlPw, tempDlFreq, tempDlBaud, tempDlPw, tempLbtEnable, tempLbtForceEnable, tempLbtTime);
    }
}
