/*
 * Configuration page holding a single parameter, the meter's IEC 62056-21 address, shown in one
 * non-editable group with a check box. Exchange does nothing unless the parameter is visible. A
 * read pulls the address state from the session into the parameter's first value, and a write
 * sends that value through the set-address function. Each path records Executed or ExecError on
 * the parameter and logs failures instead of throwing, rethrowing only cancellation after logging
 * a warning.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using GroupModel = Oblatia.AdminTools.DataModel.Group;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Configuration
{
    [AtLibraryKey("CE100_LIB_NODE_CONFIGURATION_PAGE")]
    [AtNode("CE100_LIB_NODE_CONFIGURATION", TreeNodesType.ParameterPageNode)]
    public class ConfigurationPage : Page
    {

        private readonly DeviceVersion _deviceVersion;
        private readonly Parameter _CE100_DEVICE_ADDRESS_IEC_PARAMETER;
        private Runtime _runtime;
        
        public ConfigurationPage(
            DeviceVersion deviceVersion,
            [AtLibraryKey("CE100_DEVICE_ADDRESS_IEC_PARAMETER")] Parameter CE100_DEVICE_ADDRESS_IEC_PARAMETER,
            Runtime runtime)
        {
            // The group and the field reference the same parameter instance, so values set through
            // the field are what the group shows.
            Groups = [
                new GroupModel
                {
                    Caption = Main.GetString("CE100_PARAMETERS"),
                    Editable = false,
                    CheckBoxShow = true,
                    Symbol = nameof(ConfigurationPage) + "_MeterConfig",
                    Parameters = [CE100_DEVICE_ADDRESS_IEC_PARAMETER]
                }
            ];
            _deviceVersion = deviceVersion;
            _CE100_DEVICE_ADDRESS_IEC_PARAMETER = CE100_DEVICE_ADDRESS_IEC_PARAMETER;
            _runtime = runtime;
        }
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;
            var actionType = context.DeviceActionType;
            var _deviceAddressIec = _CE100_DEVICE_ADDRESS_IEC_PARAMETER;

            // A parameter in any other state is neither read nor written.
            if (_deviceAddressIec.State == ParameterState.Visibled)
            {
                if (actionType == DeviceActionType.Read)
                {
                    try
                    {
                        var address = await session.ReadState("ST_ADDRESS_IEC62056_21", cancellationToken);

                        // A null reply counts as a failed read; the value is left unchanged and
                        // nothing is logged.
                        if (address is null)
                        {
                            _deviceAddressIec.ExecState = ParameterExecutionState.ExecError;
                            return;
                        }

                        // A blank or whitespace-only address is stored as null, so the field shows
                        // as empty rather than holding spaces.
                        if (string.IsNullOrWhiteSpace(address))
                            address = null;

                        _deviceAddressIec.Values[0].Value = address;

                        _deviceAddressIec.ExecState = ParameterExecutionState.Executed;
                    }
                    catch (OperationCanceledException)
                    {
                        _runtime.LogWarning(Main.GetString("Log_Iec62056Cancellation"));
                        throw;
                    }
                    catch (Exception)
                    {
                        // Any other failure is reported through the parameter state and the log,
                        // so the page exchange still completes normally.
                        _deviceAddressIec.ExecState = ParameterExecutionState.ExecError;
                        _runtime.LogError(Main.GetString("Log_Iec62056ReadError"));
                    }
                }

                if (actionType == DeviceActionType.Write)
                {
                    try
                    {
                        var writeVal = _deviceAddressIec.Values[0].Value;

                        // A null value, such as the initial one, fails before any device call and
                        // logs an empty-value error.
                        if (writeVal == null)
                        {
                            _deviceAddressIec.ExecState = ParameterExecutionState.ExecError;
                            _runtime.LogError(Main.GetString("CE100_EMPTY_VALUE_ERROR"));
                            return;
                        }

                        // The value is sent as text; a false return marks the parameter as failed
                        // without logging.
                        if (await session.WriteState("FUNC_SET_ADDRESS_IEC62056_21", writeVal.ToString(), cancellationToken))
                            _deviceAddressIec.ExecState = ParameterExecutionState.Executed;
                        else
                            _deviceAddressIec.ExecState = ParameterExecutionState.ExecError;
                    }
                    catch (OperationCanceledException)
                    {
                        _runtime.LogWarning(Main.GetString("Log_Iec62056Cancellation"));
                        throw;
                    }
                    catch (Exception)
                    {
                        _deviceAddressIec.ExecState = ParameterExecutionState.ExecError;
                        _runtime.LogError(Main.GetString("Log_Iec62056WriteError"));
                    }
                }
            }
        }
    }
}
