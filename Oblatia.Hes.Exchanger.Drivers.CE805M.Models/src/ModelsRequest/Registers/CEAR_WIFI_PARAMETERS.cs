/*
 * Serializes a WifiSettings object into a write request for register 87. The request carries the
 * register id and the mode, then one byte packing the band and five boolean options. Channel,
 * country code and beacon power reduction follow, then four IP addresses and fixed-width SSID and
 * key fields. WifiSettings is a plain property bag with no checks of its own. Every field is read
 * in ToBytes, so each IPAddress and string is expected to be set before the call.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using System.Net;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Запись параметров WiFi в новом формате.
/// </summary>
public class CEAR_WIFI_PARAMETERS_WRITE : RegisterAbstract
{
    private WifiSettings RequestParameter { get; }

    public CEAR_WIFI_PARAMETERS_WRITE(WifiSettings parameter)
    {
        RegisterId = 87;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        // The band's numeric enum value is ORed in unmasked below bit 2, next to the booleans that
        // occupy bits 2 through 6.
        byte bandFlag = (byte)RequestParameter.FrequencyBand;
        byte hidden = (byte)(RequestParameter.HideSsid ? 1 : 0);
        byte autoChannel = (byte)(RequestParameter.AutoChannel ? 1 : 0);
        byte tkip = (byte)(RequestParameter.TkipSupport ? 1 : 0);
        byte dfs = (byte)(RequestParameter.DynamicFrequencySelection ? 1 : 0);
        byte spectrumBit = (byte)(RequestParameter.SpectrumManagement ? 1 : 0);

        // Example: band value 1 with HideSsid and AutoChannel set and the other options clear
        // gives 4 | 8 | 1 = 13 (0x0D).
        byte secModeByte = (byte)((spectrumBit << 6) | (dfs << 5) | (tkip << 4) | (autoChannel << 3) | (hidden << 2) | bandFlag);

        // Widths requested from the helper are 2 bytes for the country code, 50 for the SSID and
        // 64 for the key, each with the last argument false.
        byte[] countryBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.CountryCode, 2, false);
        byte[] ssidBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.Ssid, 50, false);
        byte[] keyBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.EncryptionKey, 64, false);

        // The field order here and in the AddRange calls below is the wire layout, so reordering
        // any call changes the packet.
        var fullPacket = new List<byte>
        {
            RegisterId,
            (byte)RequestParameter.Mode,
            secModeByte,
            RequestParameter.Channel
        };

        fullPacket.AddRange(countryBytes);
        fullPacket.Add(RequestParameter.BeaconProbePowerReduction);
        // GetAddressBytes returns 4 bytes for IPv4 and 16 for IPv6, in network order, so the
        // packet length depends on each address family.
        fullPacket.AddRange(RequestParameter.IpAddress.GetAddressBytes());
        fullPacket.AddRange(RequestParameter.SubnetMask.GetAddressBytes());
        fullPacket.AddRange(RequestParameter.DhcpRangeStartAddress.GetAddressBytes());
        fullPacket.AddRange(RequestParameter.DhcpRangeEndAddress.GetAddressBytes());
        fullPacket.AddRange(ssidBytes);
        fullPacket.AddRange(keyBytes);

        return fullPacket.ToArray();
    }
}

public class WifiSettings
{
    public WifiMode Mode { get; set; }
    public WifiFrequencyBand FrequencyBand { get; set; }
    public bool HideSsid { get; set; }
    public bool AutoChannel { get; set; }
    public bool TkipSupport { get; set; }
    public bool DynamicFrequencySelection { get; set; }
    public bool SpectrumManagement { get; set; }
    public byte Channel { get; set; }
    public string CountryCode { get; set; }
    public byte BeaconProbePowerReduction { get; set; }
    public IPAddress IpAddress { get; set; }
    public IPAddress SubnetMask { get; set; }
    public IPAddress DhcpRangeStartAddress { get; set; }
    public IPAddress DhcpRangeEndAddress { get; set; }
    public string Ssid { get; set; }
    public string EncryptionKey { get; set; }
}
