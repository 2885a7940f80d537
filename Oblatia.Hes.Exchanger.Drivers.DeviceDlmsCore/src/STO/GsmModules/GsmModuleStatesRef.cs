/*
 * Root of the embedded GSM state JSON: an array of module families.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules;

internal class GsmModuleStatesRef
{
    public required GsmModule[] modules { get; set; }
}
