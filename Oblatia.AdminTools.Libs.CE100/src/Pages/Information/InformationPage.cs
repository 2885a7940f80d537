/*
 * Builds the read-only information page for a CE100 meter and fills it from the device. The
 * constructor receives three parameters resolved by library key, places them in one group and
 * links each back to that group. Exchange handles reads only: it queries serial number, firmware
 * and active-energy meter constant in that order, and writes each result into the first value slot
 * of a parameter that is shown on screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE100.Common;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Information;

[AtLibraryKey("AT_LIB_NODE_INFORMATION_PAGE")]
[AtNode("CE100_LIB_NODE_INFORMATION", TreeNodesType.Folder)]
public class InformationPage : Page
{
    private readonly Parameter _CE100_SERIAL_NUMBER_METER_PARAMETER;
    private readonly Parameter _CE100_SOFTWARE_VERSION_PARAMETER;
    private readonly Parameter _CE100_LED_TELEMETRY_PARAMETER;

    private Runtime _runtime;

    /// <summary>
    /// Parameters arrive already created, picked by their library keys; the page stores them so
    /// Exchange can reach them directly.
    /// </summary>
    public InformationPage(
            [AtLibraryKey("CE100_SERIAL_NUMBER_METER_PARAMETER")] Parameter CE100_SERIAL_NUMBER_METER_PARAMETER,
            [AtLibraryKey("CE100_SOFTWARE_VERSION_PARAMETER")] Parameter CE100_SOFTWARE_VERSION_PARAMETER,
            [AtLibraryKey("CE100_LED_TELEMETRY_PARAMETER")] Parameter CE100_LED_TELEMETRY_PARAMETER,
            Runtime runtime)
    {
        _runtime = runtime;
        Editable = false;

        Groups = new ObservableCollection<Group>
        {
            new Group
            {
                ShowTitle = true,
                Editable = false,
                Parameters = new ObservableCollection<Parameter>
                {
                    CE100_SERIAL_NUMBER_METER_PARAMETER,
                    CE100_SOFTWARE_VERSION_PARAMETER,
                    CE100_LED_TELEMETRY_PARAMETER
                },
                CheckAll = false,
                Symbol = "InformationPage_ParametersMeter",
                Caption = Main.GetString(nameof(Properties.Resources.CE100_LIB_NODE_INFORMATION)),
                CheckBoxShow = true,
            }
        };

        _CE100_SERIAL_NUMBER_METER_PARAMETER = CE100_SERIAL_NUMBER_METER_PARAMETER;
        _CE100_SOFTWARE_VERSION_PARAMETER = CE100_SOFTWARE_VERSION_PARAMETER;
        _CE100_LED_TELEMETRY_PARAMETER = CE100_LED_TELEMETRY_PARAMETER;

        // Gives each parameter a back-reference to its group; this runs after Groups is assigned,
        // so the group objects already exist.
        foreach (var group in Groups)
        {
            foreach (var param in group.Parameters)
            {
                param.GroupObj = group;
            }
        }
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;

        // Writing is rejected before any device access; the message is the localized warning with
        // the word action appended.
        if (context.DeviceActionType != DeviceActionType.Read)
        {
            throw new NotSupportedException(Main.GetString(nameof(Properties.Resources.CE100_WARNING_UNSUPPORTED_EXCHANGE_INFO)) + "action");
        }

        var _serialNumberMeter = this._CE100_SERIAL_NUMBER_METER_PARAMETER;
        var _softwareVersion = this._CE100_SOFTWARE_VERSION_PARAMETER;
        var _ledTelemetry = this._CE100_LED_TELEMETRY_PARAMETER;

        try
        {
            // Parameters left in the Unshow state they start in are skipped without a device read.
            if (_serialNumberMeter.State == ParameterState.Show)
            {
                var value = await session.ReadState("ST_SERIAL_NUMBER", cancellationToken);

                // A null reply marks this parameter failed and ends the whole exchange, so later
                // parameters keep their previous values and states.
                if (value is null)
                {
                    _serialNumberMeter.ExecState = ParameterExecutionState.CriticalExecuteError;
                    return;
                }

                // Values[0] is the single slot that every ReadOnlyTextParameter creates.
                _serialNumberMeter.Values[0].Value = value;
                _serialNumberMeter.ExecState = ParameterExecutionState.Executed;
            }

            if (_softwareVersion.State == ParameterState.Show)
            {
                var value = await session.ReadState("ST_FIRMWARE", cancellationToken);

                if (value is null)
                {
                    _softwareVersion.ExecState = ParameterExecutionState.CriticalExecuteError;
                    return;
                }

                _softwareVersion.Values[0].Value = value;
                _softwareVersion.ExecState = ParameterExecutionState.Executed;
            }

            if (_ledTelemetry.State == ParameterState.Show)
            {
                // The LED telemetry field is filled from the active-energy meter constant state.
                var value = await session.ReadState("ST_METER_CONSTANT_FOR_ACTIVE_ENERGY", cancellationToken);

                if (value is null)
                {
                    _ledTelemetry.ExecState = ParameterExecutionState.CriticalExecuteError;
                    return;
                }

                _ledTelemetry.Values[0].Value = value;
                _ledTelemetry.ExecState = ParameterExecutionState.Executed;
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation is logged as a warning and rethrown unchanged, leaving parameter states
            // as they were.
            _runtime.LogWarning(Main.GetString(nameof(Properties.Resources.Log_Iec62056Cancellation)));
            throw;
        }
        catch (Exception)
        {
            // Any other failure, whichever read raised it, is recorded on the serial number
            // parameter, then logged and rethrown.
            _serialNumberMeter.ExecState = ParameterExecutionState.CriticalExecuteError;
            _runtime.LogError(Main.GetString(nameof(Properties.Resources.Log_Iec62056ReadError)));
            throw;
        }
    }
}
