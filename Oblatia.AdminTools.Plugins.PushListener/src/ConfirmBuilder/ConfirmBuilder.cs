/*
 * Builds the bytes of a confirmation reply. An APDU carries a big-endian invoke id followed by a
 * date-time. The caller then wraps that APDU in one of two ways: a wrapper frame with a version,
 * two ports and a length, or an HDLC frame with encoded addresses, two CRCs and 0x7E flags. The
 * frame builders take the APDU as input, so the caller picks the transport.
 */
using System.Collections.Generic;
using Gurux.Common;
using Gurux.DLMS;
using Gurux.DLMS.Enums;

namespace Oblatia.AdminTools.Plugins.PushListener.ConfirmBuilder;

internal static class confirmBuilder
{
    public static byte[] BuildDataNotificationConfirmApdu(uint invokeId, GXDateTime dateTime)
    {
        // The invoke id is written big-endian: 0x01020304 becomes 01 02 03 04.
        List<byte> apdu =
        [
            0x10,
            (byte)(invokeId >> 24), (byte)(invokeId >> 16), (byte)(invokeId >> 8), (byte)(invokeId),
            0x0C
        ];
        apdu.AddRange(GXCommon.HexToBytes(dateTime.ToHex(false, true)));
        return [.. apdu];
    }
    public static byte[] BuildWrapperFrame(byte[] apdu, ushort sourceAddress, ushort targetAddress)
    {
        GXByteBuffer wrapperFrame = new();
        wrapperFrame.SetUInt16(1); // DLMS version number (constant, UInt16)
        wrapperFrame.SetUInt16(sourceAddress); // Source wPort (UInt16)
        wrapperFrame.SetUInt16(targetAddress); // Destination wPort (UInt16)
        wrapperFrame.SetUInt16((ushort)apdu.Length); // Length (UInt16)
        wrapperFrame.Set(apdu);
        return (wrapperFrame.Array());
    }
    public static byte[] BuildHdlcFrame(byte[] apdu, ushort targetAddress, ushort sourceAddress, byte control)
    {
        byte[] trg = EncodeHdlcAddress(targetAddress);
        byte[] src = EncodeHdlcAddress(sourceAddress);

        List<byte> infoField =
        [
            0xE6, // LLC destination
            0xE6, // LLC source
            0x00,
            .. apdu
        ];

        List<byte> frameHeader =
        [
            0xA0,
            (byte)(2 + trg.Length + src.Length + 1 + 2 + infoField.Count + 2), // LENGHT
            ..trg,
            ..src,
            control
        ];

        List<byte> hsc = frameHeader; // Check sum (header)
        // Each CRC is appended low byte first.
        ushort crc1 = CalculateCrc([.. hsc]);

        List<byte> fullFrame =
        [
            ..frameHeader,
            (byte)(crc1 & 0xFF), (byte)(crc1 >> 8), .. infoField
        ];
        // The frame CRC covers the header, the header CRC and the information field.
        List<byte> checkStr = [.. hsc, (byte)(crc1 & 0xFF), (byte)(crc1 >> 8), ..infoField];
        // Counts every byte up to, but not including, the frame CRC itself.
        ushort crc2 = CalculateCrc([.. checkStr]);

        fullFrame.Add((byte)(crc2 & 0xFF));
        fullFrame.Add((byte)(crc2 >> 8));

        byte start = 0x7E;
        byte[] frameStart = [start, .. fullFrame];
        return [.. frameStart, 0x7E];
    }
    static byte[] EncodeHdlcAddress(ushort address)
    {
        // Below 0x80 the address fits one byte, shifted left with the low bit set as the end mark,
        // so 0x10 becomes 0x21. Larger addresses take two bytes, so 0x90 becomes 02 21.
        if (address < 0x80)
            return [(byte)((address << 1) | 1)];
        else
            return [(byte)((address >> 6) & 0xFE), (byte)(((address & 0x7F) << 1) | 1)];
    }
    /// <summary>
    /// Reflected CRC-16 with polynomial 0x8408, start value 0xFFFF and a final complement. This is
    /// the HDLC frame check sequence.
    /// </summary>
    static ushort CalculateCrc(byte[] data)
    {
        ushort crc = 0xFFFF;
        foreach (byte b in data)
        {
            crc ^= b;
            for (int i = 0; i < 8; i++)
            {
                if ((crc & 1) != 0)
                    crc = (ushort)((crc >> 1) ^ 0x8408);
                else
                    crc = (ushort)(crc >> 1);
            }
        }
        return (ushort)~crc;
    }
}
