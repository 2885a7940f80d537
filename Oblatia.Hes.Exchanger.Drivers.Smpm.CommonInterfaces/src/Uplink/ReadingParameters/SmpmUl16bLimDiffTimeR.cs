/*
 * Encodes and decodes the reading-parameters reply that carries the LimDiffTime limit as one
 * 32-bit field after the common header. Serialise packs the header and then the value; Deserialise
 * checks the header and reads the value back, returning null when the header does not match. The
 * parameterless constructor leaves the value at 0.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bLimDiffTimeR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.LimDiffTime;
        public uint LimDiffTime { get; set; } = 0;

        public SmpmUl16bLimDiffTimeR(uint limDiffTime)
        {
            LimDiffTime = limDiffTime;
        }

        public SmpmUl16bLimDiffTimeR()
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

            offset += Convert.ToUInt32(SmpmPackField(LimDiffTime, 32, ref buf, offset));

            // The header plus the 32-bit value must total 52, and any other offset gives false, so
            // this constant has to change with the field width.
            res = offset == 52;

            return res;
        }
        public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            var readOffset = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
            if (readOffset == 0) return null;

            // readOffset starts just past the header that CommonDeserialise has checked.
            var LimDiffTime = (uint)SmpmGetValFromField(in buf, ref readOffset, 32);

            return new SmpmUl16bLimDiffTimeR(LimDiffTime);
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
