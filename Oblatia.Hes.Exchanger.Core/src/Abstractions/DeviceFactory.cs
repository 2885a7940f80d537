namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A device library hands this out to create Device objects.
/// </summary>
public abstract class DeviceFactory
{
    public abstract Device CreateDevice();
}
