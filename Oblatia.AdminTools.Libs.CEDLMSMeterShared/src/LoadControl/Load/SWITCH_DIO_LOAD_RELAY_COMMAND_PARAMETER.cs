/*
 * Holds one editable combo-box value that chooses between turning the load relay on (index 0) and
 * off (index 1), and sends the matching relay function to the meter session against the
 * "ST_DIO_LOADRELAY1" object. ExecuteCommand does nothing unless the parameter's State is Editing,
 * so the caller must set that state, and usually the value, before calling it. Any failure is
 * logged with localized text naming the direct-control group and then rethrown to the caller.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Load
{
    [AtLibraryKey("AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER")]
    [AtCaptionLocalizationKey("AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER_CAPTION")]
    public class SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER : Parameter
    {
        private readonly ICEStringLocalizer _localizer;
        private readonly Runtime _runtime;

        public SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER(
            ICEStringLocalizer localizer,
            Runtime runtime
        )
        {
            Caption = localizer["Commands"];
            ParameterAccessLevel = ParameterAccessLevel.COSEM_WITHOUT_NECESSITATE;
            HasOwnButton = true;
            // The order of the combo entries sets the stored value: 0 means turn on and 1 means
            // turn off, which is the mapping the page's GetRelayCommand relies on.
            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue()
                {
                    Editable = true,
                    Value = 0,
                    Editor = Editor.CreateCommonComboBox(
                        localizer["CMD_RELAY_TURN_ON"],
                        localizer["CMD_RELAY_TURN_OFF"])
                }
            };
            _localizer = localizer;
            _runtime = runtime;
        }

        public async Task ExecuteCommand(PageExchangeContext context, RelayCommand relayCommand, CancellationToken cancellation)
        {
            // A parameter that was not put into Editing returns here without any device call.
            if (State != ParameterState.Editing)
                return;

            try
            {
                // Any RelayCommand other than On or Off throws inside the try, so it is logged and
                // rethrown like a device error.
                var command = relayCommand switch
                {
                    RelayCommand.On => "FUNC_RELAY_TURN_ON",
                    RelayCommand.Off => "FUNC_RELAY_TURN_OFF",
                    _ => throw new Exception("Unexpected command value"),
                };

                await context.Session.Invoke(command, "ST_DIO_LOADRELAY1");
            }
            catch (Exception ex)
            {
                _runtime.LogError(string.Format(_localizer["Log_CommandError"], _localizer["Direct_Control"], ex.Message));
                throw;
            }
        }
    }
}
