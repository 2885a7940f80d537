/*
 * Encodes and decodes the downlink packet that writes the LimIVal setting: the shared
 * writing-parameters header, then a single 32-bit unsigned value. The base class writes and checks
 * the command id and setting number, and this class adds or reads only the value.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters
{
    public class SmpmDl16bLimIValW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
    {
        public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
        public static WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.LimIVal;

        public SmpmDl16bLimIValW(uint limIVal)
        {
            LimIVal = limIVal;
        }

        public SmpmDl16bLimIValW()
        {
        }

        public uint LimIVal { get; set; }

        public SmpmPacketsDlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool res = false;
            uint offs = 0;
            offs += CommonSerialise(ref buf, CmdNum, WriteParamNum);
            // A zero offset means the header could not be written, so false is returned before the
            // value is packed.
            if (offs == 0) return res;
            offs += SmpmCommonBase.SmpmPackField(LimIVal, 32, ref buf, offs);
            // 52 bits is the 20-bit header plus the 32-bit value; any other total reports failure.
            res = offs == 52;
            return res;
        }

        public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
        {
            int offs = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
            if (offs == 0) return null;
            //-------------------------------
            uint limIVal = (uint)SmpmCommonBase.SmpmGetValFromField(in buf, ref offs, 32);
            //-------------------------------
            return new SmpmDl16bLimIValW(limIVal);
        }

        public int GetPacketSize()
        {
            return 16;
        }

        /// <summary>
        /// Static interface member that forwards to the public Deserialise, so generic code typed
        /// on ISmpmPacket can parse this packet.
        /// </summary>
        static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size)
        {
            return Deserialise(in buf, size);
        }
    }
}
