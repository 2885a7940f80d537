/*
 * A module type name plus the hex platform codes that identify it.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules;

internal class ModuleTypes
{
    public string name { get; set; }

    public string[] platforms { get; set; }
}
