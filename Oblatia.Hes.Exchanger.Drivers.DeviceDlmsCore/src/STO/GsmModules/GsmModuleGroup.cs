/*
 * JSON shape of one 4-bit state field: a label plus a value-to-text lookup.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules;

internal class GsmModuleGroup
{
    public required string descr { get; set; }

    public required Dictionary<string, string> states { get; set; }
}
