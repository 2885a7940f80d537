/*
 * Cuts a received byte buffer into single frames in one of two ways: by pairs of 0x7E flags for
 * HDLC traffic, or by the repeating four-byte header 00 01 00 01 for wrapper traffic. Both return
 * a copy of each frame in arrival order. Bytes that fall outside any frame are dropped.
 */
using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Plugins.PushListener.Helpers;

internal static class SplitFramesHelper
{
    /// <summary>
    /// Разбивает на отдельные пакеты по началу 7E в начале пакета и 7E в конце
    /// </summary>
    public static List<byte[]> SplitHdlcFrames(byte[] data)
    {
        List<byte[]> result = [];
        int frameStart = -1;

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != 0x7E)
            {
                continue;
            }

            if (frameStart != -1)
            {
                // Two adjacent flags make an empty frame, which is skipped. A closing flag is
                // never reused as the next opening, so 7E A 7E 7E B 7E gives two frames, each
                // copied with both of its flags.
                if (i > frameStart + 1)
                {
                    int length = i - frameStart + 1;
                    byte[] frame = new byte[length];
                    Array.Copy(data, frameStart, frame, 0, length);
                    result.Add(frame);
                }

                frameStart = -1;
            }
            else
            {
                frameStart = i;
            }
        }

        return result;
    }

    /// <summary>
    /// Разбивает data на отдельные Push-фреймы, ориентируясь на сигнатуру
    /// 00 01 00 01.
    /// </summary>
    public static List<byte[]> SplitWrapperFrames(byte[] data)
    {
        List<byte[]> result = [];
        int offset = 0;

        // At least six bytes must remain from the offset for a frame to start there.
        while (offset + 6 <= data.Length)
        {
            if (data[offset] != 0 || data[offset + 1] != 1 || data[offset + 2] != 0 || data[offset + 3] != 1)
            {
                offset++;
                continue;
            }

            int next = -1;
            // The search for the next header starts six bytes in, so a match inside those first
            // bytes cannot end the frame. When no later header exists, the frame runs to the end
            // of the buffer.
            for (int i = offset + 6; i + 3 < data.Length; i++)
            {
                if (data[i] == 0 && data[i + 1] == 1 && data[i + 2] == 0 && data[i + 3] == 1)
                {
                    next = i;
                    break;
                }
            }

            int length = next > 0 ? next - offset : data.Length - offset;
            byte[] frame = new byte[length];
            Array.Copy(data, offset, frame, 0, length);

            result.Add(frame);
            offset += length;
        }

        return result;
    }
}
