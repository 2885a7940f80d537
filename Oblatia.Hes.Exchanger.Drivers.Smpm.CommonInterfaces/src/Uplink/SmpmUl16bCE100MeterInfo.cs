/*
 * Encodes and decodes a 16-byte uplink packet that describes a meter: a serial number, an address,
 * two 12-bit values CTI and CTU, and a 13-bit EnergyConstA. After the 11 header bits, the fields
 * take 50 + 30 + 12 + 12 + 13 bits, so the last one ends exactly at bit 127 and several bytes are
 * split between two fields. Serialise and Deserialise check the same limits, except that MeterAddr
 * is checked in neither direction.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink
{
    public class SmpmUl16bCE100MeterInfo : ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCE100MeterInfoId;
        public ulong SerialNum { get; set; }
        public uint MeterAddr { get; set; }
        public ushort CTI { get; set; }
        public ushort CTU { get; set; }
        public ushort EnergyConstA { get; set; }

        public SmpmUl16bCE100MeterInfo(ulong serialNum, uint meterAddr, ushort cTI, ushort cTU, ushort energyConstA)
        {
            SerialNum = serialNum;
            MeterAddr = meterAddr;
            CTI = cTI;
            CTU = cTU;
            EnergyConstA = energyConstA;
        }
        public SmpmUl16bCE100MeterInfo():base(){}
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// 999999999999999 is the largest 15-digit number and is below 2^50, so every accepted
        /// serial fits its 50-bit field.
        /// </summary>
        static bool SmpmValidateSerialNum(ulong serialNum)
        {
            if(serialNum < 0)
                return false;
            if (serialNum > 999999999999999)
                return false;
            return true;
        }

        /// <summary>
        /// Zero is rejected, and 4095 is the largest 12-bit value.
        /// </summary>
        static bool SmpmValidateCT(ushort ct)
        {
            if (ct < 1)
                return false;
            if (ct > 4095)
                return false;
            return true;
        }

        /// <summary>
        /// 8191 is the largest 13-bit value. Zero is accepted here, unlike for the CT values.
        /// </summary>
        static bool SmpmValidateEnergyConstA(ushort eca)
        {
            if (eca < 0)
                return false;
            if (eca > 8191)
                return false;
            return true;
        }


        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            if (buf == null)
                return result;
            if (!SmpmValidateSerialNum(SerialNum) ||
                !SmpmValidateCT(CTI) ||
                !SmpmValidateCT(CTU) ||
                !SmpmValidateEnergyConstA(EnergyConstA))
                return result;
            uint idx = 0;
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) & 0x07F, 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(1, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) >> 7, 2, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(0, 1, ref buf, idx);
            // SerialNum takes bits 11 to 60 and MeterAddr takes bits 61 to 90. MeterAddr is
            // written into 30 bits as it stands, with no range check.
            idx += SmpmCommonBase.SmpmPackField(SerialNum, 50, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(MeterAddr, 30, ref buf, idx); 
            // CTI, CTU and EnergyConstA take bits 91 to 102, 103 to 114 and 115 to 127.
            idx += SmpmCommonBase.SmpmPackField(CTI, 12, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(CTU, 12, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(EnergyConstA, 13, ref buf, idx);

            result = (idx == 128);
            return result;
        }
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            if (size < 16)
                return null;
            if (!SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83))
                return null;
            // The serial is assembled as ulong so that the shifts by 37 and 45 stay within 64
            // bits. It takes the top 5 bits of buf[1], buf[2] to buf[6] whole, and the low 5 bits
            // of buf[7].
            ulong serialNum = (((ulong)buf[7] & 0x01F) << 45 |
                         ((ulong)buf[6])            << 37 |
                         ((ulong)buf[5])            << 29 |
                         ((ulong)buf[4])            << 21 |
                         ((ulong)buf[3])            << 13 |
                         ((ulong)buf[2])            << 5  |
                         ((ulong)buf[1] & 0xF8)     >> 3);
            // The address takes the top 3 bits of buf[7], buf[8] to buf[10] whole, and the low 3
            // bits of buf[11].
            uint meterAddr = (((uint)buf[11] & 0x07)    << 27 |
                              ((uint)buf[10])           << 19 |
                              ((uint)buf[9])            << 11 |
                              ((uint)buf[8])            << 3  |
                              ((uint)buf[7] & 0xE0)     >> 5);
            // CTI spans the top 5 bits of buf[11] and the low 7 bits of buf[12]. CTU starts at the
            // top bit of buf[12], so its lowest bit is 0x80 shifted down by 7.
            ushort cti = (ushort)(((buf[12] & 0x7F) << 5) | ((buf[11] & 0xF8) >> 3));
            ushort ctu = (ushort)(((buf[14] & 0x07) << 9) | ((buf[13]) << 1) | ((buf[12] & 0x80) >> 7));
            // EnergyConstA is the top 5 bits of buf[14], with buf[15] above them.
            ushort energyConstA = (ushort)((buf[15]) << 5 | (buf[14] & 0xF8) >> 3);    

            if(!SmpmValidateSerialNum(serialNum) || 
               !SmpmValidateCT(cti) || 
               !SmpmValidateCT(ctu) || 
               !SmpmValidateEnergyConstA(energyConstA))
                return null;

            return new SmpmUl16bCE100MeterInfo(serialNum, meterAddr, cti, ctu, energyConstA);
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
            return SmpmUl16bCE100MeterInfo.Deserialise(buf, size);
        }
    }
}
