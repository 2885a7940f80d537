/*
 * Device factory that keeps the Runtime given at construction and passes it to every BiSyncCe805M
 * device it creates.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Driver.CE805M
{
    public class BySyncCe805MDeviceFactory : DeviceFactory
    {
        public Runtime _runtime;

        public BySyncCe805MDeviceFactory(Runtime runtime)
        {
            _runtime = runtime;
        }

        public override Device CreateDevice()
        {
            return new BiSyncCe805M(_runtime);
        }
    }
}
