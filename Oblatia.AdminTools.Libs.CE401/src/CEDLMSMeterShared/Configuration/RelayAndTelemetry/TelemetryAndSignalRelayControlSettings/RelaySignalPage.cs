/*
 * Builds the configuration page for relay signal 1 and marks it with the device versions listed in
 * its attributes. The page itself is not editable. It holds three injected groups, control mode,
 * control work and arbitrator, and adds them to Groups in that order. Exchange runs each group's
 * HandleAction with the same context and token, in the same order, and waits for each one before
 * starting the next. An exception from one group stops the groups after it from running.
 */
#region Namespace

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other.InitiativeOutputMessages;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other;


#endregion
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings
{
    [AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_SIGNAL_1_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_SIGNAL_1", NodesTypes.Configuration)]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]

    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]

    [AtDeviceVersion("CE307 (SPODES v2)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]

    [AtDeviceVersion("CE210 (SPODES v4)")]

    [AtDeviceVersion("CE310 (SPODES v4)")]
    public class RelaySignalPage : Page
    {
        Runtime _runtime;
        private readonly ICEStringLocalizer _localizer;
        private readonly DeviceVersion _version;
        readonly RelaySignalArbitratorGroup _relaySignalArbitratorGroup;
        readonly RelaySignalControlModeGroup _relaySignalControlModeGroup;
        readonly RelaySignalControlWorkGroup _relaySignalControlWorkGroup;
        public RelaySignalPage(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            RelaySignalArbitratorGroup relaySignalArbitratorGroup,
            RelaySignalControlModeGroup relaySignalControlModeGroup,
            RelaySignalControlWorkGroup relaySignalControlWorkGroup)
        {
            this.Editable = false;
            // The order here matches the order of the calls in Exchange, so both lists go mode,
            // then work, then arbitrator; change the two together.
            this.Groups.Add(relaySignalControlModeGroup);
            this.Groups.Add(relaySignalControlWorkGroup);
            this.Groups.Add(relaySignalArbitratorGroup);

            _runtime = runtime;
            _localizer = localizer;
            _version = version;          
            _relaySignalArbitratorGroup = relaySignalArbitratorGroup;
            _relaySignalControlModeGroup = relaySignalControlModeGroup;
            _relaySignalControlWorkGroup = relaySignalControlWorkGroup;
        }

        /// <summary>
        /// Each call is awaited before the next one starts, so the groups never use the session at
        /// the same time. If the mode group throws, the work and arbitrator groups are not reached
        /// for this action.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await _relaySignalControlModeGroup.HandleAction(context, cancellationToken);
            await _relaySignalControlWorkGroup.HandleAction(context, cancellationToken);
            await _relaySignalArbitratorGroup.HandleAction(context, cancellationToken);
        }
    }
}
