/*
 * The security settings page lists the device versions it applies to and holds the password,
 * configurator security and indicator password groups. Exchange runs the groups one after another
 * in list order, so passwords are handled before the security level and policy changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    [AtLibraryKey("AT_SECURITY_SETTINGS")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_SECURITY_SETTINGS", TreeNodesType.Section)]
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v2)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    public class PasswordsPage : Page
    {
        private PasswordsDeviceParametersGroup _passwordsParametersGroup;
        private ConfiguratorSecurityParametersGroup _configuratorSecurityParametersGroup;
        private PasswordIndicatorParametersGroup _passwordIndicatorParametersGroup;
        private readonly Runtime _runtime;

        public PasswordsPage(Runtime runtime, DeviceVersion version,
            PasswordsDeviceParametersGroup passwordsParametersGroup,
            ConfiguratorSecurityParametersGroup configuratorSecurityParametersGroup,
            PasswordIndicatorParametersGroup passwordIndicatorParametersGroup)
        {
            Editable = true;
            // The list order here is the order of exchange. The indicator group is added last, if
            // it is added at all.
            Groups = new ObservableCollection<Group> { passwordsParametersGroup, configuratorSecurityParametersGroup };

            // A plain substring check on the version symbol. Any symbol containing "CE207 (SMPM
            // v1)" leaves out the indicator password group, although that group is still stored in
            // a field.
            if (!version.Symbol.Contains("CE207 (SMPM v1)"))
            {
                Groups.Add(passwordIndicatorParametersGroup);
            }

            _passwordsParametersGroup = passwordsParametersGroup;
            _configuratorSecurityParametersGroup = configuratorSecurityParametersGroup;
            _passwordIndicatorParametersGroup = passwordIndicatorParametersGroup;
            _runtime = runtime;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only groups of type GroupEx are run. Each is awaited before the next starts, and an
            // exception from one group stops the groups after it.
            foreach (GroupEx groupEx in Groups.OfType<GroupEx>())
            {
                await groupEx.HandleAction(context, cancellationToken);
            }
        }
    }
}
