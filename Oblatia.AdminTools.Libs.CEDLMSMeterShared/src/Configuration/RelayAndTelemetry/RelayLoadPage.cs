/*
 * Defines the relay load configuration page and decides which relay groups it shows for a given
 * device version. The constructor always adds the control-mode group first. It adds automatic
 * reactivation when the version symbol contains one of the CEx10 meter markers, and adds the
 * arbitrator group unless the symbol contains the SMPMv1 marker. During an exchange, the page
 * first asks the session to check the service relay. A false result marks every parameter as
 * denied and ends the exchange, otherwise each group runs its own action in turn.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

using static Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry
{
    [AtNode(
        "AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_LOAD",
        TreeNodesType.PageParameter)]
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
    [AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_LOAD_PAGE")]
    public class RelayLoadPage : Page
    {
        /// <summary>
        /// Matched as a substring of the version symbol. For example, "CE207 (SMPMv1)" contains it
        /// and loses the arbitrator group, while "CE207 (SPODES v4)" keeps it.
        /// </summary>
        private const string SMPMv1 = "CE207 (SMPMv1)";
        private Runtime _runtime;
        private readonly ICEStringLocalizer _localizer;
        public RelayLoadPage(
                Runtime runtime,
                ICEStringLocalizer localizer,
                DeviceVersion version,
                RelayLoadArbitratorGroup relayLoadArbitratorGroup,
                RelayLoadControlModeGroup relayLoadControlModeGroup,
                RelayLoadAutomaticReactivationGroup relayLoadAutomaticReactivationGroup)
        {
            // The resulting group order is control mode, then reactivation, then arbitrator, and
            // Exchange processes the groups in this same order.
            Groups =
            [
                relayLoadControlModeGroup,
            ];

            if (Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Constants.MetersCEx10.Any(a => version.Symbol.Contains(a)))
            {
                Groups.Add(relayLoadAutomaticReactivationGroup);
            }

            if (!version.Symbol.Contains(SMPMv1))
            {
                Groups.Add(relayLoadArbitratorGroup);
            }

            Editable = true;
            _runtime = runtime;
            _localizer = localizer;
        }

        public override async Task Exchange(
                PageExchangeContext context,
                CancellationToken cancellationToken)
        {
            // The invoke argument is "SERVICE", the upper-cased enum name. A null result means no
            // check task was returned, and the exchange then goes ahead without a relay check.
            var resultCheckRelay = context.Session.Invoke<Task<bool>>("FUNC_CHECK_RELAY", RelayType.SERVICE.ToString().ToUpper(), cancellationToken);
            if (resultCheckRelay != null)
            {
                if (!await resultCheckRelay)
                {
                    // Only GroupEx groups are marked, and every one of their parameters gets the
                    // Denied state, so nothing on the page is read or written.
                    Groups
                    .OfType<GroupEx>()
                    .SelectMany(x => x.Parameters)
                    .SetExecutionResultState(ParameterExecutionState.Denied);

                    return;
                }
            }

            // Groups run one after another. If one group throws or is cancelled, the groups after
            // it are not processed.
            foreach (var group in Groups.OfType<GroupEx>())
            {
                await group.HandleAction(
                        context,
                        cancellationToken);
            }
        }
    }
}
