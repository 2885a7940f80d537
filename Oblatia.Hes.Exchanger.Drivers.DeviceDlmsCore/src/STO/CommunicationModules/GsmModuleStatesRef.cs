/*
 * Shape of the GSM JSON reference: modules, each with the types it serves and a group-to-field map
 * of descriptions and value-to-text tables.
 */
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

internal class GsmModuleStatesRef
{
    public required GsmModule[] modules { get; set; }
}

internal class GsmModule
{
    public required ModuleTypes[] moduleTypes { get; set; }

    public required Dictionary<string, Dictionary<string, GsmModuleGroup>> groups { get; set; }
}

internal class GsmModuleGroup
{
    public required string descr { get; set; }

    public required Dictionary<string, string> states { get; set; }
}
