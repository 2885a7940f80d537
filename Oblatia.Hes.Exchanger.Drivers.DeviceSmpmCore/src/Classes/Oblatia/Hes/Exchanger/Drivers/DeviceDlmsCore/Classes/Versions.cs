/*
 * Parses SMPM and firmware version strings and decides the device type of an SMPM meter.
 * FirmwareVersion splits a dotted firmware string into the parts V0 to V5.
 * DeviceEmbeddedSoftwareVersion wraps one and picks a device type from an explicit type, from the
 * firmware's third part or from the selected type. It also checks the SMPM level, the firmware
 * level and the device type. MapObjectVersion reuses the firmware parsing with an empty SMPM
 * value.
 */
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes.Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;

internal class FirmwareVersion
{
    private string[] _v = Array.Empty<string>();

    internal string FirwareFull { get; }

    internal string FirwareShortcut { get; }

    internal string V0 { get; }

    internal string V1 { get; }

    internal string V2 { get; }

    internal string V3 { get; }

    internal string V4 { get; }

    internal string V5 { get; }

    internal string[] V => _v;

    internal FirmwareVersion(string smpm, string? firware = null)
    {
        // All parts start empty, so inputs that are whitespace or have fewer than five parts leave
        // them empty and V an empty array.
        FirwareShortcut = V5 = V4 = V3 = V2 = V1 = V0 = FirwareFull = string.Empty;
        if (firware == null)
        {
            // With no firmware, only SMPM "1" is accepted; any other value throws
            // NotImplementedException.
            V0 = smpm switch
            {
                "1" => "1",
                _ => throw new NotImplementedException($"Версия SMPM {smpm} не поддерживается"),
            };
            FirwareFull = V0;
            _v = new[] { V0 };
        }
        else if (!string.IsNullOrWhiteSpace(firware))
        {
            FirwareFull = firware;
            string[] versionV = firware.Split('.');
            // "1.0.2071.5.3" gives V0 "1", V2 "2071" and shortcut "1.0.2071.5" with V5 empty; only
            // exactly six parts fill V5, and parts beyond six are ignored.
            if (versionV.Length >= 5)
            {
                V0 = versionV[0];
                V1 = versionV[1];
                V2 = versionV[2];
                V3 = versionV[3];
                V4 = versionV[4];
                if (versionV.Length == 6) V5 = versionV[5];
                else V5 = string.Empty;
                FirwareShortcut = string.Join(".", V0, V1, V2, V3);
                _v = new[] { V0, V1, V2, V3, V4, V5 };
            }
        }
    }
}

internal class DeviceEmbeddedSoftwareVersion
{
    private const string _deviceTypeSmpmMask = "^(CE)([0-9]{0,1})((207)|(307))([0-9]{0,1})$";

    private const int _supportedSmpmMin = 1;

    internal string DeviceType { get; }

    internal string DeviceTypeFull { get; }

    internal string Smpm { get; }

    internal FirmwareVersion Firmware { get; }

    internal DeviceEmbeddedSoftwareVersion(string smpm,
        string selectedDeviceType, string? firware = null, string? deviceType = null)
    {
        Smpm = smpm;
        Firmware = new FirmwareVersion(smpm, firware);
        // An explicit device type wins and must match the mask or NotSupportedException is thrown;
        // otherwise firmware V2 is used, or the selected type when there is no firmware.
        if (deviceType == null)
        {
            if (firware == null)
            {
                DeviceTypeFull = selectedDeviceType;
                DeviceType = selectedDeviceType;
            }
            else
            {
                DeviceTypeFull = GetDeviceTypeFull(Firmware);
                DeviceType = GetDeviceType(Firmware);
            }
        }
        else
        {
            DeviceTypeFull = deviceType;
            DeviceType = GetDeviceType(deviceType);
        }
    }

    private string GetDeviceType(FirmwareVersion firmware)
    {
        // Drops the last character of V2, so "2071" becomes "CE207".
        return string.IsNullOrWhiteSpace(firmware.V2) ? string.Empty
           : "CE" + firmware.V2[..^1];
    }

    private string GetDeviceTypeFull(FirmwareVersion firmware)
    {
        return string.IsNullOrWhiteSpace(firmware.V2) ? string.Empty
               : "CE" + firmware.V2[..^1];
    }

    private string GetDeviceType(string deviceType)
    {
        Regex regex = new(_deviceTypeSmpmMask);
        Match match = regex.Match(deviceType);
        if (match.Success)
        {
            // Keeps "CE" and the 207/307 core and drops the optional digits, so "CE52075" becomes
            // "CE207".
            return match.Groups[1].Value + match.Groups[3].Value;
        }
        else throw new NotSupportedException();
    }

    internal bool CheckVersion()
    {
        // A non-numeric V0, or one above 255, fails to parse and returns false.
        if (byte.TryParse(Firmware.V0, out byte smpm))
            return smpm >= _supportedSmpmMin;
        return false;
    }

    internal bool CheckSmpm()
    {
        // Reads only the first character, so "12" counts as 1; an empty string returns false.
        if (Smpm.Any() && byte.TryParse(Smpm[..1], out byte smpm))
            return smpm >= _supportedSmpmMin;
        return false;
    }

    internal bool CheckDevice(string selectedDeviceType)
    {
        // This is a prefix match, so an empty selected type always passes.
        if (DeviceType.StartsWith(selectedDeviceType))
            return true;
        return false;
    }
}

internal class MapObjectVersion : FirmwareVersion
{
    /// <summary>
    /// A null firmware would reach the SMPM switch with an empty value and throw.
    /// </summary>
    internal MapObjectVersion(string firware) : base(string.Empty, firware)
    {
    }
}
