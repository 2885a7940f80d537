using System.Buffers.Binary;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.BiSync.CeaProtocol;

namespace Oblatia.Hes.Exchanger.Drivers.BiSync;

/// <summary>
/// The BiSync link layer: one frame carries one application message (APDU) to or from a unit.
/// <code>SYN SYN STX | ADDR | LEN (2, little-endian) | APDU (LEN bytes) | CRC (2, little-endian) | ETX</code>
/// ADDR is the unit's address; 0 addresses whichever unit is on the line, and the unit answers
/// with its own. The CRC is CRC-16/ARC over ADDR, LEN and APDU. ETX is always the last byte.
/// </summary>
public class BiSyncProtocol : Protocol
{
    public const byte SYN = 0x16;
    public const byte STX = 0x02;
    public const byte ETX = 0x03;
    public const byte AnyUnit = 0x00;
    private const int HeadSize = 6; // SYN SYN STX ADDR LEN
    private const int TailSize = 3; // CRC ETX

    public BiSyncProtocol(Runtime runtime, CE_A_Settings settings) : base(runtime)
    {
        Settings = settings;
    }

    public CE_A_Settings Settings { get; }

    public static byte[] Frame(byte address, ReadOnlySpan<byte> apdu)
    {
        if (apdu.Length > ushort.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(apdu), "The message does not fit one frame");
        var frame = new byte[HeadSize + apdu.Length + TailSize];
        frame[0] = SYN;
        frame[1] = SYN;
        frame[2] = STX;
        frame[3] = address;
        BinaryPrimitives.WriteUInt16LittleEndian(frame.AsSpan(4), (ushort)apdu.Length);
        apdu.CopyTo(frame.AsSpan(HeadSize));
        BinaryPrimitives.WriteUInt16LittleEndian(frame.AsSpan(HeadSize + apdu.Length), Crc16(frame.AsSpan(3, 3 + apdu.Length)));
        frame[^1] = ETX;
        return frame;
    }

    /// <summary>
    /// The APDU of a whole frame. A frame that is short, badly delimited or of another length than
    /// it declares is <see cref="InvalidDataException"/>; a checksum that does not match is
    /// <see cref="WrongHashException"/>.
    /// </summary>
    public static byte[] Unframe(ReadOnlySpan<byte> frame, out byte address)
    {
        if (frame.Length < HeadSize + TailSize)
            throw new InvalidDataException($"BiSync frame too short: {frame.Length} bytes");
        if (frame[0] != SYN || frame[1] != SYN || frame[2] != STX || frame[^1] != ETX)
            throw new InvalidDataException("BiSync frame is not delimited by SYN SYN STX ... ETX");
        var length = BinaryPrimitives.ReadUInt16LittleEndian(frame[4..]);
        if (HeadSize + length + TailSize != frame.Length)
            throw new InvalidDataException($"BiSync frame declares {length} data bytes but holds {frame.Length - HeadSize - TailSize}");
        var crc = BinaryPrimitives.ReadUInt16LittleEndian(frame[(HeadSize + length)..]);
        if (crc != Crc16(frame.Slice(3, 3 + length)))
            throw new WrongHashException($"BiSync frame checksum {crc:X4} does not match its data");
        address = frame[3];
        return frame.Slice(HeadSize, length).ToArray();
    }

    /// <summary>
    /// CRC-16/ARC: polynomial 0x8005 reflected (0xA001), initial value 0, no final XOR.
    /// </summary>
    public static ushort Crc16(ReadOnlySpan<byte> data)
    {
        ushort crc = 0;
        foreach (var b in data)
        {
            crc ^= b;
            for (var i = 0; i < 8; i++)
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
        }
        return crc;
    }
}
