/*
 * Encodes and decodes a 16-byte uplink packet of six version fields, the SCSDv properties. They
 * are packed after the 11-bit header in widths of 8, 8, 16, 8, 8 and 12 bits. Neither direction
 * validates the fields: Serialise only requires a non-null buffer, and Deserialise only checks the
 * size and id, so any decoded bit pattern becomes a packet.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink
{
    public class SmpmUl16bCE100MeterVersion : ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCE100MeterVersionId;
        public byte SCSDv0 { get; set; }
        public byte SCSDv1 { get; set; }
        public ushort SCSDv2 { get; set; }
        public byte SCSDv3 { get; set; }
        public byte SCSDv4 { get; set; }
        public ushort SCSDv5 { get; set; }

        public SmpmUl16bCE100MeterVersion(byte sCSDv0, byte sCSDv1, ushort sCSDv2, byte sCSDv3, byte sCSDv4, ushort sCSDv5) 
        {
             SCSDv0 = sCSDv0;
             SCSDv1 = sCSDv1;
             SCSDv2 = sCSDv2;
             SCSDv3 = sCSDv3;
             SCSDv4 = sCSDv4;
             SCSDv5 = sCSDv5;
        }
        public SmpmUl16bCE100MeterVersion():base(){}
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            if (buf == null)
                return result;

            uint idx = 0;
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum & 0x07F), 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(1, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum >> 7), 2, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(0, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(SCSDv0, 8, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(SCSDv1, 8, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(SCSDv2, 16, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(SCSDv3, 8, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(SCSDv4, 8, ref buf, idx);
            // SCSDv5 is a ushort, but only 12 bits are requested for it.
            idx += SmpmCommonBase.SmpmPackField(SCSDv5, 12, ref buf,idx);

            // The widths add to 11 + 8 + 8 + 16 + 8 + 8 + 12 = 71 bits, so the packet uses bits 0
            // to 70 of the 16 bytes.
            result = (idx == 71);
            return result;
        }
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            if (size < 16)
                return null;
            if (!SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83))
                return null;

            // The header ends at bit 11, so every field starts 3 bits into a byte. Each field
            // takes the top 5 bits of one byte and the low bits of the next; SCSDv0, for example,
            // is the top 5 bits of buf[1] joined with the low 3 bits of buf[2].
            byte scsdv0 = (byte)(((buf[2] & 0x07) << 5) | ((buf[1] & 0xF8) >> 3));
            byte scsdv1 = (byte)(((buf[3] & 0x07) << 5) | ((buf[2] & 0xF8) >> 3));
            // SCSDv2 spans three bytes: 5 bits from buf[3], all of buf[4], and 3 bits from buf[5].
            ushort scsdv2 = (ushort)(((buf[5] & 0x07) << 13) | (buf[4] << 5) | ((buf[3] & 0xF8) >> 3));
            byte scsdv3 = (byte)(((buf[6] & 0x07) << 5) | ((buf[5] & 0xF8) >> 3));
            byte scsdv4 = (byte)(((buf[7] & 0x07) << 5) | ((buf[6] & 0xF8) >> 3));
            // SCSDv5 takes 5 bits from buf[7] and the low 7 bits of buf[8], ending at bit 70.
            ushort scsdv5 = (ushort)(((buf[8] & 0x7F) << 5) | ((buf[7] & 0xF8) >> 3));

            return new SmpmUl16bCE100MeterVersion(scsdv0, scsdv1, scsdv2, scsdv3, scsdv4, scsdv5);
        }
        public int GetPacketSize()
        {
            return 16;
        }

        /// <summary>
        /// Forwards the interface's static member to the public method, so generic code over
        /// ISmpmPacket can decode this packet type.
        /// </summary>
        static ISmpmPacket<SmpmPacketsUlId>? ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, int size)
        {
            return SmpmUl16bCE100MeterVersion.Deserialise(buf, size);
        }
    }
}
