namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A device library: settings, culture, runtime, and the device factory.
/// </summary>
public interface IDeviceLibrary : ILibrary, IHasSettings, ILocalizable, IRuntimeRequiredLibrary
{
    DeviceFactory GetDeviceFactory();
}
