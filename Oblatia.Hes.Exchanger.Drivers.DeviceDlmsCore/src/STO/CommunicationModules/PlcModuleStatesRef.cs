/*
 * Shape of the PLC JSON reference: modules with their types and the bit layouts of their state
 * word.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

internal class PlcModuleStatesRef
{
    public required PlcModule[] modules { get; set; }
}

internal class PlcModule
{
    public required ModuleTypes[] moduleTypes { get; set; }

    public required TypesOfVal[] typesOfVal { get; set; }
}
