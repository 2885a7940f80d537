/*
 * Shows a network sub-page with two read-only fields, the current and maximum number of devices,
 * and fills both from one device state read. The constructor puts both parameters in a single
 * non-editable group and links each parameter back to that group. Exchange runs only for plain
 * reads, and only while the current-count parameter is still Requested. It reads one state string,
 * splits it on newlines and writes the first line to the current count and the second to the
 * maximum. Both parameters always get the same execution state, so they succeed or fail together.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Count;

[AtLibraryKey("AT_LIB_NODE_COUNT_PAGE")]
[AtNode("CE841_LIB_NODE_NETWORK/CE841_COUNT", TreeNodesType.SubPageNode)]
public class CountPage : Page
{
    private readonly Parameter _CE841_CURRENT_NUMBER_DEVICES_PARAMETER;
    private readonly Parameter _CE841_MAX_NUMBER_DEVICES_PARAMETER;

    private Runtime _runtime;
    public CountPage([AtLibraryKey("CE841_CURRENT_NUMBER_DEVICES_PARAMETER")] Parameter CE841_CURRENT_NUMBER_DEVICES_PARAMETER, [AtLibraryKey("CE841_MAX_NUMBER_DEVICES_PARAMETER")] Parameter CE841_MAX_NUMBER_DEVICES_PARAMETER, Runtime runtime)
    {
        Groups = [
            new Group
            {
                Editable = false,
                CheckBoxShow = false,
                ShowTitle = false,
                Parameters =
                [
                    CE841_CURRENT_NUMBER_DEVICES_PARAMETER,
                    CE841_MAX_NUMBER_DEVICES_PARAMETER,
                ]
            }
        ];

        _CE841_CURRENT_NUMBER_DEVICES_PARAMETER = CE841_CURRENT_NUMBER_DEVICES_PARAMETER;
        _CE841_MAX_NUMBER_DEVICES_PARAMETER = CE841_MAX_NUMBER_DEVICES_PARAMETER;

        _runtime = runtime;
        
        // Gives each parameter a GroupObj reference to the group that holds it, which here is the
        // single group built above.
        foreach (Group group in Groups)
        {
            foreach (Parameter parameter in group.Parameters)
            {
                parameter.GroupObj = group;
            }
        }
    }


    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        IDeviceDataReader reader = context.Session;

        // Any action type other than None is rejected before the device is read.
        if (context.DeviceActionType != DeviceActionType.None)
            throw new NotSupportedException($"{Main.GetString("CE841_WARNING_UNSUPPORTED_EXCHANGE_COUNT")}action");

        Parameter _currentNumberDevices = _CE841_CURRENT_NUMBER_DEVICES_PARAMETER;
        Parameter _maxNumberDevices = _CE841_MAX_NUMBER_DEVICES_PARAMETER;

        // The maximum-count parameter's own State is never checked; it is refreshed only as part
        // of reading the current count.
        if (_currentNumberDevices.State == ParameterState.Requested)
        {
            try
            {
                string? result = await reader.ReadState("ST_GET_SLAVE_NODE_COUNT", cancellationToken);

                // A null reply marks both fields as Error and leaves their previous values as they
                // were.
                if (result == null)
                {
                    _currentNumberDevices.ExecState = ParameterExecutionState.Error;
                    _maxNumberDevices.ExecState = ParameterExecutionState.Error;
                    return;
                }

                // For example, a reply of "12\n64" shows 12 as the current count and 64 as the
                // maximum. A reply with no newline writes the current value and then throws at
                // results[1], and the general catch marks both fields as Error.
                string[] results = result.Split("\n");

                _currentNumberDevices.Values[0].Value = results[0];
                _maxNumberDevices.Values[0].Value = results[1];
                _currentNumberDevices.ExecState = ParameterExecutionState.Success;
                _maxNumberDevices.ExecState = ParameterExecutionState.Success;
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation leaves the execution states unchanged and is logged as a warning,
                // then rethrown as a warning AtException.
                string message = Main.GetString("Log_CcoCancellation");
                _runtime.LogWarning(message);

                throw new AtException(MessageType.Warning, message, ex);
            }
            catch (Exception)
            {
                // Any other exception is swallowed: both fields become Error, an error is logged,
                // and Exchange returns normally.
                _currentNumberDevices.ExecState = ParameterExecutionState.Error;
                _maxNumberDevices.ExecState = ParameterExecutionState.Error;
                _runtime.LogError(Main.GetString("Log_CcoReadError"));
            }
        }
    }
}

[AtLibraryKey("CE841_CURRENT_NUMBER_DEVICES_PARAMETER")]
[AtCaptionLocalizationKey("CE841_CURRENT_NUMBER_DEVICES_PARAMETER_CAPTION")]
public class CurrentNumberDeviceParameter : ReadOnlyTextParameter
{
    public CurrentNumberDeviceParameter() : base()
    {
        
    }
}

[AtLibraryKey("CE841_MAX_NUMBER_DEVICES_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MAX_NUMBER_DEVICES_PARAMETER_CAPTION")]
public class MaxNumberDevicesParameter : ReadOnlyTextParameter
{
    public MaxNumberDevicesParameter() : base()
    {
        
    }
}
