/*
 * Builds request frames and checks reply frames for a framed binary protocol. Every frame starts
 * and ends with 0xC0 and has ID and version bytes after the start byte. A CRC16 covers everything
 * after the start byte up to the CRC itself, and it is stored low byte first just before the
 * closing 0xC0. The builders produce the whois, bootloader-init (command 0x09) and bootloader-part
 * (command 0x0a) requests. MCPCheckAnswer checks a reply's framing, CRC and bytes 4–7, then
 * decodes values according to the command byte at index 14.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.TcpUdpUpdater
{
    public static class MCPTools
    {
        /// <summary>
        /// The builders and MCPCheckAnswer read these public mutable fields, but GetWhoisPacket
        /// writes its bytes literally, so changing the fields does not alter it.
        /// </summary>
        public static byte MCP_PROTOCOL_BEGIN = 0xC0;
        public static byte MCP_PROTOCOL_ID = 0x07;
        public static byte MCP_PROTOCOL_VER = 0x01;

        /// <summary>
        /// Replies shorter than this fail with PROTOCOL_ERR before any fixed index is read.
        /// </summary>
        private static int MIN_PACKET_LNG = 15;

        /// <summary>
        /// Checks run in a fixed order and the first failure returns a new result with empty Data;
        /// note that a wrong start byte yields the SAME_VERSION status.
        /// </summary>
        public static CheckResult MCPCheckAnswer(byte[] data)
        {
            CheckResult checkResult = new CheckResult { Status = CheckResult.CheckResults.SUCCESS };
            if (data.Length < MIN_PACKET_LNG)
            {
                checkResult.Status = CheckResult.CheckResults.PROTOCOL_ERR;
                return checkResult;
            }
            if (data[0] != MCP_PROTOCOL_BEGIN)
            {
                return new CheckResult { Status = CheckResult.CheckResults.SAME_VERSION };
            }
            if (data[1] != MCP_PROTOCOL_ID)
            {
                return new CheckResult { Status = CheckResult.CheckResults.PROTOCOL_ERR };
            }
            if (data[2] != MCP_PROTOCOL_VER)
            {
                return new CheckResult { Status = CheckResult.CheckResults.PROTOCOL_VER_ERR };
            }
            if (data[^1] != MCP_PROTOCOL_BEGIN)
            {
                return new CheckResult { Status = CheckResult.CheckResults.PROTOCOL_END_ERR };
            }
            //CRC16
            ushort sessionCrc = CRC16(data, 1, (uint)(data.Length - 4));
            // For a 20-byte reply the CRC covers indices 1–16 and is compared with byte 17 (low)
            // and byte 18 (high); byte 19 is the end marker already checked.
            if ((((sessionCrc & 0x00FF) != data[data.Length-3]) ||
                 (((sessionCrc & 0xFF00) >> 8) != data[data.Length-2])))
            {
                return new CheckResult { Status = CheckResult.CheckResults.CRC_ERROR };
            }
            // Bytes 4–7 must all be 0xFF, otherwise the status is BROADCAST_ERROR.
            if (data[4] != 0xFF || data[5] != 0xFF || data[6] != 0xFF || data[7] != 0xFF)
            {
                return new CheckResult { Status = CheckResult.CheckResults.BROADCAST_ERROR };
            }
            ushort[] results = [];
            // A command code 0x07 at byte 14 marks a plain acknowledgement; its status byte only
            // goes to the console and Data stays empty.
            if (data[14] == 0x07)
                if (data[data.Length - 4] == 0x00)
                    Console.WriteLine("MCP OK Answer");
                else
                    Console.WriteLine($"MCP ERROR in Answer: {data[data.Length - 4]}");
            else
            {
                switch (data[14])
                {
                    case 0x01:
                        // Whois reply: six little-endian 16-bit values from bytes 17–28, so bytes
                        // 0xE4, 0x20 give 8420.
                        results = [(ushort)(data[17] + data[18] * 256), (ushort)(data[19]+data[20]*256), (ushort)(data[21]+data[22]*256),
                            (ushort)(data[23]+data[24]*256), (ushort)(data[25]+data[26]*256), (ushort)(data[27]+data[28]*256)];
                        Console.WriteLine("MCP WhoIs Catched");
                        break;
                    case 0x05: //CMD_GROUP_WRITE_CFG_SMS
                        // Subcode 3 only prints the name that byte 16 indexes in the list below;
                        // Data stays empty.
                        if (data[15] == 0x03)
                        {
                            List<string> resultList = [
                            "cfgresOK",
                            "cfgresOK_Last",
                            "cfgresOK_NoChanges",
                            "cfgresOK_NoChanges_Last",
                            "cfgresErrWrongSms",
                            "cfgresErrCfgStruct",
                            "cfgresErrPass",
                            "cfgresErrParamId",
                            "cfgresErrParamLen",
                            "cfgresErrParamValue",
                            "cfgresCmdErr",
                            "cfgresCmdGetInfo",
                            "cfgresCmdGetSettings"
                            ];
                            Console.WriteLine("MCP CMD WRITE GROUP_CFG Answer: " + resultList[data[16]]);
                        }
                        if (data[15] == 200)
                        {
                            // Subcode 200 returns bytes 16 up to the fifth-from-last byte, each
                            // widened to ushort, leaving out the byte before the CRC, the CRC and
                            // the end marker.
                            results = [.. data.Skip(16).SkipLast(4).Select(x => (ushort)x)];
                            Console.WriteLine("MCP AT Command Answer: ");
                        }
                        break;
                    case 0x09:
                    case 0x0a:
                    case 0x0d:
                        // These commands carry one status byte at index 15; SendFirmware reads it
                        // as the init code (0 means accepted) or the part acknowledgement (1).
                        results = [data[15]];
                        break;
                }
            }
            // Any other command code leaves Data empty while Status stays SUCCESS.
            checkResult.Data = results;
            return checkResult;
        }

        /// <summary>
        /// Joins the first six values with dots in the same order as the firmware file name;
        /// returns an empty string for fewer than six.
        /// </summary>
        public static string SkopToString(ushort[] skop)
        {
            if (skop.Length < 6)
            {
                return "";
            }
            return $"{skop[0]}.{skop[1]}.{skop[2]}.{skop[3]}.{skop[4]}.{skop[5]}";
        }


        /// <summary>
        /// The field skop[2] and the part count are written high byte first, and the other skop
        /// values keep only their low byte; for example 8420 gives 0x20, 0xE4 and a count of 3
        /// gives 0x00, 0x03.
        /// </summary>
        public static byte[] GetBtlInitPacket(ushort[] skop, ushort count)
        {
            List<byte> packet = [MCP_PROTOCOL_BEGIN, MCP_PROTOCOL_ID, MCP_PROTOCOL_VER, 0x11];
            packet.AddRange(new byte[] { 0, 0, 0, 0 });
            ushort packetSize = (ushort)(15 + 1);
            packet.AddRange(new byte[] { (byte)(packetSize & 0x00FF), (byte)((packetSize&0xFF00)>>8) });
            packet.AddRange(new byte[] { 0,0, 0, 0 });
            packet.Add(0x09);
            packet.AddRange(new byte[] { (byte)skop[0], (byte)skop[1], (byte)((skop[2] & 0xFF00) >> 8), (byte)(skop[2] & 0x00FF), (byte)skop[3], (byte)skop[4], (byte)skop[5] });
            packet.AddRange(new byte[] { (byte)((count & 0xFF00) >> 8), (byte)((count & 0x00FF)) });
            // The CRC covers every byte after the start marker; it is appended low byte first,
            // followed by the end marker.
            ushort sessionCrc = CRC16(packet.ToArray(), 1, (uint)(packet.Count - 1));
            packet.AddRange(new byte[] { (byte)(sessionCrc & 0x00FF), (byte)((sessionCrc & 0xFF00) >> 8) });
            packet.Add(MCP_PROTOCOL_BEGIN);
           
            return packet.ToArray();
        }

        /// <summary>
        /// The part number and data length are written low byte first before the raw data, so part
        /// 2 holding 952 bytes gives 0x02, 0x00, 0xB8, 0x03.
        /// </summary>
        public static byte[] GetBtlPartPacket(ushort currentPartNumber, byte[] data)
        {
            ushort dataCount = (ushort)data.Length;
            List<byte> packet = [MCP_PROTOCOL_BEGIN, MCP_PROTOCOL_ID, MCP_PROTOCOL_VER, 0x11];
            packet.AddRange(new byte[] { 0, 0, 0, 0 });
            // The size field is the data length plus 11, so a 1024-byte part writes 1035 as 0x0B,
            // 0x04.
            ushort packetSize = (ushort)(data.Length + 11);
            packet.AddRange(new byte[] { (byte)(packetSize & 0x00FF), (byte)((packetSize & 0xFF00) >> 8) });
            packet.AddRange(new byte[] { 0, 0, 0, 0 });
            packet.Add(0x0a);
            packet.AddRange(new byte[] { (byte)(currentPartNumber & 0x00FF), (byte)((currentPartNumber & 0xFF00) >> 8), (byte)(dataCount & 0x00FF), (byte)((dataCount & 0xFF00) >> 8) });
            packet.AddRange(data);

            ushort sessionCrc = CRC16(packet.ToArray(), 1, (uint)(packet.Count - 1));

            packet.AddRange(new byte[] { (byte)(sessionCrc & 0x00FF), (byte)((sessionCrc & 0xFF00) >> 8) });
            packet.Add(MCP_PROTOCOL_BEGIN);

            return packet.ToArray();

        }

        /// <summary>
        /// Returns a fixed frame that is neither assembled nor CRC'd at run time; CheckVersion
        /// sends it.
        /// </summary>
        public static byte[] GetWhoisPacket()
        {
            return [0xC0, 0x07, 0x01, 0x11, 
                0x00, 0x00, 0x00, 0x00, 
                0x07, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x01, 0x74, 
                0xB8, 0xC0];
        }

        /// <summary>
        /// MSB-first CRC with polynomial 0x8005, starting value 0 and no final XOR. It returns 0
        /// for an empty array or when offset and length reach past the data.
        /// </summary>
        public static ushort CRC16(byte[] data, uint offset, uint length)
        {
            if (data.Length == 0 || offset > data.Length - 1 || (offset + length) > data.Length)
                return 0;
            int crc = 0;
            for (int j = 0; j < length; j++)
            {
                // Each byte is XORed into the high bits and then shifted eight times; crc is an
                // int, so bits above 16 build up and are masked off at the end.
                crc ^= (data[offset + j] << 8);
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 0x8000) > 0)
                    {
                        crc = ((crc << 1) ^ 0x8005);
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }

            }
            return (ushort)(crc & 0xFFFF);
        }

    }
}
