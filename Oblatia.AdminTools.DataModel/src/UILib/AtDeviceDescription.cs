/*
 * Describes one device version, with its parameters and pages; all three members are required at
 * creation and cannot change afterwards.
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.DataModel.UILib;

public class AtDeviceDescription : IGetSingleInstance<AtDeviceDescription, DeviceVersion>
{
    public required DeviceVersion Version { get; init; }
    public required IReadOnlyCollection<Parameter> Parameters { get; init; }
    public required IReadOnlyCollection<Page> Pages { get; init; }
}
