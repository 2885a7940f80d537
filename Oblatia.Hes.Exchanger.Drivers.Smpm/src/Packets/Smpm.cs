/*
 * Shared bit-level helpers for the packet codecs. SmpmPackField writes values least-significant
 * bit first into a byte array at a running bit offset. SmpmDffDeserialize reads back a
 * variable-length number, the packet id, by pulling 6-bit chunks through SmpmDffGetChunk.
 * SmpmCheckId decodes that leading number and compares it with an expected enum value, so the
 * packet classes call it before reading their fixed-position fields.
 */
using System.Runtime.CompilerServices;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

public class SmpmDffConfig
{
    public SmpmDffType type;
}

internal static class SmpmCommonBase
{
    /// <summary>
    /// Decoding fails once another group would be needed after 32 value bits, since the result is a
    /// uint.
    /// </summary>
    public const byte SmpmDffValueMaxSizeBits = 32;

    internal static bool SmpmValidateCmd(SmpmPacketsDlId cmd)
    {
        return Enum.IsDefined(typeof(SmpmPacketsDlId), cmd);
    }

    internal static bool SmpmValidateCmd(SmpmPacketsUlId cmd)
    {
        return Enum.IsDefined(typeof(SmpmPacketsUlId), cmd);
    }

    internal static bool SmpmCheckId<T>(in byte[] buf, uint size, T checkId, SmpmDffType typeE) where T : Enum
    {
        uint bufCmdNum = 0;
        var dffCfg = new SmpmDffConfig
        {
            type = typeE
        };
        var parseStatus = SmpmDffDeserialize(in buf, size, ref bufCmdNum, in dffCfg);

        // An id of zero is refused even when the buffer decodes to zero.
        return parseStatus && bufCmdNum == Convert.ToUInt64(checkId) && Convert.ToUInt64(checkId) != 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool SmpmDffGetChunk(in byte[] buf, uint bufSizeBits, uint bitPosition, uint chunkSizeBits,
        ref uint chunk)
    {
        if (bitPosition + chunkSizeBits > bufSizeBits) return false;
        uint tempChunk = 0;

        for (var k = 0; k < chunkSizeBits; k++)
        {
            // Stream bit i is bit i%8 of byte i/8 and lands in bit k of the chunk, so bits are
            // read least-significant first.
            tempChunk |= (((uint)buf[bitPosition / 8] >> (int)(bitPosition % 8)) & 1) << k;
            bitPosition++;
        }

        chunk = tempChunk;
        return true;
    }

    internal static uint SmpmPackField(ulong field, uint size, ref byte[] buf, uint pos)
    {
        for (var i = 0; i < size; i++)
        {
            // Bits are ORed in, so buf must start zeroed over the written range; bits of field
            // above size are dropped.
            buf[(int)(pos / 8)] |= (byte)(((field >> i) & 1u) << (int)(pos % 8));
            pos++;
        }

        return size;
    }

    internal static bool SmpmDffDeserialize(in byte[] buf, uint size, ref uint value, in SmpmDffConfig config)
    {
        if (size == 0) return false;
        uint tempValue = buf[0];
        uint shift = 0;
        uint valueShift = 0;
        uint ptr = 0;

        if (config.type == SmpmDffType.SmpmDff53)
        {
            shift = 4;
            value = tempValue & 0x0F;
        }
        else if (config.type == SmpmDffType.SmpmDff83)
        {
            shift = 7;
            value = tempValue & 0x7F;
        }

        valueShift = shift;

        // Bit 4 (Dff53) or bit 7 (Dff83) of the first byte says whether more groups follow.
        var cont = Convert.ToBoolean(tempValue & (1 << (int)shift));
        shift++;
        ptr = shift;

        var dffGetChunkStatus = SmpmDffGetChunk(in buf, size * 8, ptr, 6, ref tempValue);
        ptr += 6;
        shift = 0;

        // Each 6-bit chunk holds two 3-bit groups: two value bits, then a continuation bit.
        // Example with Dff83: first byte 0x85 gives 5 with continuation set, and next bits 1, 0, 0
        // add 1 << 7 and stop, so the value is 133.
        while (cont && dffGetChunkStatus)
        {
            value |= (tempValue >> (int)shift & 3u) << (int)valueShift;
            valueShift += 2;

            shift += 2;
            cont = Convert.ToBoolean(tempValue & (1 << (int)shift));
            if (cont && valueShift >= SmpmDffValueMaxSizeBits) return false;

            shift++;
            if (shift < 5) continue;
            shift = 0;

            dffGetChunkStatus = SmpmDffGetChunk(in buf, size * 8, ptr, 6, ref tempValue);
            ptr += 6;
        }

        // True only if a group with a clear continuation bit was reached; running out of buffer
        // while more is announced yields false.
        return !cont;
    }
}
