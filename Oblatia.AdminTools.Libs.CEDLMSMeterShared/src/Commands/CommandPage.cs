/*
 * Builds the DLMS commands page from parameter groups chosen by the device version symbol, then
 * runs the groups' actions one after another during an exchange. The relay load current state
 * group is held in a field instead of Groups and serves only as a follow-up: when the relay and
 * telemetry group has a checked direct load relay control, that control's value becomes a relay
 * command and this group is read with it. Because groups run in sequence, an exception from one
 * group stops the rest.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ClearRelayArbiterRequest;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.RelayAndTelemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelayLoadCurrentState;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands
{

    [AtLibraryKey("AT_COMMANDS_PAGE")]
    [AtNode("AT_LIB_NODE_COMMANDS", TreeNodesType.Dlms)]
    public class CommandPage : Page
    {
        private Runtime _runtime;
        private RelayLoadCurrentStateParametersGroup _relayLoadCurrentStateParametersGroup;
        public CommandPage(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, OtherParametersGroup otherParametersGroup, RelayAndTelemetryParametersGroup relayAndTelemetryParametersGroup, CommandsRegistrationParameterGroup commandsRegistrationParameterGroup, CommandClearRecentArbiterParametersGroup commandClearRecentArbiterParametersGroup, RelayLoadCurrentStateParametersGroup relayLoadCurrentStateParametersGroup)
        {
            Editable = false;
            Groups = new ObservableCollection<Group>();
            // A symbol containing CE401 gets only the registration group here, while every other
            // version gets the relay and telemetry group plus the clear recent arbiter group.
            if (!version.Symbol.Contains("CE401"))
            {
                Groups.Add(relayAndTelemetryParametersGroup);
                Groups.Add(commandClearRecentArbiterParametersGroup);
            }
            else
            {
                Groups.Add(commandsRegistrationParameterGroup);
            }
            // The other-parameters group is left out for any symbol containing SMPM v1,
            // independently of the check above.
            if (!version.Symbol.Contains("SMPM v1"))
            {
                Groups.Add(otherParametersGroup);
            }
            _runtime = runtime;
            // Kept out of Groups, so the loop in Exchange never runs this group's action itself.
            _relayLoadCurrentStateParametersGroup = relayLoadCurrentStateParametersGroup;

        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only GroupEx instances take part, so any plain Group in the collection is skipped.
            var groups = Groups.OfType<GroupEx>();
            foreach (var group in groups)
            {
                await group.HandleAction(context, cancellationToken);
                // The follow-up check comes only after this group's own action has been awaited.
                if (group is RelayAndTelemetryParametersGroup relayAndTelemetryParametersGroup)
                {
                    // Only the first checked DirectLoadRelayControlParameter counts, and with none
                    // checked no follow-up read happens.
                    var checkedDirectRelayControlParameter = relayAndTelemetryParametersGroup.Parameters.FirstOrDefault(f => f is DirectLoadRelayControlParameter && f.State == ParameterState.Checked);
                    if (checkedDirectRelayControlParameter is not null)
                    {
                        // The first value's text picks the command: "0" gives On and "1" gives
                        // Off, while anything else, including a null value, throws and ends the
                        // exchange.
                        var directRelayCommandControl = (checkedDirectRelayControlParameter.Values[0].Value?.ToString()) switch
                        {
                            "0" => RelayCommand.On,
                            "1" => RelayCommand.Off,
                            _ => throw new Exception("Unexpected command value"),
                        };
                        await _relayLoadCurrentStateParametersGroup.Read(context, cancellationToken, true, directRelayCommandControl);
                    }
                }
            }
        }
    }
}
