namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;

/// <summary>
/// Bitwise CRC-16 over polynomial 0x8005. Each data byte is shifted into the register one bit at a
/// time, most significant bit first. Because of this, callers push two zero bytes after the data to
/// flush the register.
/// </summary>
public static class Mcp
{
    public static ushort NeroCrc16(byte data2, ushort rrr)
    {
        byte b;
        byte data3 = data2;
        ushort result = rrr;
        for (b = 0; b < 8; b++)
        {
            // The XOR with the polynomial is applied only when the bit shifted out of the top was
            // set.
            if ((result & 0x8000) == 32768)
            {
                result <<= 1;
                if ((data3 & 0x80) == 128)
                {
                    result++;
                }

                result ^= 0x8005;
            }
            else
            {
                result <<= 1;
                if ((data3 & 0x80) == 128)
                {
                    result++;
                }
            }

            data3 <<= 1;
        }

        return result;
    }

    /// <summary>
    /// Builds a framed write packet around the payload. If the payload is ASCII text starting with
    /// "01" and has an even length, it is first packed two hex characters per byte.
    /// </summary>
    public static byte[] MCP_for_NB(byte[] settings_msg)
    {
        byte[] array;
        if (settings_msg[0] == 48 && settings_msg[1] == 49 && settings_msg.Length % 2 == 0)
        {
            array = new byte[settings_msg.Length / 2];
            for (int i = 0; i < array.Length; i++)
            {
                // Only digits and uppercase A-F convert correctly here. For example, "3A" gives
                // 3*16 + 10 = 58.
                int result5 = settings_msg[i * 2] - 48;
                if (result5 > 9)
                {
                    result5 -= 7;
                }

                int result6 = settings_msg[i * 2 + 1] - 48;
                if (result6 > 9)
                {
                    result6 -= 7;
                }

                array[i] = (byte)(result5 * 16 + result6);
            }
        }
        else
        {
            array = settings_msg;
        }

        // b is the payload length plus one trailing zero byte, and the frame is b + 26 bytes long.
        // For a 4-byte payload: b = 5, the frame is 31 bytes, num4 = 20, the payload sits at
        // 23..26, the zero at 27, the CRC at 28..29 and the end marker 192 at 30.
        int b = array.Length + 1;
        int num4 = b + 15;
        byte[] array4 = new byte[b + 26];
        array4[0] = 192;
        array4[1] = 7;
        array4[2] = 1;
        array4[3] = 17;
        array4[4] = 0;
        array4[5] = 0;
        array4[6] = 0;
        array4[7] = 0;
        // Both length fields are little-endian 16-bit values.
        array4[8] = (byte)(num4 & 0xFF);
        array4[9] = (byte)(num4 >> 8);
        array4[10] = 0;
        array4[11] = 0;
        array4[12] = 0;
        array4[13] = 0;
        array4[14] = 5;
        array4[15] = 3;
        array4[16] = 0;
        array4[17] = 200;
        array4[18] = 0;
        array4[19] = 0;
        array4[20] = 0;
        array4[21] = (byte)(b & 0xFF);
        array4[22] = (byte)(b >> 8);
        for (int k = 0; k < array.Length; k++)
        {
            array4[k + 23] = array[k];
        }

        array4[b + 22] = 0;
        ushort data2 = 0;
        // The CRC covers everything after the opening 192 up to and including the zero after the
        // payload. It is written low byte first.
        for (int l = 1; l < b + 23; l++)
        {
            data2 = NeroCrc16(array4[l], data2);
        }

        data2 = NeroCrc16(0, data2);
        data2 = NeroCrc16(0, data2);
        array4[b + 23] = (byte)(data2 & 0xFF);
        array4[b + 24] = (byte)(data2 >> 8);
        array4[b + 25] = 192;
        return array4;
    }

    /// <summary>
    /// Checks a reply frame and returns either its payload as ASCII text or an error string. The
    /// checks run in order, so the first failing check decides which message is returned.
    /// </summary>
    public static string MCP_ParsePacket_CmdWrite(byte[] msg)
    {
        int num = msg.Length;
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

        if (msg[num - 1] != 192)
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

        if (msg[num - 5] == 7 && msg[num - 4] != 0)
        {
            return "MCP Error in answer";
        }

        ushort rrr = 0;
        // This mirrors MCP_for_NB: the CRC runs from byte 1 up to the CRC bytes, followed by two
        // zero flush bytes.
        for (int i = 1; i < num - 3; i++)
        {
            rrr = NeroCrc16(msg[i], rrr);
        }

        rrr = NeroCrc16(0, rrr);
        rrr = NeroCrc16(0, rrr);
        if (msg[num - 3] != (rrr & 0xFF))
        {
            return "MCP crc Error";
        }

        if (msg[num - 2] != rrr >> 8)
        {
            return "MCP crc Error";
        }

        if (msg[14] != 5 || msg[15] != 3)
        {
            return "MCP wrong command";
        }

        // The payload starts at byte 17 and leaves 20 bytes of header and trailer outside it.
        byte[] array = new byte[num - 20];
        for (int j = 0; j < num - 20; j++)
        {
            array[j] = msg[j + 17];
        }

        return global::System.Text.Encoding.ASCII.GetString(array);
    }
}
