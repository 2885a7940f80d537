/*
 * Builds the downlink PLC command AFN 0x05, Fn 19, which carries hex data addressed from a master
 * to a slave. The constructor parses the same three-string JSON array as
 * ForwardDataLongMessageCommand, and the address-field and payload overrides feed CcoSetCommand.
 * It does not override ParseResponse.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class PingEchoCommand : CcoSetCommand
{
    private readonly byte[] _masterAddress;
    private readonly byte[] _slaveAddress;
    private readonly byte[] _payload;

    /// <summary>
    /// Throws ArgumentException unless given a string holding a JSON array of exactly three
    /// strings; a null payload element yields an empty payload.
    /// </summary>
    public PingEchoCommand(object paramJson)
    {
        AFN = 0x05;
        Fn = 19;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;

        // Expect JSON array: [masterAddrHex, slaveAddrHex, payloadHex]
        if (paramJson is not string json)
            throw new ArgumentException("Ожидался JSON-массив строк", nameof(paramJson));

        string[] parts = JsonSerializer.Deserialize<string[]>(json)
                         ?? throw new ArgumentException("Невалидный JSON", nameof(paramJson));

        if (parts.Length != 3)
            throw new ArgumentException("JSON должен содержать [masterAddr, slaveAddr, payloadHex]", nameof(paramJson));

        _masterAddress = AddressStringToAFieldBytes(parts[0]);
        _slaveAddress = AddressStringToAFieldBytes(parts[1]);

        string hex = parts[2] ?? string.Empty;
        if (hex.Length % 2 != 0)
            throw new ArgumentException("Payload hex length must be even", nameof(paramJson));

        // Two hex characters make one byte, so "0A1F" gives 0A 1F; a non-hex pair throws
        // FormatException.
        _payload = Enumerable.Range(0, hex.Length / 2)
                             .Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16))
                             .ToArray();
    }

    protected override bool RequiresAddressField => true;

    protected override byte[] BuildAddressField()
    {
        byte[] af = new byte[12];
        Array.Copy(_masterAddress, 0, af, 0, 6);
        Array.Copy(_slaveAddress, 0, af, 6, 6);
        return af;
    }

    /// <summary>
    /// Unlike ForwardDataLongMessageCommand there is no flag byte: payload "AABB" gives 02 00 AA
    /// BB, with the length in BitConverter's host byte order.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        byte[] lenBytes = BitConverter.GetBytes((ushort)_payload.Length);
        return lenBytes.Concat(_payload).ToArray();
    }

    /// <summary>
    /// Works the same way as ForwardDataLongMessageCommand's helper: "1234" is padded to
    /// 000000001234 and returned reversed as 34 12 00 00 00 00.
    /// </summary>
    private static byte[] AddressStringToAFieldBytes(string addr)
    {
        if (string.IsNullOrEmpty(addr) || addr.Length > 12)
            throw new ArgumentException("Address must be 1..12 hex characters", nameof(addr));

        if (!addr.All(c => Uri.IsHexDigit(c)))
            throw new ArgumentException("Address must contain only hex digits 0-9, A-F", nameof(addr));

        string padded = addr.PadLeft(12, '0');
        byte[] bytes = new byte[6];

        for (int i = 0; i < 6; i++)
        {
            int highNibble = Convert.ToInt32(padded[2 * i].ToString(), 16);
            int lowNibble = Convert.ToInt32(padded[2 * i + 1].ToString(), 16);
            bytes[i] = (byte)((highNibble << 4) | lowNibble);
        }

        Array.Reverse(bytes);
        return bytes;
    }
}
