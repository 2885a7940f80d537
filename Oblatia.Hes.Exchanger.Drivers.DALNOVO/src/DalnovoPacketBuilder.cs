/*
 * Builds DALNOVO request packets: each helper lays out a command payload and passes it to
 * BuildPacket with its message type.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  public static partial class DalnovoPacketBuilder
  {
    public static byte[] CreateLogOnMsg(string username, string password)
    {
      // Payload is the ASCII username and password, each followed by a NUL byte.
      return BuildPacket(MessageType.CMD_LOGON, Encoding.ASCII.GetBytes(username + "\x0" + password + "\x0"));
    }

    public static byte[] CreateDACControl(byte dcType, uint systemAddress, string serialNumber = "")
    {
      // A nonzero address is sent as 4 little-endian bytes after the type, e.g. 0x01020304 gives
      // 04 03 02 01, and the buffer is cut to 5 bytes; otherwise those 4 bytes stay zero and the
      // ASCII serial number with a closing NUL follows.
      var size = serialNumber != null && serialNumber.Length > 0 ? 5 + serialNumber.Length + 1 : 5;
      var data = new byte[size];

      data[0] = dcType;
      if(systemAddress != 0) // usa
      {
        data[4] = (byte)((systemAddress & 0xFF000000) >> 24);
        data[3] = (byte)((systemAddress & 0x00FF0000) >> 16);
        data[2] = (byte)((systemAddress & 0x0000FF00) >> 8);
        data[1] = (byte)((systemAddress & 0x000000FF));
        data = data.AsSpan().Slice(0, 5).ToArray();
      }
      else // serial 
      {
        var sn = Encoding.ASCII.GetBytes(serialNumber!);
        Array.Copy(sn, 0, data, 5, sn.Length);
        data[data.Length - 1] = 0;
      }

      return BuildPacket(MessageType.CMD_DAC_CONTROL, data);
    }

    private static readonly CRC16 _crc = new CRC16();

    /// <summary>
    /// The device address goes first as 4 little-endian bytes, then the payload unchanged.
    /// </summary>
    public static byte[] CreateDAC(uint systemAddress, ReadOnlyMemory<byte> payload)
    {
      var sp = new byte[payload.Length + 4];
      sp[0] = (byte)(systemAddress & 0x000000FF);
      sp[1] = (byte)((systemAddress & 0x0000FF00) >> 8);
      sp[2] = (byte)((systemAddress & 0x00FF0000) >> 16);
      sp[3] = (byte)((systemAddress & 0xFF000000) >> 24);
      payload.CopyTo(sp.AsMemory(4));
      return BuildPacket(MessageType.CMD_DAC, sp);
    }

    /// <summary>
    /// A 0xF0 byte is written twice; every other byte once.
    /// </summary>
    internal static void AppendEscapedByte(in byte b, List<byte> bytes)
    {
      if (b == 0xF0)
      {
        bytes.Add(b);
      }
      bytes.Add(b);
    }
  }
}
