/*
 * Encodes and decodes the reading-parameters reply that carries the energy-zeroing counter as one
 * 32-bit field after the common header. Serialise and Deserialise use the same CmdNum and
 * ReadParamNum, so both sides check the same header. The class has only the one-argument
 * constructor, which Deserialise also uses to build its result.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bEneZeroingCntR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.EneZeroingCnt;
        public uint Cnt { get; set; } = 0;

        public SmpmUl16bEneZeroingCntR(uint cnt)
        {
            Cnt = cnt;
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

            offset += Convert.ToUInt32(SmpmPackField(Cnt, 32, ref buf, offset));

            // 52 is the header's share plus the 32-bit field; if either step writes short, offset
            // lands elsewhere and the method returns false.
            res = offset == 52;

            return res;
        }
        public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            var readOffset = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
            if (readOffset == 0) return null;

            var Cnt = (uint)SmpmGetValFromField(in buf, ref readOffset, 32);

            return new SmpmUl16bEneZeroingCntR(Cnt);
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
