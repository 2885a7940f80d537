/*
 * Encodes and decodes the downlink packet that writes one part of the MeterPointId setting: the
 * shared header, then 13 one-byte value fields and a 4-bit part index. Both directions require the
 * index to be 1 to 5 or 8, and Serialise also needs PartVal to hold exactly 13 bytes to reach the
 * expected length.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters
{
    public class SmpmDl16bMeterPointIdW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
    {
        public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
        public static WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.MeterPointId;
        /// <summary>
        /// Number of value bytes carried in each part, each packed as an 8-bit field.
        /// </summary>
        public const int PartValLength = 13;

        public SmpmDl16bMeterPointIdW(byte[] partVal, byte partIdx)
        {
            // PartVal is already a 13-byte array from its initializer; a shorter input leaves the
            // remaining bytes zero, a longer one is cut to 13.
            Array.Copy(partVal, PartVal, Math.Min(PartValLength, partVal.Length));
            PartIdx = partIdx;
        }

        public SmpmDl16bMeterPointIdW()
        {
            PartVal = new byte[PartValLength];
        }
        public byte[] PartVal { get; set; } = new byte[PartValLength];
        public byte PartIdx { get; set; }

        public SmpmPacketsDlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        public static bool SmpmValidatePartIdx(byte partIdx)
        {
            // True for 1, 2, 3, 4, 5 and 8; 0, 6, 7 and 9 to 15 are rejected.
            return (partIdx > 0 && partIdx <= 5) || partIdx == 8;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool res = false;
            uint offs = 0;
            if (!SmpmValidatePartIdx(PartIdx))
            {
                return res;
            }
            offs += CommonSerialise(ref buf, CmdNum, WriteParamNum);
            if (offs == 0) return res;
            // Packs as many bytes as PartVal holds, so an array of another length shifts the total
            // away from 128 and makes the result false.
            for (int i = 0; i < PartVal.Length; i++)
            {
                offs += SmpmCommonBase.SmpmPackField(PartVal[i], 8, ref buf, offs);
            }
            offs += SmpmCommonBase.SmpmPackField(PartIdx, 4, ref buf, offs);
            // 128 = 20 header bits + 13 × 8 value bits + 4 index bits, which fills the 16 bytes
            // GetPacketSize reports.
            res = offs == 128;
            return res;
        }


        public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
        {
            int offs = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
            if (offs == 0) return null;
            //-------------------------------
            var packet = new SmpmDl16bMeterPointIdW();
            // The new packet's PartVal is a 13-byte array, so exactly 13 bytes are read before the
            // 4-bit index.
            for (int i = 0; i < packet.PartVal.Length; i++)
            {
                packet.PartVal[i] = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref offs, 8);
            }
            packet.PartIdx = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref offs, 4);
            //-------------------------------
            if (!SmpmValidatePartIdx(packet.PartIdx))
            {
                // A decoded index outside 1..5 and 8 discards the whole packet, even though all
                // value bytes were read.
                return null;
            }

            return packet;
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
