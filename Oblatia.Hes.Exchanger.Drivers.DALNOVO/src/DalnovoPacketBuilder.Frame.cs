using System;
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  public static partial class DalnovoPacketBuilder
  {
    private const byte DLE = 0xF0;
    private const byte STX = 0x02;
    private const byte ETX = 0x03;

    /// <summary>
    /// Frames a packet as DLE STX, the escaped body (type, data, CRC16 of type and data, low byte
    /// first), DLE ETX: the form that <see cref="ChannelLevelStateMachine"/> reads back.
    /// </summary>
    public static byte[] BuildPacket(MessageType messageType, byte[]? data = null)
    {
      var body = new byte[1 + (data?.Length ?? 0)];
      body[0] = (byte)messageType;
      data?.CopyTo(body, 1);
      var crc = _crc.ComputeChecksum(body);

      var bytes = new List<byte>(body.Length + 8) { DLE, STX };
      foreach (var b in body)
        AppendEscapedByte(b, bytes);
      AppendEscapedByte((byte)(crc & 0xFF), bytes);
      AppendEscapedByte((byte)(crc >> 8), bytes);
      bytes.Add(DLE);
      bytes.Add(ETX);
      return bytes.ToArray();
    }
  }
}
