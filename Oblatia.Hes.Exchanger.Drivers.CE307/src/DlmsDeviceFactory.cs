/*
 * Produces a new DlmsDevice on each CreateDevice call, giving every device the same Runtime passed
 * to the constructor.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE307
{
    public class DlmsDeviceFactory: DeviceFactory
    {
        public Runtime _runtime;

        public DlmsDeviceFactory (Runtime runtime)
        {
            _runtime = runtime;
        }

        public override Device CreateDevice()
        {
            return new DlmsDevice(_runtime);
        }
        
    }
}
