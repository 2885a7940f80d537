/*
 * Encodes and decodes the downlink packet that writes the MeshChnlNum setting as the shared header
 * plus a 9-bit channel number. Both directions check the value against the accepted range:
 * Serialise refuses to write an invalid value, and Deserialise discards a packet whose decoded
 * value is out of range.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters
{
    public class SmpmDl16bMeshChnlNumW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
    {
        public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
        public static WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.MeshChnlNum;

        public SmpmDl16bMeshChnlNumW(ushort val)
        {
            Val = val;
        }

        public ushort Val { get; set; }

        public SmpmPacketsDlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Accepted range is 5 to 0xB3 (179) inclusive; 4 and 180 both fail.
        /// </summary>
        private static bool SmpmValidateVal(ushort val)
        {
            return (val >= 5 && val <= 0xB3);
        }

        public bool Serialise(ref byte[] buf)
        {
            bool res = false;
            uint offs = 0;
            // Checked before CommonSerialise, so an invalid value returns false without any header
            // being written.
            if (!SmpmValidateVal(Val))
            {
                return res;
            }
            offs += CommonSerialise(ref buf, CmdNum, WriteParamNum);
            if (offs == 0) return res;
            offs += SmpmCommonBase.SmpmPackField(Val, 9, ref buf, offs);
            // 29 bits is the 20-bit header plus the 9-bit value.
            res = offs == 29;
            return res;
        }


        public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
        {
            int offs = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
            if (offs == 0) return null;
            //-------------------------------
            ushort meshChnlNum = (ushort)SmpmCommonBase.SmpmGetValFromField(in buf, ref offs, 9);
            //-------------------------------
            if (!SmpmValidateVal(meshChnlNum))
            {
                // A 9-bit field can decode up to 511, so a value outside 5..179 yields null
                // instead of a packet.
                return null;
            }
            return new SmpmDl16bMeshChnlNumW(meshChnlNum);
        }

        public int GetPacketSize()
        {
            return 16;
        }

        static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size)
        {
            return Deserialise(in buf, size);
        }
    }
}
