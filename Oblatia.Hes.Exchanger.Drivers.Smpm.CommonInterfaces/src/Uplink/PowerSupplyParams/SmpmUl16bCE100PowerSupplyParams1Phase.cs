/*
 * Encodes and decodes a 16-byte uplink packet of single-phase supply readings: two currents in
 * hundredths, a whole voltage, a signed power factor, and a frequency sent as tenths above 37.2.
 * Serialise validates the properties, then packs an 11-bit header and the fields into 64 bits.
 * Deserialise checks the size and id, extracts the same bit ranges, and applies the same
 * validators. It returns null on any failure.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.PowerSupplyParams
{
    public class SmpmUl16bCE100PowerSupplyParams1Phase : ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCE100PowerSupplyParams1PhaseId;
        public double I { get; set; }
        public double I0 { get; set; }
        public ushort U { get; set; }
        public double CosF { get; set; }
        public double Freq { get; set; }

        public SmpmUl16bCE100PowerSupplyParams1Phase(double i, double i0, ushort u, double cosF, double freq)
        {
            I = i;
            I0 = i0;
            U = u;
            CosF = cosF;
            Freq = freq;
        }

        public SmpmUl16bCE100PowerSupplyParams1Phase() : base() { }

        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }
        static bool SmpmValidateFreq(double freq)
        {
            if (freq < 37.2)
                return false;
            if (freq > 62.8)
                return false;
            return true;
        }

        /// <summary>
        /// Keeping the power factor within -1 to 1 keeps the 7-bit magnitude field at no more than
        /// 100.
        /// </summary>
        static bool SmpmValidateCosF(double cosF)
        {
            if (cosF < -1)
                return false;
            if (cosF > 1)
                return false;
            return true;
        }
        /// <summary>
        /// 511 is the largest value of the 9-bit voltage field.
        /// </summary>
        static bool SmpmValidateU(uint u)
        {
            if (u < 0)
                return false;
            if (u > 511)
                return false;
            return true;
        }
        /// <summary>
        /// 163.83 is the largest current whose hundredths, 16383, fit the 14-bit field.
        /// </summary>
        static bool SmpmValidateI(double i)
        {
            if (i < 0)
                return false;
            if (i > 163.83)
                return false;
            return true;
        }

        public bool Serialise(ref byte[] buf)
        {

            bool result = false;
            if (buf == null)
                return result;
            if (!SmpmValidateFreq(Freq) ||
                !SmpmValidateCosF(CosF) ||
                !SmpmValidateU(U) ||
                !SmpmValidateI(I0) ||
                !SmpmValidateI(I))
                return result;
            uint idx = 0;
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) & 0x07F, 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(1, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) >> 7, 2, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(0, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I * 100), 14, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I0 * 100), 14, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(U, 9, ref buf, idx);
            // The power factor is sent as a sign bit at bit 48, set for negative values, followed
            // by a 7-bit magnitude in bits 49 to 55.
            idx += SmpmCommonBase.SmpmPackField((uint)(CosF < 0 ? 1 : 0), 1, ref buf, idx);
            // The power factor magnitude is rounded by Convert. For example, 0.876 is sent as 88.
            idx += SmpmCommonBase.SmpmPackField((uint)(Convert.ToUInt64(Math.Abs(CosF * 100))), 7, ref buf, idx);
            // For 50.0 Hz, (50.0 - 37.2) * 10 comes out just under 128 in floating point, and
            // Convert rounds it to 128.
            idx += SmpmCommonBase.SmpmPackField(Freq == 0 ? 0 : Convert.ToUInt64((Freq - 37.2) * 10), 8, ref buf, idx);
            // The widths add to 11 + 14 + 14 + 9 + 1 + 7 + 8 = 64 bits.
            result = (idx == 64);
            return result;
        }
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            if (size < 16)
                return null;
            if (!SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83))
                return null;
            double i = ((buf[3] & 0x01) << 13 | buf[2] << 5 | ((buf[1] & 0xF8) >> 3)) / 100.0;
            double i0 = ((buf[4] & 0x7F) << 7 | ((buf[3] & 0xFE) >> 1)) / 100.0;
            ushort u = (ushort)(buf[5] << 1 | (buf[4] & 0x80) >> 7);
            // Bit 0 of buf[6] is the sign and bits 1 to 7 are the magnitude, so the byte 0x59
            // decodes to -0.44.
            double cosF = ((buf[6] & 0xFE) >> 1) / 100.0 * ((buf[6] & 0x01) != 0 ? -1 : 1);
            // A frequency byte of 128 decodes to 12.8 + 37.2, which is about 50.0.
            double freq = (buf[7]) / 10.0 + 37.2;
            if(!SmpmValidateFreq(freq) ||
                 !SmpmValidateCosF(cosF) ||
                 !SmpmValidateU(u) ||
                 !SmpmValidateI(i0) ||
                 !SmpmValidateI(i))
                return null;
            return new SmpmUl16bCE100PowerSupplyParams1Phase(i, i0, u, cosF, freq);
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
            return SmpmUl16bCE100PowerSupplyParams1Phase.Deserialise(buf, size);
        }
    }
}
