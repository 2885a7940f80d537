/*
 * Represents an uplink acknowledgement of a completed receive session, carrying the acknowledged
 * uplink command code, a session checksum and a fragment count in 60 bits. Its header is only 7
 * bits of CmdNum and one 0 bit, without the 2-bit extension used by the other uplink packets here,
 * so the fields start byte-aligned at byte 1. Both directions apply the same validation and fail
 * with false or null.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

/// <summary>
/// Ответ на успешно завершенную сессию приема
/// </summary>
public class SmpmUl8bUnbAnswer : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="ulCmd">Код команды</param>
    /// <param name="crc">Контрольная сумма всей сессии</param>
    /// <param name="pktCnt">Количество принятых фрагментов</param>
    public SmpmUl8bUnbAnswer(SmpmPacketsUlId ulCmd, uint crc, byte pktCnt)
    {
        UlCmd = ulCmd;
        Crc = crc;
        PktCnt = pktCnt;
    }
    /// <summary>
    /// Код команды
    /// </summary>
    public SmpmPacketsUlId UlCmd { get; set; }
    /// <summary>
    /// Контрольная сумма всей сессии
    /// </summary>
    public uint Crc { get; set; }
    /// <summary>
    /// Количество принятых фрагментов
    /// </summary>
    public byte PktCnt { get; set; }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl8bUnbAnswerId;
    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        if (size < 8)
            return null;
        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl8bUnbAnswerId,
            SmpmDffType.SmpmDff83);
        if (!res) return null;
        // UlCmd is little-endian in bytes 1 and 2, and Crc is little-endian in bytes 3 to 6, so
        // bytes 78 56 34 12 give 0x12345678.
        var ulCmd = (SmpmPacketsUlId)((buf[2] << 8) | (buf[1]));
        var crc = (uint)((buf[6] << 24) | (buf[5] << 16) | (buf[4] << 8) | (buf[3]));
        // Only the low nibble of byte 7 is kept, so the count here is within 0..15.
        var pktCnt = (byte)(buf[7] & 0xF);
        if (!SmpmCommonBase.SmpmValidateCmd(ulCmd) ||
            !SmpmValidatePktCnt(pktCnt))
            return null;
        return new SmpmUl8bUnbAnswer(ulCmd, crc, pktCnt);
    }

    private static bool SmpmValidatePktCnt(uint pktCnt) => pktCnt is >= 0 and <= 15;


    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        if (buf is null)
            return res;
        // A PktCnt above 15 does not fit the 4-bit field and makes Serialise return false.
        if (!SmpmCommonBase.SmpmValidateCmd(UlCmd) || !SmpmValidatePktCnt(PktCnt))
            return res;
        uint bitStreamSize = 0;
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 127, 7, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)UlCmd, 16, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(Crc, 32, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(PktCnt, 4, ref buf, bitStreamSize);
        // 8 + 16 + 32 + 4 = 60 bits, seven and a half bytes.
        res = bitStreamSize == 8 * 7 + 4;
        return res;
    }
}
