/*
 * Shows a configuration page that pairs the telemetry group with the limits group. Exchange awaits
 * each group's HandleAction in turn: telemetry first, then limits. The limits group runs only
 * after the telemetry group completes, and an exception from the first stops the second.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Limits;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Telemetry
{
    [AtNode(
      "AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TELEMETRY",
      TreeNodesType.InstConfigurationNode)]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    [AtLibraryKey("AT_TELEMETRY_PAGE")]
    public class TelemetryPage : Page
    {
        private readonly Runtime _runtime;
        private readonly TelemetryGroup _telemetryGroup;
        private readonly LimitsGroup _limitsGroup;
        public TelemetryPage(Runtime runtime,
            TelemetryGroup telemetryGroup, LimitsGroup limitsGroup)
        {
            // The page itself is not editable; editing is left to its groups.
            this.Editable = false;
            this.Groups = new System.Collections.ObjectModel.ObservableCollection<Group>()
            {
                telemetryGroup,
                limitsGroup
            };
            this._runtime = runtime;
            this._telemetryGroup = telemetryGroup;
            this._limitsGroup = limitsGroup;

        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The awaits run in sequence, so the two groups never use the session at the same
            // time.
            await this._telemetryGroup.HandleAction(context, cancellationToken);
            await this._limitsGroup.HandleAction(context, cancellationToken);
        }
    }
}
