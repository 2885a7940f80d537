/*
 * Builds DLMS devices for the CE401 driver, passing each one the runtime the factory was created
 * with.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE401
{
    public class DlmsDeviceFactory(Runtime runtime) : DeviceFactory
    {
        public Runtime _runtime = runtime;

        public override Device CreateDevice()
        {
            return new DlmsDevice(_runtime);
        }
    }
}
