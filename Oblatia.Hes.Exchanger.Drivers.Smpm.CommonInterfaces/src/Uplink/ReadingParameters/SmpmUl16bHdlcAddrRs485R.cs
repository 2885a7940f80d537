/*
 * Represents the reading-parameters reply for the HdlcAddrRs485 setting, which has no fields of
 * its own. Only the header identity matters: Deserialise checks CmdNum and ReadParamNum through
 * CommonDeserialise. Serialise returns true without writing to buf, and GetPacketSize reports 16.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bHdlcAddrRs485R : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.HdlcAddrRs485;

        public SmpmUl16bHdlcAddrRs485R()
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
            // Nothing is packed, not even the common header, so buf is left as passed in and the
            // result is always true.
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

            return new SmpmUl16bHdlcAddrRs485R();
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
