/*
 * Encodes and decodes a 16-byte uplink packet that carries an energy total: an error flag, a 3-bit
 * energy type, five tariff flags and two 30-bit values in thousandths. Serialise checks the
 * properties with the same validators that Deserialise applies to the values it decodes. It then
 * writes an 11-bit header and the fields in order. Deserialise reads bit n of the packet from bit
 * n % 8 of byte n / 8. It rejects short or mismatched buffers, rebuilds each field with masks and
 * shifts, and returns null instead of a packet when any value fails validation.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy
{
    public class SmpmUl16bCE100TotalEnergy : ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCE100TotalEnergyId;
        /// <summary>
        /// Serialise writes one bit per element of this array. Deserialise always builds exactly
        /// five.
        /// </summary>
        public bool[] TarFiled { get; set; } = new bool[5];

        public bool ErrState { get; set; }

        public TotalEnergyType Type { get; set; }

        public double TotalVal { get; set; }

        public double ValTar { get; set; }

        public SmpmUl16bCE100TotalEnergy(bool errState, TotalEnergyType type, bool[] tarFiled, double totalVar, double valTar) 
        {
            ErrState = errState;
            Type = type;
            TarFiled = tarFiled;
            TotalVal = totalVar;
            ValTar = valTar;
        
        }
        public SmpmUl16bCE100TotalEnergy():base(){}

        /// <summary>
        /// At most three of the tariff flags may be set. Deserialise reads the first one from
        /// bit 15 and the other four from buf[2].
        /// </summary>
        static bool SmpmValidateTarFiled(bool[] tarField)
        {
            uint setFlags = 0;
            foreach (bool field in tarField)
                setFlags += Convert.ToUInt32(field);
            return setFlags <= 3;
        }

        /// <summary>
        /// Accepts 0 to 999999.999 inclusive. A 30-bit raw value read as thousandths can reach
        /// 1073741.823, so decoded values above the limit are rejected here.
        /// </summary>
        static bool SmpmValidateEne(double eneSumm)
        {
            if (eneSumm < 0)
                return false;

            if (eneSumm > 999999.999)
                return false;

            return true;
        }
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            if (size < 16)
                return null;
            if (!SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83))
                return null;
            // Packet bits 11 to 14 sit in buf[1]: bit 3 is the error flag and bits 4 to 6 are the
            // type.
            bool errState = (buf[1] & 0x08) != 0;
            TotalEnergyType totalEnergytype = (TotalEnergyType)((buf[1] & 0x70) >> 4);
            bool[] tarField = new bool[5];
            // The first tariff flag is read from bit 15, as Serialise packs all five flags
            // starting at bit 15.
            tarField[0] = (buf[1] & 0x80) != 0;
            tarField[1] = (buf[2] & 0x01) != 0;
            tarField[2] = (buf[2] & 0x02) != 0;
            tarField[3] = (buf[2] & 0x04) != 0;
            tarField[4] = (buf[2] & 0x08) != 0;
            // Bits 20 to 49 form the first 30-bit value, which Serialise fills from TotalVal. It
            // takes the top 4 bits of buf[2], buf[3] to buf[5] whole, and the low 2 bits of
            // buf[6]. For example, a raw 123457 becomes 123.457.
            double valSumm = ((buf[6] & 0x03) << 28 | buf[5] << 20 | buf[4] << 12 | buf[3] << 4 | (buf[2] & 0xF0) >> 4) / 1000.0;
            // Bits 50 to 79 form the second value, which is written from ValTar. buf[9] shifted by
            // 22 stays below 2^30, so the int arithmetic cannot overflow.
            double enSumm = (buf[9] << 22 | buf[8] << 14 | buf[7] << 6 | (buf[6] & 0xFC) >> 2) / 1000.0;
            // Validation runs after decoding, so a 3-bit type code with no TotalEnergyType member,
            // or a value above 999999.999, yields null.
            if (!SmpmValidateTarFiled(tarField) ||
                 !Enum.IsDefined(typeof(TotalEnergyType), totalEnergytype) ||
                 !SmpmValidateEne(valSumm) ||
                 !SmpmValidateEne(enSumm))
                return null;

            // The first decoded value goes to TotalVal and the second to ValTar, in the order
            // Serialise writes them.
            return new SmpmUl16bCE100TotalEnergy(errState, totalEnergytype, tarField, valSumm, enSumm);
        }

        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            if (buf == null)
                return result;
            if (!SmpmValidateTarFiled(TarFiled) ||
                    !Enum.IsDefined(typeof(TotalEnergyType), Type) ||
                    !SmpmValidateEne(TotalVal) ||
                    !SmpmValidateEne(ValTar))
                return result;
            uint idx = 0;
            // The packet id is split around a fixed 1 bit: its low 7 bits first, then its high 2
            // bits, then a 0 bit, which brings the header to 11 bits.
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) & 0x07F, 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(1, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) >> 7, 2, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(0, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(ErrState), 1, ref buf, idx); //bit11 - ErrState
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Type), 3, ref buf, idx); //bit12, bit13, bit14 - Type
            foreach (bool b in TarFiled)
                idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(b), 1, ref buf, idx);
            // Convert.ToUInt64 rounds to the nearest whole thousandth, so 123.4567 is sent as
            // 123457 and reads back as 123.457.
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(TotalVal * 1000), 30, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(ValTar * 1000), 30, ref buf, idx);

            // The widths requested add up to 7+1+2+1+1+3+5+30+30 = 80 bits, which is ten of the
            // sixteen bytes that GetPacketSize reports.
            result = (idx == 80);
            return result;
        }
        public int GetPacketSize()
        {
            return 16;
        }

        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }
        /// <summary>
        /// Implements the interface's static member by forwarding to the public method, so code
        /// that is generic over ISmpmPacket can decode this packet type.
        /// </summary>
        static ISmpmPacket<SmpmPacketsUlId>? ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, int size)
        {
            return SmpmUl16bCE100TotalEnergy.Deserialise(buf, size);
        }
    }
}
