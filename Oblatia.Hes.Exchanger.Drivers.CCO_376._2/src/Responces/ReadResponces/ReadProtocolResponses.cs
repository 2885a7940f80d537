/*
 * Plain holders for the values returned by read commands. Each overrides ToString to give its
 * value as text, several of them as numeric codes rather than names.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Extensions;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class DeviceVersionResponse
{
    public CommunicationMode CommunicationMode { get; set; }
    public DeviceManufacturer Manufacturer { get; set; }

    /// <summary>
    /// Joins the two enum names with an underscore, e.g. "{mode}_{manufacturer}".
    /// </summary>
    public override string ToString() =>
        $"{CommunicationMode}_{Manufacturer}";
}

public class HplcBandResponse
    {
        public byte Band { get; set; }

        public override string ToString()
        {
            // Bands 0 to 3 print as their digit. Any other value, such as 7, prints as "255".
            return Band switch
            {
                0 => "0",
                1 => "1",
                2 => "2",
                3 => "3",
                _ => "255"
            };
        }
    }

public class MasterNodeAddressResponse
{
    public string Address { get; set; } = null!;

    public override string ToString() => Address;
}

public class MasterNodeModeInformationResponse
{
    public ushort MaxForwardTimeout { get; set; }
    public ushort MaxBroadcastTimeout { get; set; }
    public ushort MaxMessageLength { get; set; }
    public ushort FileTransferPacketMaxLength { get; set; }
    public byte UpgradeWaitTime { get; set; }
    public string MasterNodeAddress { get; set; } = null!;
    public ushort MaxSlaveNodes { get; set; }
    public ushort CurrentSlaveNodes { get; set; }
    public string ProtocolReleaseDate { get; set; } = null!;
    public string AgreementFilingDate { get; set; } = null!;
    public string ManufacturerVersionData { get; set; } = null!;
    /// <summary>
    /// Item1 selects the unit and Item2 holds the number.
    /// </summary>
    public (int, int) CommunicationRate { get; set; }

    /// <summary>
    /// Emits the fields one per line in declaration order, with the rate last. A rate of (0, 9600)
    /// prints "9600 bit/s", and (1, 9) prints "9 Kbit/s", since any non-zero Item1 means Kbit/s.
    /// </summary>
    public override string ToString() =>
        $"{MaxForwardTimeout}\n{MaxBroadcastTimeout}\n{MaxMessageLength}\n" +
        $"{FileTransferPacketMaxLength}\n{UpgradeWaitTime}\n{MasterNodeAddress}\n" +
        $"{MaxSlaveNodes}\n{CurrentSlaveNodes}\n{ProtocolReleaseDate}\n" +
        $"{AgreementFilingDate}\n{ManufacturerVersionData}\n{CommunicationRate.Item2} "
        + (CommunicationRate.Item1 == 0 ? "bit/s" : "Kbit/s");
}

public class MaxNodeMonitoringTimeoutResponse
{
    public ushort MaximumTimeoutSeconds { get; set; }

    public override string ToString() => $"{MaximumTimeoutSeconds}";
}

/// <summary>
/// Ответ с режимом работы среды.
/// </summary>
public class MediaModeResponse
{
    public MediaMode Mode { get; set; }

    /// <summary>
    /// Maps each mode to its numeric code 0, 1 or 2. Any other enum value prints "Unknown".
    /// </summary>
    public override string ToString() => Mode switch
    {
        MediaMode.Hybrid => "0",
        MediaMode.PlcOnly => "1",
        MediaMode.RfOnly => "2",
        _ => "Unknown"
    };
}

public class NetPanIdResponse
{
    public string PanId { get; set; } = null!;
    /// <summary>
    /// A null PanId prints as an empty string.
    /// </summary>
    public override string ToString() => $"{PanId??""}";
}
