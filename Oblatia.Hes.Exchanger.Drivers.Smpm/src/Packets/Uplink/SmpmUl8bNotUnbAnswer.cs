/*
 * Represents an uplink reply saying that a downlink command failed, carrying that command's code
 * and an error code in a 32-bit layout. Serialise validates both values, writes the same 11-bit
 * header as the 16-byte packets, then DlCmd in 13 bits and ErrCode in 8. Deserialise reads the
 * fields back from bytes 1 to 3 with the same checks and returns null on any failure.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;


/// <summary>
/// Ответ о неудачном сеансе
/// </summary>
public class SmpmUl8bNotUnbAnswer : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="dlCmd">Код команды, пришедший от центра</param>
    /// <param name="errCode">Ошибка обработки команды</param>
    public SmpmUl8bNotUnbAnswer(SmpmPacketsDlId dlCmd, Smpm8bUlNotUNBAnswerErrCode errCode)
    {
        DlCmd = dlCmd;
        ErrCode = errCode;
    }
    /// <summary>
    /// Код команды, пришедший от центра
    /// </summary>
    public SmpmPacketsDlId DlCmd { get; set; }
    /// <summary>
    /// Ошибка обработки команды
    /// </summary>
    public Smpm8bUlNotUNBAnswerErrCode ErrCode { get; set; }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl8bNotUnbAnswerId;

    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);
    /// <summary>
    /// Enum.IsDefined accepts only values equal to a declared member, so a byte with no matching
    /// member fails in both directions.
    /// </summary>
    private static bool SmpmValidateErrCode(Smpm8bUlNotUNBAnswerErrCode errCode) => Enum.IsDefined(typeof(Smpm8bUlNotUNBAnswerErrCode), errCode);


    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        if (buf is null)
            return res;
        if (!SmpmCommonBase.SmpmValidateCmd(DlCmd) ||
            !SmpmValidateErrCode(ErrCode))
            return res;
        uint bitStreamSize = 0;
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 127, 7, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(1, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)DlCmd, 13, ref buf, bitStreamSize);
        bitStreamSize += SmpmCommonBase.SmpmPackField((ulong)ErrCode, 8, ref buf, bitStreamSize);
        // 11 + 13 + 8 = 32 bits, exactly four bytes.
        res = bitStreamSize == 4 * 8;
        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        // Buffers under 8 bytes are rejected, although the fields end in byte 3.
        if (size < 8)
            return null;
        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl8bNotUnbAnswerId,
            SmpmDffType.SmpmDff83);
        if (!res) return null;
        // DlCmd occupies bits 11 to 23: the top 5 bits of byte 1, then all of byte 2. Byte 1 0x28
        // and byte 2 0x01 give (1 << 5) | 5 = 37.
        var cmd = (SmpmPacketsDlId)((buf[2] << 5) | ((buf[1] & 0xF8) >> 3));
        var errCode = (Smpm8bUlNotUNBAnswerErrCode)buf[3];
        if (!SmpmCommonBase.SmpmValidateCmd(cmd) ||
            !SmpmValidateErrCode(errCode))
            return null;
        return new SmpmUl8bNotUnbAnswer(cmd, errCode);
    }
}
