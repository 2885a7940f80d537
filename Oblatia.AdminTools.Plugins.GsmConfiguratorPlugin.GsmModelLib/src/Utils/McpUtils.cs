/*
 * Builds and parses frames of a byte protocol that open and close with 0xC0 and carry a 16-bit
 * checksum. MCP_for_NB wraps a settings payload, which may be given as hex text, in a 23-byte
 * header, a zero byte, the checksum and the closing marker. MCP_ParsePacket_CmdWrite checks a
 * received frame's markers, header, status and checksum, then returns its payload as ASCII text or
 * returns an error string. Both compute the checksum with NeroCrc16 over every byte after the
 * opening marker, followed by two zero bytes.
 */
using System;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils
{
    public static class McpUtils
    {
        public static UInt16 NeroCrc16(byte data, UInt16 crc)
        {
            int i = data;
            UInt16 y = crc;
            byte j;
            for (j = 0; j < 8; j++)
            {
                // Each data bit, most significant first, is shifted into the low end of the
                // register, and 0x8005 is XORed in when the bit pushed out of the top was 1.
                // Because data enters the register instead of being XORed at the top, callers feed
                // two extra zero bytes to push the last 16 data bits through.
                if ((y & 0x8000) == 0x8000)
                {
                    y <<= 1;
                    if ((i & 0x80) == 0x80) y |= 0x01;
                    y ^= 0x8005;
                }
                else
                {//если старщий бит равен 0
                    y <<= 1;
                    if ((i & 0x80) == 0x80) y |= 0x01;
                }
                i <<= 1;
            }
            return y;
        }

        public static byte[] MCP_for_NB(byte[] settings_msg)
        {
            UInt16 resalut_crc;
            byte[] settings_msg2;

            // A payload that starts with the characters '0' and '1' and has even length is read as
            // hex text, two characters per byte. For example "01A5" becomes 0x01, 0xA5, since 'A'
            // minus '0' is 17 and subtracting 7 gives 10.
            if ((settings_msg[0] != 1) && (settings_msg[0] == '0') && (settings_msg[1] == '1') && (settings_msg.Length % 2 == 0))
            {
                settings_msg2 = new byte[settings_msg.Length / 2];
                for (int i = 0; i < settings_msg2.Length; i++)
                {
                    int n = settings_msg[i * 2] - '0';
                    if (n > 9) n -= 7; // переходим к шестнадцатиричной системе
                    int m = settings_msg[i * 2 + 1] - '0';
                    if (m > 9) m -= 7; // переходим к шестнадцатиричной системе 
                    settings_msg2[i] = (byte)(n * 16 + m);
                }
            }
            else settings_msg2 = settings_msg;


            // The length counts the payload plus the zero byte that follows it. For a 4-byte
            // payload, settings_msg_len is 5, len is 20 (stored little-endian at 8-9), and the
            // frame is 31 bytes: header 0-22, payload 23-26, zero at 27, checksum 28-29 (low byte
            // first), 0xC0 at 30.
            int settings_msg_len = settings_msg2.Length + 1;
            int len = settings_msg_len + 15;

            byte[] msg_send = new byte[settings_msg_len + 26];

            msg_send[0] = 0xc0;
            msg_send[1] = 7;
            msg_send[2] = 1;
            msg_send[3] = 0x11;
            msg_send[4] = 0;
            msg_send[5] = 0;
            msg_send[6] = 0;
            msg_send[7] = 0;
            msg_send[8] = (byte)(len & 0xff);
            msg_send[9] = (byte)(len >> 8);
            msg_send[10] = 0;
            msg_send[11] = 0;
            msg_send[12] = 0;
            msg_send[13] = 0;
            msg_send[14] = 5;//команда
            msg_send[15] = 3;
            msg_send[16] = 0;
            msg_send[17] = 200;
            msg_send[18] = 0;
            msg_send[19] = 0;
            msg_send[20] = 0;
            msg_send[21] = (byte)(settings_msg_len & 0xff);
            msg_send[22] = (byte)(settings_msg_len >> 8);

            for (int i = 0; i < settings_msg2.Length; i++)
                msg_send[i + 23] = settings_msg2[i];

            msg_send[settings_msg_len + 22] = 0;
            resalut_crc = 0;
            for (int i = 1; i < settings_msg_len + 23; i++)
                resalut_crc = NeroCrc16(msg_send[i], resalut_crc);
            resalut_crc = NeroCrc16(0, resalut_crc);
            resalut_crc = NeroCrc16(0, resalut_crc);
            msg_send[settings_msg_len + 23] = ((byte)(resalut_crc % 256));
            msg_send[settings_msg_len + 24] = ((byte)(resalut_crc / 256));
            msg_send[settings_msg_len + 25] = 0xc0;

            return msg_send;
        }

        public static string MCP_ParsePacket_CmdWrite(byte[] msg)
        {
            int msg_len = msg.Length;
            if (msg[0] != 0xc0) return "MCP protocol Error";
            if (msg[1] != 0x07) return "MCP protocol Error";
            if (msg[2] != 0x01) return "MCP protocol Error";
            if (msg[msg_len - 1] != 0xc0) return "MCP protocol Error";
            // A received frame must carry 0xFF in bytes 4-7, where MCP_for_NB writes zeros.
            if (msg[4] != (byte)0xff) return "MCP protocol Error";
            if (msg[5] != (byte)0xff) return "MCP protocol Error";
            if (msg[6] != (byte)0xff) return "MCP protocol Error";
            if (msg[7] != (byte)0xff) return "MCP protocol Error";
            // The byte before the checksum is treated as a status that must be zero only when the
            // byte five from the end is 0x07.
            if (msg[msg_len - 5] == 0x07)
                if (msg[msg_len - 4] != 0) return "MCP Error in answer";
            UInt16 resalut_crc = 0;
            byte[] psw;
            for (int i = 1; i < msg_len - 3; i++)// - для контрольной суммы и кадровой отмки в конце
                                                 //  и стартового байта
                resalut_crc = NeroCrc16((msg[i]), resalut_crc);
            resalut_crc = NeroCrc16(0, resalut_crc);
            resalut_crc = NeroCrc16(0, resalut_crc);
            if (msg[msg_len - 3] != (byte)((resalut_crc & 0xff))) return "MCP crc Error";
            if (msg[msg_len - 2] != (byte)((resalut_crc >> 8))) return "MCP crc Error";
            if ((msg[14] != 5) || (msg[15] != 3)) return "MCP wrong command";
            // The payload runs from index 17 up to the byte before the checksum, so a 25-byte
            // frame yields the 5 bytes at 17-21.
            psw = new byte[(msg_len - 20)];
            for (int i = 0; i < (msg_len - 20); i++)
                psw[i] = msg[i + 17];
            return System.Text.Encoding.ASCII.GetString(psw);
        }

    }
}
