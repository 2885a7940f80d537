/*
 * Turns a master address given as up to 12 hex digits into six bytes and sends them, least
 * significant byte first, as the payload of the downlink PLC command AFN 0x05, Fn 1.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetMasterNodeAddressCommand : CcoSetCommand
{
    private readonly byte[] _addressBytes; // packed representation of the 6-byte address

    public SetMasterNodeAddressCommand(object masterAddress)
    {
        // Any object is accepted through ToString(). Null fails here, and surrounding whitespace
        // is trimmed before the length and hex-digit checks.
        string? addr = masterAddress?.ToString();
        if (addr == null) throw new ArgumentNullException(nameof(masterAddress));

        string clean = addr.Trim();
        if (clean.Length < 1 || clean.Length > 12)
            throw new ArgumentException("Address must be 1–12 hex characters", nameof(masterAddress));

        if (!clean.All(c => Uri.IsHexDigit(c)))
            throw new ArgumentException("Address must contain only hex digits 0-9, A-F", nameof(masterAddress));

        // Short input is left-padded with zeros, so "1234" becomes "000000001234"; the all-nines
        // value is refused.
        string padded = clean.PadLeft(12, '0').ToUpperInvariant();
        if (padded == "999999999999")
            throw new ArgumentException("Forbidden master address value");

        _addressBytes = ConvertHexNibblesToPackedBytes(padded);

        AFN = 0x05;
        Fn = 1;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    /// <summary>
    /// Reverses the packed bytes: for "000000001234", the stored bytes 00 00 00 00 12 34 go out as
    /// 34 12 00 00 00 00.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        byte[] result = new byte[6];
        for (int i = 0; i < 6; i++)
            result[i] = _addressBytes[5 - i];
        return result;
    }

    private static byte[] ConvertHexNibblesToPackedBytes(string padded)
    {
        if (padded == null) throw new ArgumentNullException(nameof(padded));
        if (padded.Length != 12) throw new ArgumentException("Padded must be exactly 12 characters", nameof(padded));

        byte[] bytes = new byte[6];
        for (int charIndex = 0; charIndex < 12; charIndex += 2)
        {
            string pair = padded.Substring(charIndex, 2);
            bytes[charIndex / 2] = Convert.ToByte(pair, 16);
        }
        return bytes;
    }
}
