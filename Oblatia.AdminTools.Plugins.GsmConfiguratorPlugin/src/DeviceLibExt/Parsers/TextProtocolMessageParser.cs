/*
 * Validates and decodes one framed device reply. The frame holds the header bytes 0xF0 0x0F, the
 * command byte (only 0x02 accepted), the format byte (only 0x01, ASCII), a big-endian 16-bit
 * payload length, the payload, a big-endian CRC-32 over everything before it, and the trailer 0xEF
 * 0xAF. Parse checks these in order and returns at the first failure with ErrorMessage set. The
 * payload is split into lines before the CRC is checked.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    public class TextProtocolMessageParser
    {
        private const byte Header1 = 0xF0;
        private const byte Header2 = 0x0F;
        private const byte Trailer1 = 0xEF;
        private const byte Trailer2 = 0xAF;

        /// <summary>
        /// Built once per process by the static initializer and shared by all instances.
        /// </summary>
        private static readonly uint[] Crc32Table = GenerateCrc32Table();

        public ParsedResult Parse(byte[] data)
        {
            var result = new ParsedResult { Lines = new List<string>() };

            // обработка ошибок
            if (data.Length < 12)
            {
                // Twelve bytes is a frame with an empty payload: 2 header, 1 command, 1 format, 2
                // length, 4 CRC and 2 trailer bytes.
                result.ErrorMessage = "Data too short";
                return result;
            }

            if (data[0] != Header1 || data[1] != Header2)
            {
                result.ErrorMessage = "Invalid header";
                return result;
            }

            // Command is stored before it is validated, so a rejected result still reports the
            // received byte.
            result.Command = data[2];
            if (result.Command != 0x02)
            {
                result.ErrorMessage = $"Unsupported command (0x{result.Command:X2}), expected ACK (0x02)";
                return result;
            }

            byte format = data[3];
            if (format != 0x01)
            {
                result.ErrorMessage = $"Unsupported format (0x{format:X2}), expected ASCII (0x01)";
                return result;
            }

            // парсинг длины
            int length = (data[4] << 8) | data[5];
            // The length is big-endian: bytes 0x00 0x05 give 5, which needs 6+5+4+2 = 17 bytes.
            // Any bytes after the trailer are ignored.
            if (length < 0 || data.Length < 6 + length + 4 + 2)
            {
                result.ErrorMessage = $"Invalid message length or incomplete data";
                return result;
            }

            // чтение сырых сообщений
            byte[] payload = new byte[length];
            Array.Copy(data, 6, payload, 0, length);
            string message = Encoding.ASCII.GetString(payload);

            // обработка сообщений по строчкам
            var lines = message.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Only '\n' splits lines and empty entries are dropped, so "OK\r\n\n" yields the
            // single line "OK\r". Lines stay in the result even if a later check fails.
            result.Lines.AddRange(lines);

            // проверка контрольной суммы
            uint crcReceived = (uint)(data[6 + length] << 24 | data[6 + length + 1] << 16 | data[6 + length + 2] << 8 | data[6 + length + 3]);
            // The CRC covers bytes 0 through 5+length, from the header through the payload. With
            // length 5 that is bytes 0–10, and the received CRC sits in bytes 11–14.
            int crcOffset = 0;
            int crcLength = 6 + length;
            uint crcComputed = ComputeCrc32(data, crcOffset, crcLength);
            if (crcComputed != crcReceived)
            {
                result.ErrorMessage = $"CRC mismatch: computed 0x{crcComputed:X8}, received 0x{crcReceived:X8}";
                return result;
            }

            // проверка трейлера
            int trailerOffset = 6 + length + 4;
            // The trailer follows the CRC; in the length-5 example it occupies bytes 15–16.
            if (data[trailerOffset] != Trailer1 || data[trailerOffset + 1] != Trailer2)
            {
                result.ErrorMessage = "Invalid trailer";
                return result;
            }

            // Only a frame that passes every check gets IsValid set.
            result.IsValid = true;
            return result;
        }

        /// <summary>
        /// Table-driven reflected CRC-32: it starts at 0xFFFFFFFF, folds in one byte per step
        /// through the table, and inverts the result at the end.
        /// </summary>
        private uint ComputeCrc32(byte[] bytes, int start, int length)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + length; i++)
            {
                crc = (crc >> 8) ^ Crc32Table[(crc ^ bytes[i]) & 0xFF];
            }
            return ~crc;
        }

        private static uint[] GenerateCrc32Table()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int j = 0; j < 8; j++)
                {
                    // Each of the eight rounds shifts right and XORs the reflected polynomial
                    // 0xEDB88320 when the low bit was set.
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : (c >> 1);
                }
                table[i] = c;
            }
            return table;
        }

        public class ParsedResult
        {
            /// <summary>
            /// Stays false unless Parse reaches its end, so callers should check it before trusting
            /// Lines.
            /// </summary>
            public bool IsValid { get; set; }
            public string ErrorMessage { get; set; }
            public byte Command { get; set; }
            public List<string> Lines { get; set; }
        }
    }
}
