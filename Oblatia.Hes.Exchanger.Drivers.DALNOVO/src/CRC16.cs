using System;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  /// <summary>
  /// CRC-16 of a packet body (reflected polynomial 0xA001, initial value 0xFFFF).
  /// </summary>
  public class CRC16
  {
    /// <summary>
    /// Entry i holds the CRC contribution of byte value i, built once per instance.
    /// </summary>
    private readonly ushort[] _table = new ushort[256];

    public CRC16()
    {
      for (var i = 0; i < _table.Length; i++)
      {
        var value = (ushort)i;
        for (var bit = 0; bit < 8; bit++)
          value = (value & 1) != 0 ? (ushort)((value >> 1) ^ 0xA001) : (ushort)(value >> 1);
        _table[i] = value;
      }
    }

    public ushort ComputeChecksum(ReadOnlySpan<byte> bytes)
    {
      // There is no final XOR, so an empty span yields 0xFFFF.
      ushort crc = 0xFFFF;
      foreach (var b in bytes)
        crc = (ushort)((crc >> 8) ^ _table[(crc ^ b) & 0xFF]);
      return crc;
    }
  }
}
