/*
 * Each CreateDevice call returns a new DlmsDevice, and every device gets the same Runtime that was
 * passed in when the factory was built.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

namespace Oblatia.Hes.Exchanger.Drivers.CE308;

public class DlmsDeviceFactory : DeviceFactory
{
    public Runtime _runtime;
    public DlmsDeviceFactory(Runtime runtime)
    {
        this._runtime = runtime;
    }
    public override Device CreateDevice()
    {
        return new DlmsDevice(_runtime);
    }
}
