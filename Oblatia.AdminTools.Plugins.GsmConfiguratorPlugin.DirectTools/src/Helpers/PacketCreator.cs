/*
 * Frames an ASCII string as a binary packet: header F0 0F, the bytes 01 01, a big-endian 16-bit
 * length, the payload, the payload's CRC in big-endian order, and trailer EF AF. Example: "AB"
 * gets the length bytes 00 02.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using System.Collections.Generic;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Helpers
{
    public static class PacketCreator
    {
        public static byte[] CreatePacket(string message)
        {
            var buffer = Encoding.ASCII.GetBytes(message);
            var messageSizeBytes = BitConverter.GetBytes((ushort)buffer.Length);
            var crcBytes = BitConverter.GetBytes(Crc32Ctrl.CalculateCrc32Hex(buffer));
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(messageSizeBytes);
                Array.Reverse(crcBytes);
            }

            List<byte> buff = [0xF0, 0x0F, 0x01, 0x01];
            buff.AddRange(messageSizeBytes);
            buff.AddRange(buffer);
            buff.AddRange(crcBytes);
            buff.AddRange([0xEF, 0xAF]);
            return buff.ToArray();
        }
    }
}
