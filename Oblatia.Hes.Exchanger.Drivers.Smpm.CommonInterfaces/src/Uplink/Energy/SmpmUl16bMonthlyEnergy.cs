/*
 * Models one 16-byte uplink packet that carries a monthly energy record: Idx, TarNum, EneType and
 * four Valid/Energy pairs. Field decoding and encoding are delegated to the shared
 * SmpmUl16bEnergyBase routines with this class's packet id. This class adds only a month-range
 * rule for Idx, 1..12. It applies that rule after every successful decode and before every encode.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy
{
    public class SmpmUl16bMonthlyEnergy : SmpmUl16bEnergyBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// Packet id passed to the shared decode and encode routines and returned by
        /// GetSmpmPacketId.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bMonthlyEnergyId;

        public SmpmUl16bMonthlyEnergy(ushort idx,
            byte tarNum,
            SmpmEneType eneType,
            bool valid0,
            double energy0,
            bool valid1,
            double energy1,
            bool valid2,
            double energy2,
            bool valid3,
            double energy3)
        {
            Idx = idx;
            TarNum = tarNum;
            EneType = eneType;
            Valid0 = valid0;
            Energy0 = energy0;
            Valid1 = valid1;
            Energy1 = energy1;
            Valid2 = valid2;
            Energy2 = energy2;
            Valid3 = valid3;
            Energy3 = energy3;
        }

        public SmpmUl16bMonthlyEnergy()
        {

        }

        /// <summary>
        /// Yields null if the shared decode fails or the decoded Idx lies outside 1..12. For
        /// example, Idx 0 or Idx 13 is rejected even when the rest of the buffer is well formed.
        /// </summary>
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            // These zero-initialised locals receive the decoded fields by reference. They reach
            // the constructor only after both checks pass.
            ushort idx = 0;
            byte tarNum = 0;
            SmpmEneType eneType = 0;
            bool valid0 = default;
            bool valid1 = default;
            bool valid2 = default;
            bool valid3 = default;
            double energy0 = 0;
            double energy1 = 0;
            double energy2 = 0;
            double energy3 = 0;

            var isSuccess = CommonDeserialise(in buf, size, CmdNum,
                                ref idx, ref tarNum, ref eneType,
                                ref valid0, ref energy0,
                                ref valid1, ref energy1,
                                ref valid2, ref energy2,
                                ref valid3, ref energy3);
            if (!isSuccess)
            {
                return null;
            }

            if (!SmpmValidateMonthlyIdx(idx))
            {
                return null;
            }

            return new SmpmUl16bMonthlyEnergy(idx, tarNum, eneType,
                valid0, energy0, valid1, energy1, valid2, energy2, valid3, energy3);
        }

        public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

        /// <summary>
        /// Returns false with buf unwritten when Idx is not 1..12. Otherwise returns the shared
        /// encoder's result.
        /// </summary>
        public bool Serialise(ref byte[] buf)
        {
            var isSuccess = false;
            if (!SmpmValidateMonthlyIdx(Idx))
            {
                return isSuccess;
            }
            isSuccess = CommonSerialise(ref buf, CmdNum);
            return isSuccess;
        }

        private static bool SmpmValidateMonthlyIdx(ushort idx) => idx is >= 1 and <= 12;

        /// <summary>
        /// Byte length of this packet on the wire, constant for all instances.
        /// </summary>
        public int GetPacketSize() => 16;
    }
}
