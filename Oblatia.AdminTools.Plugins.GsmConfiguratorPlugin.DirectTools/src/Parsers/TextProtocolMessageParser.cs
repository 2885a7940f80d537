/*
 * Validates and decodes a framed text reply. The frame is header F0 0F, a command byte, a format
 * byte, a big-endian 16-bit payload length, the ASCII payload, a big-endian CRC-32 and trailer EF
 * AF. Parse checks these in order and records the first failure in ErrorMessage; IsValid becomes
 * true only when every check passes. Only command 0x02 and format 0x01 are accepted. The payload
 * is split into lines with the constructor's separators and options, which default to "\n" and
 * dropping empty entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Parsers
{
    public class TextProtocolMessageParser
    {
        #region Constants
        private const byte Header1 = 0xF0;
        private const byte Header2 = 0x0F;
        private const byte Trailer1 = 0xEF;
        private const byte Trailer2 = 0xAF;
        /// <summary>
        /// Size of a frame with an empty payload: two header bytes, command, format, two length
        /// bytes, four CRC bytes and two trailer bytes.
        /// </summary>
        private const int MIN_LENGTH = 12;
        private readonly string[] _separators;
        private readonly StringSplitOptions _options;
        private static readonly string[] _baseSeparator = new string[] { "\n" };
        #endregion Constants

        private static readonly uint[] Crc32Table = GenerateCrc32Table();
        /// <summary>
        /// Outcome of Parse; Lines is never null, and Command is set once the header check passes.
        /// </summary>
        public class ParsedResult
        {
            public bool IsValid { get; set; }
            public string ErrorMessage { get; set; }
            public byte Command { get; set; }
            public List<string> Lines { get; set; }
        }


        public TextProtocolMessageParser() : this(_baseSeparator, StringSplitOptions.RemoveEmptyEntries)
        {
        }

        public TextProtocolMessageParser(string[] separators, StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries)
        {
            _separators = separators;
            _options = options;
        }


        public ParsedResult Parse(ReadOnlySpan<byte> data)
        {
            var result = new ParsedResult { Lines = new List<string>() };

            if (data.Length < MIN_LENGTH)
            {
                result.ErrorMessage = "Data too short";
                return result;
            }

            if (data[0] != Header1 || data[1] != Header2)
            {
                result.ErrorMessage = "Invalid header";
                return result;
            }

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

            // High byte first: the bytes 00 03 give 3, so the frame then needs at least 15 bytes.
            int length = (data[4] << 8) | data[5];
            if (length < 0 || data.Length < length + (MIN_LENGTH))
            {
                result.ErrorMessage = "Invalid message length or incomplete data";
                return result;
            }

            ReadOnlySpan<byte> payloadSpan = data.Slice(6, length);
            string message = Encoding.ASCII.GetString(payloadSpan);
            // Only the first separator is trimmed, and only one trailing copy of it. Example with
            // "\n": "A\nB\n" becomes "A\nB" and splits into "A" and "B".
            string separator = _separators.FirstOrDefault() ?? "\n";
            if (!string.IsNullOrEmpty(message) && message.EndsWith(separator))
            {
                message = message.Substring(0,message.Length-separator.Length);
            }
            // Lines are filled before the CRC and trailer checks, so an invalid result can still
            // carry them.
            var lines = message.Split(_separators, _options);
            result.Lines.AddRange(lines);


            uint receivedCrc = 0;
            for (int i = 0; i < 4; i++)
            {
                receivedCrc = (receivedCrc << 8) | data[6 + length + i];
            }

            // The CRC covers the header, command, format and length bytes as well as the payload.
            uint calculatedCrc = ComputeCrc32(data.Slice(0, 6 + length));
            if (calculatedCrc != receivedCrc)
            {
                result.ErrorMessage = "CRC mismatch";
                return result;
            }

            // For a 3-byte payload the trailer starts at index 13, right after the CRC at indexes
            // 9 to 12.
            int trailerStart = length +MIN_LENGTH-2;
            if (data[trailerStart] != Trailer1 || data[trailerStart + 1] != Trailer2)
            {
                result.ErrorMessage = "Invalid trailer";
                return result;
            }

            result.IsValid = true;
            return result;
        }


        /// <summary>
        /// Standard reflected CRC-32: start with all bits set, do one table lookup per byte, and
        /// invert the result at the end.
        /// </summary>
        private uint ComputeCrc32(ReadOnlySpan<byte> bytes)
        {
            uint crc = 0xFFFFFFFF;

            for (int i = 0; i < bytes.Length; i++)
            {
                crc = (crc >> 8) ^ Crc32Table[(crc ^ bytes[i]) & 0xFF];
            }

            return ~crc;
        }

        /// <summary>
        /// Builds the lookup table once for the static field, using the reflected polynomial
        /// 0xEDB88320 with eight shift steps per entry.
        /// </summary>
        private static uint[] GenerateCrc32Table()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint crc = i;
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
                table[i] = crc;
            }
            return table;
        }
    }
}
