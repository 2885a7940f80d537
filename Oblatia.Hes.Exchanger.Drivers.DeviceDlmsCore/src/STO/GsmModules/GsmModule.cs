/*
 * JSON shape of one GSM module family: its platform types and its group_N/field_N state
 * descriptions.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules;

internal class GsmModule
{
    public required ModuleTypes[] moduleTypes { get; set; }
    public required Dictionary<string, Dictionary<string, GsmModuleGroup>> groups { get; set; }
}
