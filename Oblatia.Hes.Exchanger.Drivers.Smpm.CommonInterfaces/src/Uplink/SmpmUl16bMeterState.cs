/*
 * Encodes and decodes the 16-byte uplink meter-state packet: clock, work time, battery voltage,
 * temperature, relay state, ten SelfDi flags and several one-bit flags. Serialise appends each
 * field with SmpmPackField after an 11-bit header, 109 bits in all. Deserialise pulls every field
 * from hard-coded byte and bit positions, so the two methods must be changed together. Both
 * directions refuse an out-of-range Ubat, RelaySwitch or CnlBalance.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
public class SmpmUl16bMeterState : ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bMeterStateId;

    public uint CurrRTC { get; set; }
    public uint WorkTime { get; set; }
    public double Ubat { get; set; }
    public sbyte Temper { get; set; }
    public bool RelayLoad { get; set; }
    public SmpmRelaySwitch RelaySwitch { get; set; }
    /// <summary>
    /// Defaults to ten entries, the count the layout expects; the constructor stores the caller's
    /// array reference rather than a copy.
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

    public SmpmUl16bMeterState(uint currRTC, uint workTime, double ubat, sbyte temper, bool relayLoad,
        SmpmRelaySwitch relaySwitch, bool[] selfDi, bool sealKlemm, bool sealCase, bool rfField, bool badPhase,
        bool powerDir, SmpmCnlBalance cnlBalance, bool magnet, bool tarAlarm)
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

    public SmpmUl16bMeterState()
    {
    }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateCnlBalance(SmpmCnlBalance cnlBalance)
    {
        return Enum.IsDefined(typeof(SmpmCnlBalance), cnlBalance);
    }

    private static bool SmpmValidateRelaySwitch(SmpmRelaySwitch relaySwitch)
    {
        return Enum.IsDefined(typeof(SmpmRelaySwitch), relaySwitch);
    }
    /// <summary>
    /// These are the values the 4-bit code can express: codes 1 to 15 map to 2.2 to 3.6 in steps of
    /// 0.1, and code 0 means zero.
    /// </summary>
    private static bool SmpmValidateUbat(double uBat)
    {
        return uBat == 0 || (uBat >= 2.2 && uBat <= 3.6);
    }

    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        // Only these three fields are checked; a failure returns false before anything is packed.
        if (SmpmValidateUbat(Ubat) && SmpmValidateRelaySwitch(RelaySwitch) && SmpmValidateCnlBalance(CnlBalance))
        {
            uint resSize = 0;
            // The 11-bit header is the id's low 7 bits, a 1 bit, the id's bits 7 and 8, then a 0
            // bit. Deserialise therefore finds the first payload bit at bit 3 of buf[1].
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0b01111111, 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(1, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(CurrRTC, 32, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(WorkTime, 32, ref buf, resSize);
            // Ubat is sent as tenths minus 21, so 3.0 becomes 30 - 21 = 9. Convert.ToUInt64 rounds
            // to the nearest even integer, so 2.25 gives 22 and is read back as 2.2.
            resSize += SmpmCommonBase.SmpmPackField(Ubat == 0 ? 0 : Convert.ToUInt64(Ubat * 10) - 21, 4, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)Temper, 8, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RelayLoad), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)RelaySwitch, 2, ref buf, resSize);
            // Every SelfDi entry adds one bit, so an array of any length other than ten moves the
            // total off 109 and Serialise returns false.
            foreach (var t in SelfDi)
            {
                resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(t), 1, ref buf, resSize);
            }

            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SealKlemm), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SealCase), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RFField), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(BadPhase), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(PowerDir), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)CnlBalance, 2, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Magnet), 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(TarAlarm), 1, ref buf, resSize);

            // 109 = 11 header bits + 98 payload bits.
            res = resSize == 109;
        }

        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        const int requiredBufSize = 16;
        // Fewer than 16 bytes cannot hold the fixed layout, so the packet is rejected before any
        // indexing.
        if (size < requiredBufSize)
            return null;

        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(buf, size, SmpmPacketsUlId.SmpmUl16bMeterStateId,
            SmpmDffType.SmpmDff83);
        if (!res)
            return null;

        // Each 32-bit counter spans five bytes. The top five bits of the first byte are its low
        // bits, three whole bytes follow, and the low three bits of the last byte give bits 29 to
        // 31.
        var currRtc = (uint)((buf[5] & 0b00000111) << 29) | (uint)(buf[4] << 21) | (uint)(buf[3] << 13) |
                      (uint)(buf[2] << 5) | (uint)((buf[1] & 0b11111000) >> 3);
        var workTime = (uint)((buf[9] & 0b00000111) << 29) | (uint)(buf[8] << 21) | (uint)(buf[7] << 13) |
                       (uint)(buf[6] << 5) | (uint)((buf[5] & 0b11111000) >> 3);
        // Reverses the encoding from bits 3 to 6 of buf[9]: code 9 gives (9 + 21) / 10 = 3.0, and
        // code 0 gives 0.
        var ubat = (buf[9] & 0b01111000) >> 3 == 0 ? 0 : (((buf[9] & 0b01111000) >> 3) + 21) / 10d;
        // The eight bits are split between bit 7 of buf[9] and bits 0 to 6 of buf[10]. The sbyte
        // cast restores the sign, so a raw 0xFB reads as -5.
        var temper = (sbyte)(((buf[10] & 0b01111111) << 1) | ((buf[9] & 0b10000000) >> 7));
        var relayLoad = Convert.ToBoolean((buf[10] & 0b10000000) >> 7);
        var relaySwitch = (SmpmRelaySwitch)(buf[11] & 0b00000011);
        // Entry 0 is bit 2 of buf[11]; entries 6 to 9 continue in bits 0 to 3 of buf[12].
        var selfDi = new bool[10]
        {
            Convert.ToBoolean((buf[11] & 0b00000100) >> 2),
            Convert.ToBoolean((buf[11] & 0b00001000) >> 3),
            Convert.ToBoolean((buf[11] & 0b00010000) >> 4),
            Convert.ToBoolean((buf[11] & 0b00100000) >> 5),
            Convert.ToBoolean((buf[11] & 0b01000000) >> 6),
            Convert.ToBoolean((buf[11] & 0b10000000) >> 7),
            Convert.ToBoolean((buf[12] & 0b00000001)),
            Convert.ToBoolean((buf[12] & 0b00000010) >> 1),
            Convert.ToBoolean((buf[12] & 0b00000100) >> 2),
            Convert.ToBoolean((buf[12] & 0b00001000) >> 3),
        };
        var sealKlemm = Convert.ToBoolean((buf[12] & 0b00010000) >> 4);
        var sealCase = Convert.ToBoolean((buf[12] & 0b00100000) >> 5);
        var rfField = Convert.ToBoolean((buf[12] & 0b01000000) >> 6);
        var badPhase = Convert.ToBoolean((buf[12] & 0b10000000) >> 7);
        var powerDir = Convert.ToBoolean((buf[13] & 0b00000001));
        var cnlBalance = (SmpmCnlBalance)((buf[13] & 0b00000110) >> 1);
        var magnet = Convert.ToBoolean((buf[13] & 0b00001000) >> 3);
        var tarAlarm = Convert.ToBoolean((buf[13] & 0b00010000) >> 4);

        // Enum.IsDefined rejects raw codes that name no member, and any failure here yields null.
        if (!SmpmValidateUbat(ubat) || !SmpmValidateRelaySwitch(relaySwitch) || !SmpmValidateCnlBalance(cnlBalance))
        {
            return null;
        }

        return new SmpmUl16bMeterState(currRtc, workTime, ubat, temper, relayLoad,
            relaySwitch, selfDi, sealKlemm, sealCase, rfField, badPhase, powerDir,
            cnlBalance, magnet, tarAlarm);
    }

    public int GetPacketSize()
    {
        return 16;
    }
}
