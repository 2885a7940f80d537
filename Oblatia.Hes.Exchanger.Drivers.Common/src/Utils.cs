using System;

namespace Oblatia.Hes.Exchanger.Drivers.Common;

public static class Utils
{
    /// <summary>
    /// Parity lookup table: 4 bits per nibble value, holds 1 when the nibble has an odd number of set bits
    /// </summary>
    private static readonly ulong _nibbleParityTable = 0x0110100110010110;

    /// <summary>
    /// Applies 7E1 parity (adds parity bit)
    /// </summary>
    public static void Apply7E1(in Memory<byte> memory)
    {
        for (var i = 0; i < memory.Length; ++i)
        {
            var b = memory.Span[i];
            // Nibble n's parity sits at shift 4*n, from 0 to 60.
            var bits0_3 = (byte)(4 * (b & 0xF));
            var bits4_7 = (byte)(4 * ((b >> 4) & 0xF));
            // Each nibble's parity is read from the table and the two are summed, so a sum of 1
            // means the byte has an odd bit count. Setting bit 7 then makes it even: 0x43 becomes
            // 0xC3, while 0x41 (sum 2) is left as is.
            if (((_nibbleParityTable >> bits0_3) & 0xF) + ((_nibbleParityTable >> bits4_7) & 0xF) == 1)
            {
                b |= 128; // Int32(128) = Bit7
            }

            memory.Span[i] = b;
        }
    }

    /// <summary>
    /// Decodes 7E1 parity (removes parity bit)
    /// </summary>
    public static void Decode7E1(in Memory<byte> memory)
    {
        for (var i = 0; i < memory.Length; ++i)
        {
            ref var b = ref memory.Span[i];
            b = (byte)(b & 127); // Int32(127) = !Bit7
        }
    }
}
