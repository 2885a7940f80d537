/*
 * Encodes and decodes the reading-parameters reply that carries the LimDiffVal limit as one 32-bit
 * field after the common header. Serialise packs the header and then the value; Deserialise checks
 * the header and reads the value back, returning null when the header does not match. The
 * parameterless constructor leaves the value at 0.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bLimDiffValR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.LimDiffVal;
        public uint LimDiffVal { get; set; } = 0;

        public SmpmUl16bLimDiffValR(uint limDiffVal)
        {
            LimDiffVal = limDiffVal;
        }

        public SmpmUl16bLimDiffValR()
        {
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
            if (offset == 0) return res;

            offset += Convert.ToUInt32(SmpmPackField(LimDiffVal, 32, ref buf, offset));

            // The header's share plus the 32-bit value gives 52; a short write by either step
            // leaves a different offset and returns false.
            res = offset == 52;

            return res;
        }
        public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            var readOffset = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
            if (readOffset == 0) return null;

            // Reading continues from the offset that CommonDeserialise returned after the header.
            var LimDiffVal = (uint)SmpmGetValFromField(in buf, ref readOffset, 32);

            return new SmpmUl16bLimDiffValR(LimDiffVal);
        }

        public int GetPacketSize()
        {
            return 16;
        }

    }

}
