/*
 * Converts a three-phase supply reading between typed properties and a 16-byte uplink packet.
 * Serialise first checks every value against the range its field can hold. It then packs an 11-bit
 * header and eleven values LSB-first through SmpmCommonBase.SmpmPackField, advancing a bit cursor
 * as it goes. Deserialise reverses this by masking and shifting fixed byte positions once
 * SmpmCheckId has accepted the header. It runs the same range checks on the decoded values before
 * building a new instance. The explicit interface member routes static dispatch through
 * ISmpmPacket to the public Deserialise.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.PowerSupplyParams
{
    /// <summary>
    /// Three-phase supply packet. It carries three phase currents plus I0, three voltages, three
    /// signed power factors and an absolute frequency in tenths, filling all 128 bits.
    /// </summary>
    public class SmpmUl16bCE100PowerSupplyParams3Phase : ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// Supplies the header id. Serialise splits it into its low 7 bits and the id shifted right
        /// by 7, and Deserialise passes it to SmpmCheckId.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCE100PowerSupplyParams3PhaseId;
        public double I1 { get; set; }
        public double I2 { get; set; }
        public double I3 { get; set; }
        public double I0 { get; set; }
        public ushort U1 { get; set; }
        public ushort U2 { get; set; }
        public ushort U3 { get; set; }
        public double CosF1 { get; set; }
        public double CosF2 { get; set; }
        public double CosF3 { get; set; }
        /// <summary>
        /// Goes on the wire in tenths, while currents and power factors use hundredths.
        /// </summary>
        public double Freq { get; set; }

        public SmpmUl16bCE100PowerSupplyParams3Phase(double i1, double i2, double i3, double i0, ushort u1, ushort u2, ushort u3, double cosF1, double cosF2, double cosF3, double freq)
        {
            I1 = i1;
            I2 = i2;
            I3 = i3;
            I0 = i0;
            U1 = u1;
            U2 = u2;
            U3 = u3;
            CosF1 = cosF1;
            CosF2 = cosF2;
            CosF3 = cosF3;
            Freq = freq;
        }

        public SmpmUl16bCE100PowerSupplyParams3Phase() : base() { }

        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }
        /// <summary>
        /// 102.3 * 10 = 1023, the largest 10-bit value, so the full frequency field is allowed,
        /// including 0.
        /// </summary>
        static bool SmpmValidateFreq(double freq)
        {
            if (freq < 0)
                return false;
            if (freq > 102.3)
                return false;
            return true;
        }

        /// <summary>
        /// A magnitude of at most 1 scales to at most 100, which fits the 7-bit field. A decoded
        /// magnitude can reach 127, so this check rejects raw values 101..127.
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
        /// The ushort voltages widen to uint here. The lower check can never fail on an unsigned
        /// value, and 511 is the largest 9-bit value.
        /// </summary>
        static bool SmpmValidateU(uint u)
        {
            if (u < 0)
                return false;
            if (u > 511)
                return false;
            return true;
        }
        static bool SmpmValidateI(double i)
        {
            if (i < 0)
                return false;
            if (i > 163.83)
                return false;
            return true;
        }
        /// <summary>
        /// Header 11 + 4*14 + 3*9 + 3*8 + 10 = 128 bits, the whole packet.
        /// </summary>
        public bool Serialise(ref byte[] buf)
        {

            bool result = false;
            if (buf == null)
                return result;
            // All eleven checks run before the first SmpmPackField call, so an out-of-range value
            // returns false with buf untouched.
            if (!SmpmValidateFreq(Freq) ||
                !SmpmValidateCosF(CosF1) ||
                !SmpmValidateCosF(CosF2) ||
                !SmpmValidateCosF(CosF3) ||
                !SmpmValidateU(U1) ||
                !SmpmValidateU(U2) ||
                !SmpmValidateU(U3) ||
                !SmpmValidateI(I0) ||
                !SmpmValidateI(I1) ||
                !SmpmValidateI(I2) ||
                !SmpmValidateI(I3))
                return result;
            uint idx = 0;
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) & 0x07F, 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(1, 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(((ulong)CmdNum) >> 7, 2, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(0, 1, ref buf, idx);
            // Currents go out in hundredths, rounded by Convert to the nearest integer with ties
            // to even. For example, 5.678 becomes 568 and 163.83 becomes 16383.
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I1 * 100), 14, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I2 * 100), 14, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I3 * 100), 14, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(I0 * 100), 14, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(U1, 9, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(U2, 9, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField(U3, 9, ref buf, idx);
            // Each power factor is a sign bit followed by a 7-bit magnitude, so -0.87 gives sign 1
            // and magnitude 87. A value of -0.0 is not below zero, so it goes out with a clear
            // sign.
            idx += SmpmCommonBase.SmpmPackField((uint)(CosF1 < 0 ? 1 : 0), 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField((uint)(Convert.ToUInt64(Math.Abs(CosF1 * 100))), 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField((uint)(CosF2 < 0 ? 1 : 0), 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField((uint)(Convert.ToUInt64(Math.Abs(CosF2 * 100))), 7, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField((uint)(CosF3 < 0 ? 1 : 0), 1, ref buf, idx);
            idx += SmpmCommonBase.SmpmPackField((uint)(Convert.ToUInt64(Math.Abs(CosF3 * 100))), 7, ref buf, idx);
            // Frequency is sent as plain tenths with no offset, unlike the single-phase packet.
            // For example, 50.0 becomes 500.
            idx += SmpmCommonBase.SmpmPackField((uint)(Freq == 0 ? 0 : Convert.ToUInt64(Freq * 10)), 10, ref buf, idx);
            // idx holds the sum of the counts returned by each pack call, and 128 means the layout
            // matches what Deserialise reads.
            result = (idx == 128);
            return result;
        }
        /// <summary>
        /// Returns null if size is under 16 or the header id does not match. Reading never goes
        /// past buf[15].
        /// </summary>
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            if (size < 16)
                return null;
            if (!SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83))
                return null;
            // Fields run back to back from bit 11, so most values straddle bytes. For example, I2
            // starts at bit 25, which is bit 1 of buf[3].
            double i1 = ((buf[3] & 0x01) << 13 | buf[2] << 5 | ((buf[1] & 0xF8) >> 3)) / 100.0;
            double i2 = ((buf[4] & 0x7F) << 7 | ((buf[3] & 0xFE) >> 1)) / 100.0;
            double i3 = ((buf[6] & 0x1F) << 9 | buf[5] << 1 | ((buf[4] & 0x80) >> 7)) / 100.0;
            double i0 = ((buf[8] & 0x07) << 11 | buf[7] << 3 | ((buf[6] & 0xE0) >> 5)) / 100.0;
            // Voltages follow I0 at bit 67. U1 takes its low 5 bits from the top of buf[8] and its
            // high 4 bits from the low nibble of buf[9].
            ushort u1 = (ushort)(((buf[9] & 0x0F) << 5) | ((buf[8] & 0xF8) >> 3));
            ushort u2 = (ushort)((buf[10] & 0x1F) << 4 | ((buf[9] & 0xF0) >> 4));
            ushort u3 = (ushort)((buf[11] & 0x3F) << 3 | ((buf[10] & 0xE0) >> 5));
            // Here each power factor's sign bit is bit 6 of its starting byte and the magnitude
            // follows across the byte boundary. This is because the voltages end at bit 94.
            double cosF1 = ((buf[12] & 0x3F) << 1 | (buf[11] & 0x80) >> 7) / 100.0 * ((buf[11] & 0x40) != 0 ? -1 : 1);
            double cosF2 = ((buf[13] & 0x3F) << 1 | (buf[12] & 0x80) >> 7) / 100.0 * ((buf[12] & 0x40) != 0 ? -1 : 1);
            double cosF3 = ((buf[14] & 0x3F) << 1 | (buf[13] & 0x80) >> 7) / 100.0 * ((buf[13] & 0x40) != 0 ? -1 : 1);
            // The top 8 frequency bits are buf[15] and the low 2 bits are the top of buf[14].
            double freq = (buf[15] << 2 | (buf[14] & 0xC0) >> 6) / 10.0;
            // Only the power factor checks can fail here, because a 7-bit magnitude above 100
            // decodes to more than 1 while the other fields are too narrow to pass their limits. A
            // set sign with zero magnitude decodes to -0.0 and passes.
            if (!SmpmValidateFreq(freq) ||
                    !SmpmValidateCosF(cosF1) ||
                    !SmpmValidateCosF(cosF2) ||
                    !SmpmValidateCosF(cosF3) ||
                    !SmpmValidateU(u1) ||
                    !SmpmValidateU(u2) ||
                    !SmpmValidateU(u3) ||
                    !SmpmValidateI(i0) ||
                    !SmpmValidateI(i1) ||
                    !SmpmValidateI(i2) ||
                    !SmpmValidateI(i3))
                return null;
            // The arguments follow the constructor order, which puts I0 after the three phase
            // currents, as on the wire.
            return new SmpmUl16bCE100PowerSupplyParams3Phase(i1, i2, i3, i0, u1, u2, u3, cosF1, cosF2, cosF3, freq);
        }
        public int GetPacketSize()
        {
            return 16;
        }
        /// <summary>
        /// This explicit static interface implementation lets code that is generic over ISmpmPacket
        /// call Deserialise on the type. It forwards to the public method.
        /// </summary>
        static ISmpmPacket<SmpmPacketsUlId>? ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, int size)
        {
            return SmpmUl16bCE100PowerSupplyParams3Phase.Deserialise(buf, size);
        }
    }
}
