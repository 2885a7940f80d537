/*
 * Builds CE100 devices: it keeps the runtime given at construction and passes that same runtime
 * into each device that CreateDevice makes.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    public class Ce100DeviceFactory : DeviceFactory
    {
        public Runtime _runtime;
        public Ce100DeviceFactory(Runtime runtime)
        {
            _runtime = runtime;
        }

        public override Device CreateDevice()
        {
            return new Ce100Device(_runtime);
        }
    }
}
