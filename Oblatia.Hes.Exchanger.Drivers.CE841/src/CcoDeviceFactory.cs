/*
 * Creates a new CcoDevice on every CreateDevice call, each sharing the runtime given to the
 * factory.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE841;

public class CcoDeviceFactory : DeviceFactory
{
    public Runtime _runtime;
    
    public CcoDeviceFactory(Runtime runtime)
    {
        _runtime = runtime;
    }
    
    public override Device CreateDevice()
    {
        return new CcoDevice(_runtime);
    }
}
