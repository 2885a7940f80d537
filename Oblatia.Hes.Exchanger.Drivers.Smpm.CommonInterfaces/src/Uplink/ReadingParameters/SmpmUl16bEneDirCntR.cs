/*
 * Encodes and decodes the reading-parameters reply that reports the energy-direction count and
 * whether a coefficient is applied. Serialise writes the common header through CommonSerialize and
 * then two one-bit fields. Deserialise checks the header through CommonDeserialise and reads the
 * same two bits in the same order, so the field order in both methods must stay matched.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bEneDirCntR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.EneDirCnt;
        public bool CoeffApplied { get; set; } = false;
        public byte EnergyDirectionsCount { get; set; }

        public SmpmUl16bEneDirCntR()
        {
        }

        public SmpmUl16bEneDirCntR(bool coeffApplied, byte energyDirectionsCount)
        {
            CoeffApplied = coeffApplied;
            EnergyDirectionsCount = energyDirectionsCount;
        }

        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }


        public bool Serialise(ref byte[] buf)
        {
            bool res = false;

            uint offset = 0;

            offset += CommonSerialize(ref buf, CmdNum, ReadParamNum);
            // A zero header offset means CommonSerialize failed, so no fields are written and
            // false is returned.
            if (offset == 0) return res;

            offset += Convert.ToUInt32(SmpmPackField(Convert.ToUInt64(CoeffApplied), 1, ref buf, offset!));
            // The count shrinks to one bit: 1 packs as 0 and any other value packs as 1.
            // Deserialise reads 1 back as 2, so a count of 2 round-trips unchanged.
            offset += Convert.ToUInt32(SmpmPackField((UInt64)(EnergyDirectionsCount == 1 ? 0 : 1), 1, ref buf, offset!));

            // This succeeds only when the header and both bits bring offset to exactly 22.
            res = offset == 22;

            return res;
        }
        public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            var readOffset = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
            if (readOffset == 0) return null;

            bool CoeffApplied = Convert.ToBoolean(SmpmGetValFromField(in buf, ref readOffset, 1));

            byte EnergyDirectionsCount = (byte)(SmpmGetValFromField(in buf, ref readOffset, 1) == 0 ? 1 : 2);

            return new SmpmUl16bEneDirCntR()
            {
                CoeffApplied = CoeffApplied,
                EnergyDirectionsCount = EnergyDirectionsCount
            };
        }

        public int GetPacketSize()
        {
            return 16;
        }

    }
}
