using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE901;

/// <summary>
///     Фабрика драйвера для работы с приборами учёта по протоколу МЭК 61107 (по ГОСТ 31364).
/// </summary>
public class IecDeviceFactory : DeviceFactory
{
    public Runtime _runtime;

    public IecDeviceFactory(Runtime runtime)
    {
        // Every device created by this factory shares this one runtime instance.
        _runtime = runtime;
    }

    public override Device CreateDevice()
    {
        return new IecDevice(_runtime);
    }
}
