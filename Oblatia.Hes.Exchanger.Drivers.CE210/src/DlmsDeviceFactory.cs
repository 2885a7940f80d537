/*
 * Builds DlmsDevice instances, each given the Runtime that was captured when the factory was
 * created.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE210;

public class DlmsDeviceFactory(Runtime runtime) : DeviceFactory
{
	public Runtime _runtime = runtime;
    public override Device CreateDevice()
    {
        return new DlmsDevice(_runtime);
    }
}
