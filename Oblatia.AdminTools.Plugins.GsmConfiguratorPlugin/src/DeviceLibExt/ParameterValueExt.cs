/*
 * Puts ParValueBuilder factories on a ParameterValue subclass whose own constructor passes null to
 * the base. The overload taking a ValidateService returns a builder that already has that
 * service's validator registered.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Util;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt
{
    internal class ParameterValueExt : ParameterValue
    {
        public ParameterValueExt() : base(null)
        {
        }

        public static ParValueBuilder CreateBuilder()
        {
            return new ParValueBuilder();
        }

        public static ParValueBuilder CreateBuilder(ValidateService service)
        {
            return new ParValueBuilder(service);
        }
    }
}
