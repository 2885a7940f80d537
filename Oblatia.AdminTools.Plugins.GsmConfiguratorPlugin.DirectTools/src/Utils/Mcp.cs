/*
 * Builds request frames and checks reply frames for the MCP byte protocol. MCP_for_NB wraps a raw
 * or hex-text payload in a frame that starts and ends with 192 and carries a fixed header, two
 * little-endian length fields and a CRC. MCP_ParsePacket_CmdWrite validates a reply and returns
 * its payload as ASCII text or an error string. Both feed bytes 1 onward through NeroCrc16 from
 * zero, then feed two zero bytes.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;

public static class Mcp
{
    /// <summary>
    /// Shifts one byte, most significant bit first, into a 16-bit register. Each step shifts left,
    /// puts the data bit in bit 0, and XORs 0x8005 when the bit shifted out was 1. Because data
    /// enters at the bottom, callers must push two zero bytes through to get the final CRC.
    /// </summary>
    public static ushort NeroCrc16(byte data, ushort crc)
    {
        byte bit;
        byte bits = data;
        ushort result = crc;
        for (bit = 0; bit < 8; bit++)
        {
            if ((result & 0x8000) == 32768)
            {
                result <<= 1;
                if ((bits & 0x80) == 128)
                {
                    result++;
                }

                result ^= 0x8005;
            }
            else
            {
                result <<= 1;
                if ((bits & 0x80) == 128)
                {
                    result++;
                }
            }

            bits <<= 1;
        }

        return result;
    }

    public static byte[] MCP_for_NB(byte[] settings_msg)
    {
        byte[] payload;
        // Even-length input starting with ASCII "01" is decoded as uppercase hex pairs: each digit
        // is its code minus 48, minus 7 more when above 9, so "01A5" gives 0x01, 0xA5 ('A' is 65,
        // and 65-48-7=10). Other input is framed unchanged, and empty input throws on the first
        // index.
        if (settings_msg[0] == 48 && settings_msg[1] == 49 && settings_msg.Length % 2 == 0)
        {
            payload = new byte[settings_msg.Length / 2];
            for (int i = 0; i < payload.Length; i++)
            {
                int high = settings_msg[i * 2] - 48;
                if (high > 9)
                {
                    high -= 7;
                }

                int low = settings_msg[i * 2 + 1] - 48;
                if (low > 9)
                {
                    low -= 7;
                }

                payload[i] = (byte)(high * 16 + low);
            }
        }
        else
        {
            payload = settings_msg;
        }

        // dataLength is the payload length plus one trailing zero byte, and the frame is
        // dataLength + 26 bytes long. For a 4-byte payload: dataLength = 5, the frame is 31 bytes,
        // lengthField = 20, the payload sits at 23..26, the zero at 27, the CRC at 28..29 and the
        // end marker 192 at 30.
        int dataLength = payload.Length + 1;
        int lengthField = dataLength + 15;
        byte[] frame = new byte[dataLength + 26];
        frame[0] = 192;
        frame[1] = 7;
        frame[2] = 1;
        frame[3] = 17;
        frame[4] = 0;
        frame[5] = 0;
        frame[6] = 0;
        frame[7] = 0;
        frame[8] = (byte)(lengthField & 0xFF);
        frame[9] = (byte)(lengthField >> 8);
        frame[10] = 0;
        frame[11] = 0;
        frame[12] = 0;
        frame[13] = 0;
        frame[14] = 5;
        frame[15] = 3;
        frame[16] = 0;
        frame[17] = 200;
        frame[18] = 0;
        frame[19] = 0;
        frame[20] = 0;
        frame[21] = (byte)(dataLength & 0xFF);
        frame[22] = (byte)(dataLength >> 8);
        for (int k = 0; k < payload.Length; k++)
        {
            frame[k + 23] = payload[k];
        }

        frame[dataLength + 22] = 0;
        ushort crc = 0;
        // The CRC covers byte 1 through the trailing zero, skipping the opening 192, and is stored
        // low byte first.
        for (int l = 1; l < dataLength + 23; l++)
        {
            crc = NeroCrc16(frame[l], crc);
        }

        crc = NeroCrc16(0, crc);
        crc = NeroCrc16(0, crc);
        frame[dataLength + 23] = (byte)(crc & 0xFF);
        frame[dataLength + 24] = (byte)(crc >> 8);
        frame[dataLength + 25] = 192;
        return frame;
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure is returned. The error flag at length-5
    /// and length-4 is reported before the CRC is verified; the CRC spans bytes 1 to length-4 plus
    /// two zero bytes.
    /// </summary>
    public static string MCP_ParsePacket_CmdWrite(byte[] msg)
    {
        int length = msg.Length;
        if (msg[0] != 192)
        {
            return "MCP protocol Error";
        }

        if (msg[1] != 7)
        {
            return "MCP protocol Error";
        }

        if (msg[2] != 1)
        {
            return "MCP protocol Error";
        }

        if (msg[length - 1] != 192)
        {
            return "MCP protocol Error";
        }

        if (msg[4] != byte.MaxValue)
        {
            return "MCP protocol Error";
        }

        if (msg[5] != byte.MaxValue)
        {
            return "MCP protocol Error";
        }

        if (msg[6] != byte.MaxValue)
        {
            return "MCP protocol Error";
        }

        if (msg[7] != byte.MaxValue)
        {
            return "MCP protocol Error";
        }

        if (msg[length - 5] == 7 && msg[length - 4] != 0)
        {
            return "MCP Error in answer";
        }

        ushort crc = 0;
        for (int i = 1; i < length - 3; i++)
        {
            crc = NeroCrc16(msg[i], crc);
        }

        crc = NeroCrc16(0, crc);
        crc = NeroCrc16(0, crc);
        if (msg[length - 3] != (crc & 0xFF))
        {
            return "MCP crc Error";
        }

        if (msg[length - 2] != crc >> 8)
        {
            return "MCP crc Error";
        }

        if (msg[14] != 5 || msg[15] != 3)
        {
            return "MCP wrong command";
        }

        // The payload runs from byte 17 to the byte before the CRC, so a 30-byte reply yields 10
        // characters. Replies under 20 bytes make the size negative and throw.
        byte[] payload = new byte[length - 20];
        for (int j = 0; j < length - 20; j++)
        {
            payload[j] = msg[j + 17];
        }

        return global::System.Text.Encoding.ASCII.GetString(payload);
    }
}
