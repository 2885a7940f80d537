namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;

/// <summary>
/// Version information of one station; the head module (CCO) carries the version date and the
/// manufacturer code, the others the firmware signature and a fixed character.
/// </summary>
public class StaInfoEntry
{
    public string Address { get; set; } = null!;
    public string FirmwareVersion { get; set; } = null!;
    public string? VersionDate { get; set; }
    public string? ManufacturerCode { get; set; }
    public string? ChipCode { get; set; }
    public string? FirmwareSignature { get; set; }
    public char FixedContent { get; set; }

    /// <summary>
    /// Address first and firmware version second, as the version table reads them.
    /// </summary>
    public override string ToString() => VersionDate != null
        ? $"Addr: {Address}, FW: {FirmwareVersion}, Date: {VersionDate}, Manufacturer: {ManufacturerCode}, Chip: {ChipCode}"
        : $"Addr: {Address}, FW: {FirmwareVersion}, Signature: {FirmwareSignature}, Fixed: {FixedContent}, Chip: {ChipCode}";
}
