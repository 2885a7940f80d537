/*
 * Encodes and decodes the 8-byte uplink answer that names a downlink command id and an error code.
 * Serialise checks both values, then packs an 11-bit header, the 13-bit command id and the 8-bit
 * code, 32 bits in all. Deserialise reads them from hard-coded positions and applies the same
 * checks.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
public class SmpmUl8bNotUnbAnswer : ISmpmPacket<SmpmPacketsUlId> 
{
    public static SmpmPacketsUlId CmdNum { get;} = SmpmPacketsUlId.SmpmUl8bNotUnbAnswerId;

    public SmpmUl8bNotUnbAnswer(SmpmPacketsDlId dlCmd, Smpm8bUlNotUNBAnswerErrCode errCode)
    {
        DlCmd = dlCmd;
        ErrCode = errCode;
    }

    public SmpmUl8bNotUnbAnswer()
    {
    }

    public SmpmPacketsDlId DlCmd { get; set; }
    public Smpm8bUlNotUNBAnswerErrCode ErrCode { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    /// <summary>
    /// Enum.IsDefined rejects any numeric code that names no Smpm8bUlNotUNBAnswerErrCode member, in
    /// both directions.
    /// </summary>
    private static bool SmpmValidateErrCode(Smpm8bUlNotUNBAnswerErrCode errCode)
    {
        return Enum.IsDefined(typeof(Smpm8bUlNotUNBAnswerErrCode), errCode);
    }
    

    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        if (buf != null && SmpmCommonBase.SmpmValidateCmd(DlCmd) && SmpmValidateErrCode(ErrCode))
        {
            uint resSize = 0;
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0b01111111, 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(1, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)DlCmd, 13, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)ErrCode, 8, ref buf, resSize);
            
            res = resSize == 32;
        }

        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        const int requiredBufSize = 8;
        if (size < requiredBufSize)
            return null;

        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(buf, size, SmpmPacketsUlId.SmpmUl8bNotUnbAnswerId,
            SmpmDffType.SmpmDff83);
        if (!res)
            return null;

        // The command id takes the top five bits of buf[1] as its low bits, then all of buf[2],
        // matching the 13-bit field written after the header.
        var dlCmd = (SmpmPacketsDlId)((buf[2] << 5) | ((buf[1] & 0b11111000) >> 3));
        // The error code fills buf[3] whole, bits 24 to 31 of the packet.
        var errCode = (Smpm8bUlNotUNBAnswerErrCode)buf[3];
        
        if (!SmpmCommonBase.SmpmValidateCmd(dlCmd) || !SmpmValidateErrCode(errCode))
            return null;

        return new SmpmUl8bNotUnbAnswer(dlCmd, errCode);
    }

    public int GetPacketSize()
    {
        return 8;
    }
}
