/*
 * Page that offers "turn on" and "turn off" load-relay commands in the command palette and lays
 * out its parameter groups according to the device version symbol. On a command action, the
 * selected palette command is turned into the command parameter's Editing state and combo value.
 * That value is mapped to a RelayCommand; then the base exchange runs, the hardware switch
 * position is checked, the command is sent, and after a three-second wait the relay current state
 * is reread. Every other action is dispatched to each known group type in a fixed order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Telemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Limits;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Load;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelayLoadCurrentState;
using Oblatia.AdminTools.SharedResources.Properties;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl
{
    public class LoadRelayPageBase : Page
    {
        protected readonly ICEStringLocalizer _localizer;
        protected readonly Runtime _runtime;
        protected readonly DeviceVersion _version;
        private readonly SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER _switchDioLoadRelayCommandParameter;
        private readonly RelayLoadCurrentStateParametersGroup _relayLoadCurrentStateGroup;
        private readonly TelemetryGroup _telemetryGroup;
        private readonly GeneralGroup _generalGroup;
        /// <summary>
        /// Exchange reads these commands' State to learn which relay action the user selected.
        /// </summary>
        private readonly AtCommand _turnOnCmd;
        private readonly AtCommand _turnOffCmd;

        public LoadRelayPageBase(
            ICEStringLocalizer localizer, DeviceVersion version, Runtime runtime,
            SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER,
            RelayLoadCurrentStateParametersGroup relayLoadCurrentStateGroup,
            LimitsGroup limitsGroup,
            RelayLoadControlModeGroupExt relayLoadControlModeGroup,
            RelayLoadArbitratorGroup relayLoadArbitratorGroup,
            TelemetryGroup telemetryGroup,
            GeneralGroup generalGroup
        )
        {
            _turnOnCmd = new AtCommand("SWITCH_DIO_LOAD_RELAY_COMMAND_ON")
            {
                ShowInCommandPalette = true,
                BackgroundColor = "#DD6767",
                ForegroundColor = "#FFFFFF",
                ConfirmationRequired = true,
                CommandIcon = Resources.ICONS_RELAY_ON,
                ConfirmationDialogSymbol = "Meters.Dialogs.TurnOnRelay",
            };
            _turnOffCmd = new AtCommand("SWITCH_DIO_LOAD_RELAY_COMMAND_OFF")
            {
                ShowInCommandPalette = true,
                BackgroundColor = "#A5C183",
                ForegroundColor = "#FFFFFF",
                ConfirmationRequired = true,
                CommandIcon = Resources.ICONS_RELAY_OFF,
                ConfirmationDialogSymbol = "Meters.Dialogs.TurnOffRelay",
            };

            // Captions are applied through Do at construction, using the short localized function
            // names.
            Commands = new ObservableCollection<AtCommand>
            {
                _turnOnCmd.Do(x =>
                {
                    x.Caption = localizer["FUNC_LOAD_RELAY_TURN_ON_short"];
                }),
                _turnOffCmd.Do(x =>
                {
                    x.Caption = localizer["FUNC_LOAD_RELAY_TURN_OFF_short"];
                })
            };

            // The group holding the command parameter is placed in Groups but made invisible. The
            // parameter is driven from Exchange through the palette commands instead of being
            // edited in a table.
            var relayCommandsGroup = new Group
            {
                Caption = localizer["Direct_Control"],
                ShowTable = false,
                Parameters = new ObservableCollection<Parameter>
                {
                    SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER
                }
            }.Do(x =>
            {
                x.Visible = false;
            });

            // Matching is by substring and CE401 is tested first. Its layout contains only
            // telemetry and limits, with no current-state or direct-control group.
            if (version.Symbol.Contains("CE401"))
            {
                Groups = new ObservableCollection<Group>
                {
                    telemetryGroup,
                    limitsGroup
                };
            }
            else if (version.Symbol.Contains("SMPM v1"))
            {
                // The SMPM v1 layout leaves out the general and arbitrator groups, so HandleGroup
                // finds nothing for those types and skips them.
                Groups = new ObservableCollection<Group>
                {
                    relayLoadCurrentStateGroup,
                    relayCommandsGroup,
                    limitsGroup,
                    relayLoadControlModeGroup,
                };
            }
            else
            {
                Groups = new ObservableCollection<Group>
                {
                    relayLoadCurrentStateGroup,
                    relayCommandsGroup,
                    relayLoadControlModeGroup,
                    generalGroup,
                    limitsGroup,
                    relayLoadArbitratorGroup,
                };
            }

            _switchDioLoadRelayCommandParameter = SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER;
            _relayLoadCurrentStateGroup = relayLoadCurrentStateGroup;
            _telemetryGroup = telemetryGroup;
            _generalGroup = generalGroup;

            _localizer = localizer;
            _runtime = runtime;
            _version = version;

            // Searches every parameter of the chosen groups for the relay state parameter. If it
            // is missing, no handler is attached and the commands keep their default CanExecute.
            var st_dio_loadrelay1 = Groups?.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Symbol == "AT_DIO_LOADRELAY1_STATE_PARAMETER");

            // The handler runs once now and again on every property change of the parameter's
            // first value.
            st_dio_loadrelay1?.Do(p =>
            {
                HandleDioLoadRealy1StateParameter(p);
                p.Values[0].PropertyChanged += (s, e) =>
                {
                    HandleDioLoadRealy1StateParameter(p);
                };
            });
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            switch (context.DeviceActionType)
            {
                case DeviceActionType.Command:
                    {
                        // The turn-on command is checked first. If neither command is Selected,
                        // the parameter keeps its previous State and value, so GetRelayCommand
                        // uses the stored value (0 initially, which gives On), and ExecuteCommand
                        // returns early unless State is already Editing.
                        if (_turnOnCmd.State == AtCommandState.Selected)
                        {
                            _switchDioLoadRelayCommandParameter.State = ParameterState.Editing;
                            _switchDioLoadRelayCommandParameter.Values[0].Value = 0;
                        }
                        else if (_turnOffCmd.State == AtCommandState.Selected)
                        {
                            _switchDioLoadRelayCommandParameter.State = ParameterState.Editing;
                            _switchDioLoadRelayCommandParameter.Values[0].Value = 1;
                        }

                        // The command is derived before base.Exchange and the switch read, so an
                        // unexpected value throws before the command is sent.
                        var relayCommand = GetRelayCommand();

                        await base.Exchange(context, cancellationToken);

                        // Only logs and notifies; its result is ignored, so the command is sent
                        // regardless of the switch position.
                        await CheckRelayPosition(context, cancellationToken);

                        await _switchDioLoadRelayCommandParameter.ExecuteCommand(context, relayCommand, cancellationToken);

                        _runtime.LogInfo(_localizer["Log_WaitAfterRelayCommand"]);
                        // The three-second pause comes before the state reread; a cancellation
                        // here throws and skips the reread.
                        await Task.Delay(3000, cancellationToken);

                        // Rereads the current-state group and passes the command just sent.
                        await _relayLoadCurrentStateGroup.Read(context, cancellationToken, true, relayCommand);
                        return;
                    }

                default:
                    {
                        // Telemetry is handled only for CE401 symbols and comes before the
                        // remaining groups.
                        if (_version.Symbol.Contains("CE401"))
                        {
                            await HandleGroup<TelemetryGroup>(context, cancellationToken);
                        }

                        // The order here sets the order of device exchanges. A group type absent
                        // from the current layout is skipped.
                        await HandleGroup<RelayLoadCurrentStateParametersGroup>(context, cancellationToken);
                        await HandleGroup<GeneralGroup>(context, cancellationToken);
                        await HandleGroup<RelayLoadControlModeGroup>(context, cancellationToken);
                        await HandleGroup<LimitsGroup>(context, cancellationToken);
                        await HandleGroup<RelayLoadArbitratorGroup>(context, cancellationToken);
                        return;
                    }
            }
        }

        /// <summary>
        /// Takes the first group assignable to TGroup. OfType also matches subclasses, and a
        /// missing group is silently ignored.
        /// </summary>
        private async Task HandleGroup<TGroup>(PageExchangeContext context, CancellationToken cancellationToken)
            where TGroup : GroupEx
        {
            var group = Groups?.OfType<TGroup>().FirstOrDefault();

            if (group != null)
            {
                await group.HandleAction(context, cancellationToken);
            }
        }

        /// <summary>
        /// Both commands are enabled regardless of the state parameter's value.
        /// </summary>
        private void HandleDioLoadRealy1StateParameter(Parameter dioLoadRelayStateParameter)
        {
            _turnOnCmd.CanExecute = true;
            _turnOffCmd.CanExecute = true;
        }

        /// <summary>
        /// Maps the combo index to a command: "0" gives On and "1" gives Off, matching the combo
        /// entry order. A null value or any other text throws.
        /// </summary>
        private RelayCommand GetRelayCommand()
        {
            switch (_switchDioLoadRelayCommandParameter.Values[0].Value?.ToString())
            {
                case "0":
                    return RelayCommand.On;

                case "1":
                    return RelayCommand.Off;

                default:
                    throw new Exception("Unexpected command value");
            }
        }

        /// <summary>
        /// Same logic as the common page: true only when the position parses to the default value.
        /// Unreadable or unparsable input yields false and no warning.
        /// </summary>
        private async Task<bool> CheckRelayPosition(PageExchangeContext context, CancellationToken cancellation)
        {
            SwitchPositionRelay? switchPositionRelay = null;

            try
            {
                string switchPositionRelayString = await context.Session.ReadState("ST_DIO_HW_SWITCH_POSITION_RELAY", cancellation);

                if (Enum.TryParse(switchPositionRelayString, out SwitchPositionRelay switchPositionRelayValue))
                {
                    switchPositionRelay = switchPositionRelayValue;
                }
            }
            catch { }

            if (switchPositionRelay.HasValue && switchPositionRelay != default(SwitchPositionRelay))
            {
                string mes = _localizer["Log_RelayControlUnavailableReasoSwitchMode"];
                _runtime.LogWarning(mes);
                _runtime.Notify(new SimpleNotification(() => mes, 
                    CeLogLevel.Warning));
            }

            return switchPositionRelay == default(SwitchPositionRelay);
        }
    }
}
