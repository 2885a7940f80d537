// DALNOVO relay stand-in: the frame format as the DALNOVO channel (Oblatia.Hes.Exchanger.Drivers.DALNOVO) writes and reads it:
// DLE STX, body, DLE ETX with DLE (0xF0) doubled inside; body = command byte, data, CRC16 of
// command and data (reflected polynomial 0xA001, initial 0xFFFF, low byte first).
namespace DalnovoRelay;

public static class Frame
{
    public const byte DLE = 0xF0, STX = 0x02, ETX = 0x03;

    public static byte[] Build(byte command, ReadOnlySpan<byte> data)
    {
        var body = new List<byte>(data.Length + 3) { command };
        body.AddRange(data.ToArray());
        var crc = Crc16(body.ToArray());
        body.Add((byte)crc);
        body.Add((byte)(crc >> 8));

        var frame = new List<byte>(body.Count + 8) { DLE, STX };
        foreach (var b in body)
        {
            if (b == DLE)
                frame.Add(DLE);
            frame.Add(b);
        }
        frame.Add(DLE);
        frame.Add(ETX);
        return frame.ToArray();
    }

    /// <summary>True when the body's last two bytes are the CRC16 of the rest.</summary>
    public static bool HasValidCrc(byte[] body)
        => body.Length >= 3 && Crc16(body.AsSpan(0, body.Length - 2)) == (ushort)(body[^2] | body[^1] << 8);

    public static ushort Crc16(ReadOnlySpan<byte> bytes)
    {
        ushort crc = 0xFFFF;
        foreach (var b in bytes)
        {
            crc ^= b;
            for (var bit = 0; bit < 8; bit++)
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
        }
        return crc;
    }

    /// <summary>Collects frame bodies (unescaped, CRC included) from a byte stream.</summary>
    public sealed class Reader
    {
        private readonly List<byte> _body = new();
        private bool _inFrame, _afterDle;

        public List<byte[]> Push(ReadOnlySpan<byte> data)
        {
            var bodies = new List<byte[]>();
            foreach (var b in data)
            {
                if (_afterDle)
                {
                    _afterDle = false;
                    if (b == STX) { _inFrame = true; _body.Clear(); }
                    else if (b == ETX && _inFrame) { bodies.Add(_body.ToArray()); _inFrame = false; }
                    else if (b == DLE && _inFrame) _body.Add(DLE);
                    else _inFrame = false;
                }
                else if (b == DLE) _afterDle = true;
                else if (_inFrame) _body.Add(b);
            }
            return bodies;
        }
    }
}
