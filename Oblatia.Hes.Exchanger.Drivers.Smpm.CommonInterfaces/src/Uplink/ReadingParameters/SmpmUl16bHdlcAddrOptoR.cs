/*
 * Represents the reading-parameters reply for the HdlcAddrOpto setting, which has no fields of its
 * own. Only the header identity matters: Deserialise checks CmdNum and ReadParamNum through
 * CommonDeserialise. Serialise returns true without writing to buf, and GetPacketSize reports 16.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bHdlcAddrOptoR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.HdlcAddrOpto;

        public SmpmUl16bHdlcAddrOptoR()
        {
        }

        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }


        private static bool SmpmValidate()
        { return true; }
        public bool Serialise(ref byte[] buf)
        {
            // No header is written here, unlike in the packets that have payload fields, so buf is
            // left as passed in.
            return true;
        }
        /// <summary>
        /// Builds an empty packet after checking the header; a buffer with another header gives
        /// null.
        /// </summary>
        public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
            if (pos == 0) return null;

            return new SmpmUl16bHdlcAddrOptoR();
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
