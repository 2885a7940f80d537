/*
 * Encodes and decodes the 8-byte uplink answer carrying a downlink command id, a 32-bit Crc and a
 * 4-bit PktCnt. Its header is only the id's low 7 bits and a 0 bit, unlike the 11-bit headers of
 * the other uplink packets here. So every later field starts on a byte boundary, and Deserialise
 * reads each one from whole bytes.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
public class SmpmUl8bUnbAnswer : ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get;} = SmpmPacketsUlId.SmpmUl8bUnbAnswerId;

    public SmpmUl8bUnbAnswer(SmpmPacketsDlId ulCmd, uint crc, byte pktCnt)
    {
        DlCmd = ulCmd;
        Crc = crc;
        PktCnt = pktCnt;
    }

    public SmpmUl8bUnbAnswer()
    {
    }

    public SmpmPacketsDlId DlCmd { get; set; }
    public uint Crc { get; set; }
    public byte PktCnt { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        const int requiredBufSize = 8;
        if (size < requiredBufSize)
            return null;

        var res = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(buf, size, SmpmPacketsUlId.SmpmUl8bUnbAnswerId,
            SmpmDffType.SmpmDff83);
        if (!res)
            return null;

        var dlCmd = (SmpmPacketsDlId)((buf[2] << 8) | (buf[1]));
        // Crc is buf[3] to buf[6], with buf[3] as its least significant byte.
        var crc = (uint)((buf[6] << 24) | (buf[5] << 16) | (buf[4] << 8) | (buf[3]));
        // Masking to the low four bits of buf[7] keeps the value within 0 to 15.
        var pktCnt = (byte)((buf[7] & 0b00001111));
        
        if (!SmpmCommonBase.SmpmValidateCmd(dlCmd) || !SmpmValidatePktCnt(pktCnt))
            return null;

        return new SmpmUl8bUnbAnswer(dlCmd, crc, pktCnt);
    }

    /// <summary>
    /// The range 0 to 15 is exactly what the 4-bit PktCnt field holds.
    /// </summary>
    private static bool SmpmValidatePktCnt(uint pktCnt)
    {
        return pktCnt >= 0 && pktCnt <= 15;
    }
    
    public bool Serialise(ref byte[] buf)
    {
        var res = false;
        if (buf != null && SmpmCommonBase.SmpmValidateCmd(DlCmd) && SmpmValidatePktCnt(PktCnt))
        {
            uint resSize = 0;
            resSize += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0b01111111, 7, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(0, 1, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField((ulong)DlCmd, 16, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(Crc, 32, ref buf, resSize);
            resSize += SmpmCommonBase.SmpmPackField(PktCnt, 4, ref buf, resSize);
            
            // 60 = 8 header bits + 16 command bits + 32 Crc bits + 4 PktCnt bits.
            res = resSize == 60;
        }

        return res;
    }

    public int GetPacketSize()
    {
        return 8;
    }
}
