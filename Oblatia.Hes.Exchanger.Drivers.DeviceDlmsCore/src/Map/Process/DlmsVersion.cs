/*
 * Holds a Spodes string and a Firmware string together as one value.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process
{
    /// <summary>
    /// Equality compares both strings, so records with equal texts count as equal.
    /// </summary>
    public record DlmsVersion(string Spodes, string Firmware)
    {
    }
}
