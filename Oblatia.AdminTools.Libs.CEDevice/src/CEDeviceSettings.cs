using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// What a device UI library hands its device base: the assembly its pages and parameters are read
/// from, the device version, the localizer and the runtime. AdditionalAssemblies are scanned for
/// parameters too.
/// </summary>
public record CEDeviceSettings(Assembly Assembly, DeviceVersion Version, ICEStringLocalizer StringLocalizer, Runtime Runtime)
{
    public Assembly[] AdditionalAssemblies { get; init; } = [];
}
