/*
 * Carries a meter status snapshot: two 32-bit counters, a battery reading, a signed temperature,
 * relay state, ten SelfDi flags, seal and alarm flags, and a two-bit balance enum. Serialise packs
 * these after the 11-bit id header into 109 bits. Deserialise checks the id with SmpmCheckId and
 * pulls the same fields out of the first 14 bytes with masks and shifts. Only the battery value
 * and the two enums are range-checked, in both directions.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

public class SmpmUl16bMeterCondition : ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum => SmpmPacketsUlId.SmpmUl16bMeterConditionId;
    public uint CurrRTC { get; set; }
    public uint WorkTime { get; set; }
    public double Ubat { get; set; }
    public sbyte Temper { get; set; }
    public bool RelayLoad { get; set; }
    public SmpmRelaySwitch RelaySwitch { get; set; }
    /// <summary>
    /// Must hold exactly ten flags for the packed length to come out at 109 bits.
    /// </summary>
    public bool[] SelfDi { get; set; } = new bool[10];
    public bool SealKlemm { get; set; }
    public bool SealCase { get; set; }
    public bool RFField { get; set; }
    public bool BadPhase { get; set; }
    public bool PowerDir { get; set; }
    public SmpmCnlBalance CnlBalance { get; set; }
    public bool Magnet { get; set; }
    public bool TarAlarm { get; set; }

    public SmpmUl16bMeterCondition(
        uint currRTC,
        uint workTime,
        double ubat,
        sbyte temper,
        bool relayLoad,
        SmpmRelaySwitch relaySwitch,
        bool[] selfDi, 
        bool sealKlemm,
        bool sealCase,
        bool rfField,
        bool badPhase,
        bool powerDir,
        SmpmCnlBalance cnlBalance,
        bool magnet,
        bool tarAlarm)
    {
        CurrRTC = currRTC;
        WorkTime = workTime;
        Ubat = ubat;
        Temper = temper;
        RelayLoad = relayLoad;
        RelaySwitch = relaySwitch;
        SelfDi = selfDi;
        SealKlemm = sealKlemm;
        SealCase = sealCase;
        RFField = rfField;
        BadPhase = badPhase;
        PowerDir = powerDir;
        CnlBalance = cnlBalance;
        Magnet = magnet;
        TarAlarm = tarAlarm;
    }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateCnlBalance(SmpmCnlBalance cnlBalance)
    {
        // The enum travels in 2 bits; IsDefined rejects any of the four codes the enum does not
        // name.
        return Enum.IsDefined(typeof(SmpmCnlBalance), cnlBalance);
    }

    private static bool SmpmValidateRelaySwitch(SmpmRelaySwitch relaySwitch)
    {
        // Same 2-bit rule as for CnlBalance.
        return Enum.IsDefined(typeof(SmpmRelaySwitch), relaySwitch);
    }

    private static bool SmpmValidateUbat(double uBat)
    {
        // Zero has its own code; any other value must map into codes 1..15, which is 2.2..3.6 in
        // steps of 0.1.
        return uBat == 0 || (uBat >= 2.2 && uBat <= 3.6);
    }

    public bool Serialise(ref byte[] buf)
    {
        // buf must be non-null, zeroed and at least 14 bytes, as SmpmPackField indexes and ORs
        // into it directly.
        var parseStatus = false;

        if (!SmpmValidateUbat(Ubat) || !SmpmValidateRelaySwitch(RelaySwitch) || !SmpmValidateCnlBalance(CnlBalance))
        {
            return parseStatus;
        }

        var pos = 0u;

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(CmdNum) & 0x7F, 7, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(1, 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(CmdNum) >> 7, 2, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, pos);

        // CurrRTC fills bits 11-42 and WorkTime bits 43-74, 32 bits each.
        pos += SmpmCommonBase.SmpmPackField(CurrRTC, 32, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(WorkTime, 32, ref buf, pos);

        // Battery code = round(Ubat × 10) − 21. For example 3.0 gives 30 − 21 = 9, and 0 stays
        // reserved for a zero reading.
        pos += SmpmCommonBase.SmpmPackField(Ubat == 0 ? 0 : Convert.ToUInt64(Ubat * 10) - 21, 4, ref buf, pos);

        // Sent as a two's-complement byte, so −5 goes out as 251.
        pos += SmpmCommonBase.SmpmPackField(unchecked((byte)Temper), 8, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RelayLoad), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField((byte)RelaySwitch, 2, ref buf, pos);

        // The SelfDi flags go out in array order at bits 90-99.
        foreach (var b in SelfDi)
        {
            pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(b), 1, ref buf, pos);
        }

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SealKlemm), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SealCase), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RFField), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(BadPhase), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(PowerDir), 1, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField((byte)CnlBalance, 2, ref buf, pos);
        
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Magnet), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(TarAlarm), 1, ref buf, pos);

        // 11 + 64 + 4 + 8 + 1 + 2 + 10 + 5 + 2 + 2 = 109 bits.
        parseStatus = pos == 109;

        return parseStatus;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        // Only 14 bytes carry fields, but 16 are required.
        if (size < 16) return null;

        var byteOrBitsStatus =
            SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl16bMeterConditionId,
                SmpmDffType.SmpmDff83);
        if (!byteOrBitsStatus) return null;

        // Bits 11-42: the top five bits of buf[1] are the lowest, buf[2] to buf[4] sit whole in
        // the middle, and the low three bits of buf[5] are the highest.
        var currRtc = (((uint)buf[5] & 0x07) << 29) |
                      ((uint)buf[4] << 21) |
                      ((uint)buf[3] << 13) |
                      ((uint)buf[2] << 5) |
                      (((uint)buf[1] & 0xF8) >> 3);

        var workTime = ((uint)(buf[9] & 0x07) << 29) |
                       ((uint)buf[8] << 21) |
                       ((uint)buf[7] << 13) |
                       ((uint)buf[6] << 5) |
                       (((uint)buf[5] & 0xF8) >> 3);

        // This inverts the battery code: code 9 gives (9 + 21) / 10 = 3.0, and code 0 gives 0.
        var ubat = ((buf[9] & 0x78) >> 3) == 0 ? 0 : (((buf[9] & 0x78) >> 3) + 21) / 10.0;

        // Eight bits from bit 79. In the default unchecked context the cast to sbyte turns
        // 128..255 into negatives, so 251 becomes −5.
        var temper = (sbyte)(((buf[10] & 0x7F) << 1) | ((buf[9] & 0x80) >> 7));

        var relayLoad = Convert.ToBoolean((buf[10] & 0x80) >> 7);

        // The enum code is cast without a check and validated below.
        var relaySwitch = (SmpmRelaySwitch)(buf[11] & 0x03);

        // SelfDi[0] is bit 2 of buf[11] and SelfDi[9] is bit 3 of buf[12], matching the packing
        // order.
        bool[] selfDi =
        {
            Convert.ToBoolean(((buf[11] & 0x04) >> 2)),
            Convert.ToBoolean(((buf[11] & 0x08) >> 3)),
            Convert.ToBoolean(((buf[11] & 0x10) >> 4)),
            Convert.ToBoolean(((buf[11] & 0x20) >> 5)),
            Convert.ToBoolean(((buf[11] & 0x40) >> 6)),
            Convert.ToBoolean(((buf[11] & 0x80) >> 7)),
            Convert.ToBoolean(buf[12] & 0x01),
            Convert.ToBoolean((buf[12] & 0x02) >> 1),
            Convert.ToBoolean((buf[12] & 0x04) >> 2),
            Convert.ToBoolean((buf[12] & 0x08) >> 3)
        };

        var sealKlemm = Convert.ToBoolean((buf[12] & 0x10) >> 4);
        var sealCase = Convert.ToBoolean((buf[12] & 0x20) >> 5);
        var rfField = Convert.ToBoolean((buf[12] & 0x40) >> 6);
        var badPhase = Convert.ToBoolean((buf[12] & 0x80) >> 7);
        var powerDir = Convert.ToBoolean(buf[13] & 0x01);
        // Stream bits 105-106.
        var cnlBalance = (SmpmCnlBalance)((buf[13] & 0x06) >> 1);
        var magnet = Convert.ToBoolean((buf[13] & 0x08) >> 3);
        var tarAlarm = Convert.ToBoolean((buf[13] & 0x10) >> 4);

        // An undefined RelaySwitch or CnlBalance code rejects the packet.
        if (!SmpmValidateUbat(ubat) || !SmpmValidateRelaySwitch(relaySwitch) || !SmpmValidateCnlBalance(cnlBalance))
        {
            return null;
        }

        return new SmpmUl16bMeterCondition(currRtc, workTime, ubat, temper, relayLoad, relaySwitch, selfDi, sealKlemm,
            sealCase, rfField, badPhase, powerDir, cnlBalance, magnet, tarAlarm);
    }
}
