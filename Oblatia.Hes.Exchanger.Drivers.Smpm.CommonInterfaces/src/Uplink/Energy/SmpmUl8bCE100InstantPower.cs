/*
 * Holds one instant-power reading and converts it to and from a bit-packed uplink frame.
 * Deserialise checks the length and header, then reads an error flag, a three-bit type and a
 * 27-bit value in hundredths. It rejects undefined types and out-of-range values. Serialise
 * applies the same checks and writes the header and then the fields in order.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using static Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.SmpmCommonBase;
using SmpmIdType = Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.SmpmPacketsUlId;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy
{
    public class SmpmUl8bCE100InstantPower : ISmpmPacket<SmpmIdType>
    {
        public static SmpmIdType CmdNum { get; } = SmpmIdType.SmpmUl8bCE100InstantPowerId;

        public bool ErrState { get; set; }
        public InstantPowerType Type { get; set; }
        public double TotalVal { get; set; }

        public SmpmUl8bCE100InstantPower(bool errState, InstantPowerType type, double totalVar)
        {
            ErrState = errState;
            Type = type;
            TotalVal = totalVar;
        }

        public SmpmUl8bCE100InstantPower()
        {
        }

        /// <summary>
        /// Accepts 0 to 999999.99, which is tighter than the 27-bit field's maximum of 1342177.27.
        /// </summary>
        private static bool SmpmValidatePower(double eneSumm)
        {
            return eneSumm is >= 0 and <= 999999.99;
        }

        public static ISmpmPacket<SmpmIdType>? Deserialise(in byte[] buf, int size)
        {
            // Eight bytes is the minimum, matching GetPacketSize.
            if (size < 8)
            {
                return null;
            }
            if (!SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83))
            {
                return null;
            }

            //byte err_state 1 bit
            var errState = (buf[1] & (1 << 3)) != 0;
            //type 3 bit
            var type = (InstantPowerType)((buf[1] >> 4) & 0b0111);
            //value 27 bit
            var powerValue = ((((buf[5] & 0b11) << 25) |
                              (buf[4] << 17) |
                              (buf[3] << 9) |
                              (buf[2] << 1) |
                              ((buf[1] >> 7) & 0b01)) / 100.00);
            // The value takes its lowest bit from buf[1] bit 7, then buf[2..4], and its top two
            // bits from buf[5], so raw 12345 becomes 123.45. Type bits 001 and 101 are not in the
            // enum and are rejected.
            if (!Enum.IsDefined(type) || SmpmValidatePower(powerValue) is false)
            {
                return null;
            }

            return new SmpmUl8bCE100InstantPower(errState, type, powerValue);
        }

        /// <summary>
        /// Forwards to the public Deserialise, so a rejected frame still gives null here.
        /// </summary>
        static ISmpmPacket<SmpmIdType> ISmpmPacket<SmpmIdType>.Deserialise(in byte[] buf, int size)
        {
            return Deserialise(in buf, size)!;
        }

        public bool Serialise(ref byte[] buf)
        {
            var serializationSuccess = false;

            if (buf is null)
            {
                return serializationSuccess;
            }

            if (!Enum.IsDefined(Type) || (SmpmValidatePower(TotalVal) is false))
            {
                return serializationSuccess;
            }

            uint bitMark = 0;
            // The header is eleven bits: seven low id bits, a set marker bit, two more id bits,
            // then a zero bit.
            bitMark += SmpmPackField((ulong)CmdNum & 0b01111111, 7, ref buf, bitMark);
            bitMark += SmpmPackField(0b01, 1, ref buf, bitMark);
            bitMark += SmpmPackField((ulong)CmdNum >> 7, 8-6, ref buf, bitMark);
            bitMark += SmpmPackField(0b0, 1, ref buf, bitMark);

            // The payload follows in the order Deserialise reads it: flag, type, value.
            bitMark += SmpmPackField(Convert.ToUInt64(ErrState), 1, ref buf, bitMark);
            bitMark += SmpmPackField(Convert.ToUInt64(Type), 3, ref buf, bitMark);
            // Convert.ToUInt64 rounds, so 123.456 is stored as 12346.
            bitMark += SmpmPackField(Convert.ToUInt64(TotalVal * 100), 27, ref buf, bitMark);

            // Succeeds only when the sum reaches 7+1+2+1+1+3+27 = 42.
            serializationSuccess = bitMark == 42;

            return serializationSuccess;
        }

        public int GetPacketSize()
        {
            return 8;
        }

        public SmpmIdType GetSmpmPacketId()
        {
            return CmdNum;
        }
    }
}
