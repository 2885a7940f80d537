/*
 * Builds the downlink PLC command AFN 0x25, Fn 1, which carries a hex payload between a master and
 * a slave address, and decodes the device's reply. The constructor turns a JSON array of three hex
 * strings into two reversed six-byte addresses and a payload array. The RequiresAddressField,
 * BuildAddressField and BuildPayload overrides hand these to CcoCommand. ParseResponse locates AFN
 * and DT1/DT2 after the header and returns a ConfirmResponse, a DenyResponse or a
 * ForwardDataLongMessageResponse.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class ForwardDataLongMessageCommand : CcoCommand
{
    private readonly byte[] _masterAddress;
    private readonly byte[] _slaveAddress;
    private readonly byte[] _payload;

    /// <summary>
    /// Throws ArgumentException unless the argument is a string holding a JSON array of exactly
    /// three strings. Malformed JSON raises JsonException from the serializer instead, and a
    /// literal JSON null is caught by the null check.
    /// </summary>
    public ForwardDataLongMessageCommand(object paramJson)
    {
        AFN = 0x25;
        Fn = 1;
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

        // Parse address strings into little-endian 6-byte sequences
        _masterAddress = AddressStringToAFieldBytes(parts[0]);
        _slaveAddress = AddressStringToAFieldBytes(parts[1]);

        // Parse payload hex string to bytes
        string hex = parts[2] ?? string.Empty;
        // A null payload element becomes an empty payload; an odd length is rejected because each
        // byte needs two hex digits.
        if (hex.Length % 2 != 0)
            throw new ArgumentException("Payload hex length must be even", nameof(paramJson));

        // Each pair of characters is parsed as one hex byte, so "0A1F" gives 0A 1F; a non-hex pair
        // makes Convert.ToByte throw FormatException.
        _payload = Enumerable.Range(0, hex.Length / 2)
                             .Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16))
                             .ToArray();
    }

    protected override bool RequiresAddressField => true;

    /// <summary>
    /// Master bytes fill positions 0–5 and slave bytes 6–11, each already reversed by the helper.
    /// </summary>
    protected override byte[] BuildAddressField()
    {
        byte[] af = new byte[12];
        Array.Copy(_masterAddress, 0, af, 0, 6); // A
        Array.Copy(_slaveAddress, 0, af, 6, 6); // B
        return af;
    }

    /// <summary>
    /// Layout is a flag byte 0x00, then the payload length as two bytes in BitConverter's host byte
    /// order, then the data; on a little-endian host, payload "AABB" gives 00 02 00 AA BB.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        byte[] lenBytes = BitConverter.GetBytes((ushort)_payload.Length);
        var list = new List<byte>(3 + _payload.Length)
        {
            0x00 // requirement and confirmation flag = 0 (no requirement)
        };
        list.AddRange(lenBytes);
        list.AddRange(_payload);
        return list.ToArray();
    }

    public override object ParseResponse(byte[] response)
    {
        if (response == null) throw new ArgumentNullException(nameof(response));
        if (response.Length < 9)
            throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

        ReadOnlySpan<byte> span = response;

        // Address field presence flag in bit 2 of the first byte
        bool hasAddress = (span[0] & 0x04) != 0;
        // Six bytes precede the optional 12-byte address field. Without it, AFN is at index 6 and
        // user data starts at 9, which matches the 9-byte minimum above; with it, AFN is at 18 and
        // user data starts at 21.
        int offset = 6 + (hasAddress ? 12 : 0);

        if (span.Length < offset + 3)
            throw new ArgumentException("Кадр слишком короткий — отсутствуют AFN/DT1/DT2");

        byte actualAfn = span[offset++];

        byte dt1 = span[offset++];
        byte dt2 = span[offset++];

        // Find Fn from DT1/DT2
        int zeroIndex = System.Numerics.BitOperations.TrailingZeroCount((int)dt1);
        // Fn is eight times DT2, plus the position of DT1's lowest set bit, plus one: DT1 0x01
        // with DT2 0 gives 1, DT1 0x02 gives 2, and DT1 0x01 with DT2 1 gives 9.
        int actualFn = dt2 * 8 + zeroIndex + 1;

        // User data starts right after AFN/DT1/DT2
        int userDataOffset = offset;

        if (span.Length < userDataOffset)
            throw new ArgumentException("В ответе отсутствует пользовательская часть");

        var userData = span.Slice(userDataOffset);

        // Check for Standard Responses first (Confirm/Deny)
        if (actualAfn == 0x00 && actualFn == 1)
        {
            // Confirm (00-F1): WaitTime in bytes 4..5
            if (userData.Length < 6)
                throw new ArgumentException("Недостаточная длина данных для Confirm (00-F1)");

            // Bytes 0–3 of the confirm data are skipped, and the wait time is read in host byte
            // order.
            ushort waitTimeSeconds = BitConverter.ToUInt16(userData.Slice(4, 2));

            return new Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces.ConfirmResponse
            {
                WaitTimeSeconds = waitTimeSeconds
            };
        }
        else if (actualAfn == 0x00 && actualFn == 2)
        {
            // Deny (00-F2): ErrorStatus in first byte
            if (userData.Length < 1)
                throw new ArgumentException("Недостаточная длина данных для Deny (00-F2)");

            // The raw byte is cast to ErrorStatus in both branches, so a value the enum does not
            // define is passed on unchanged.
            byte errorStatusValue = userData[0];
            if (Enum.IsDefined(typeof(ErrorStatus), (int)errorStatusValue))
            {
                return new Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces.DenyResponse
                {
                    ErrorStatus = (ErrorStatus)errorStatusValue
                };
            }
            else
            {
                // Unknown error status — still return Deny with the raw value cast
                return new Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces.DenyResponse
                {
                    ErrorStatus = (ErrorStatus)errorStatusValue
                };
            }
        }

        // Otherwise parse as ForwardDataLongMessageResponse
        if (userData.Length < 3)
            throw new ArgumentException("Недостаточная длина полезной части ответа для data-echo");

        byte payloadResponseProtocolType = userData[0];
        // User data 02 03 00 AA BB CC gives protocol type 2, length 3 and payload AA BB CC; any
        // bytes after the stated length are ignored.
        ushort payloadResponseLength = BitConverter.ToUInt16(userData.Slice(1, 2));

        if (userData.Length < 3 + payloadResponseLength)
            throw new ArgumentException($"Размер payload в ответе ({userData.Length - 3}) не совпадает с указанным ({payloadResponseLength})");

        byte[] payloadResponse = userData.Slice(3, (int)payloadResponseLength).ToArray();

        return new Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces.ForwardDataLongMessageResponse
        {
            ProtocolType = payloadResponseProtocolType,
            PayloadLength = payloadResponseLength,
            Payload = payloadResponse
        };
    }

    // Helper to derive the little-endian A field from a 12-hex-character address string
    private static byte[] AddressStringToAFieldBytes(string addr)
    {
        // Pads 1–12 hex digits to 12 with leading zeros, packs them into six bytes and reverses
        // them: "1234" becomes 00 00 00 00 12 34 and is returned as 34 12 00 00 00 00.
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

        // Reverse to little-endian order
        Array.Reverse(bytes);
        return bytes;
    }
}
