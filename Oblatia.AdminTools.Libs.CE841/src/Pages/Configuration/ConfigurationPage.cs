/*
 * Builds the configuration page for a CE841 device and moves its settings between the page and the
 * device. The constructor places fifteen injected parameters into two groups and removes any whose
 * type is marked for other device versions. Exchange then works through the settings in a fixed
 * order, using the page's action type to decide between reading and writing. Each helper skips
 * unchecked parameters, converts between the device's strings and the parameter's values, and
 * records the outcome in ExecState. Three re-registration settings share one device state: they
 * are read as newline-separated text and written as one JSON array. A cancellation is logged and
 * rethrown as a warning AtException, which stops the rest of Exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CE841.Common;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Group = Oblatia.AdminTools.DataModel.Group;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration;

/// <summary>
/// The page is registered under a library key and as a Page tree node. The constructor takes the
/// device version, fifteen parameters each tagged with its own library key, and the runtime used
/// for logging.
/// </summary>
[AtLibraryKey("CE841_LIB_NODE_CONFIGURATION_PAGE")]
[AtNode("CE841_LIB_NODE_CONFIGURATION", TreeNodesType.Page)]
public class ConfigurationPage : Page
{
    /// <summary>
    /// Holds the version whose Symbol decides which parameters survive the constructor's filter.
    /// </summary>
    private readonly DeviceVersion _deviceVersion;
    /// <summary>
    /// These fields hold the same instances that the constructor puts into Groups, so values and
    /// ExecState are shared between the page and Exchange. A parameter that the version filter
    /// removes from its group is still referenced here, and Exchange still processes it when its
    /// State is Check.
    /// </summary>
    private readonly Parameter _CE841_MASTER_NODE_ADDRESS_PARAMETER;
    private readonly Parameter _CE841_NET_PAN_ID_PARAMETER;
    private readonly Parameter _CE841_OPERATING_MODE_PARAMETER_G3;
    private readonly Parameter _CE841_OPERATING_MODE_PARAMETER_HPLC;
    private readonly Parameter _CE841_OPERATING_MODE_PARAMETER_ES;
    private readonly Parameter _CE841_RETRY_FLAG_PARAMETER;
    private readonly Parameter _CE841_COMMUNICATION_MODE_PARAMETER;
    private readonly Parameter _CE841_COMMUNICATION_MODE_PARAMETER_ES;
    private readonly Parameter _CE841_RADIO_FREQUENCY_PARAMETER;
    private readonly Parameter _CE841_PLC_FREQUENCY_BAND_PARAMETER;
    private readonly Parameter _CE841_HPLC_FREQUENCY_BAND_PARAMETER;
    private readonly Parameter _CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER;
    private readonly Parameter _CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER;
    private readonly Parameter _CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER;
    private readonly Parameter _CE841_MAX_NODE_MONITORING_TIMEOUT;
    /// <summary>
    /// In the code shown, this is used only to log warnings and errors.
    /// </summary>
    private Runtime _runtime;
    public ConfigurationPage(
        DeviceVersion deviceVersion,
        [AtLibraryKey("CE841_MASTER_NODE_ADDRESS_PARAMETER")]
        Parameter CE841_MASTER_NODE_ADDRESS_PARAMETER,
        [AtLibraryKey("CE841_NET_PAN_ID_PARAMETER")]
        Parameter CE841_NET_PAN_ID_PARAMETER,
        [AtLibraryKey("CE841_OPERATING_MODE_PARAMETER_G3")]
        Parameter CE841_OPERATING_MODE_PARAMETER_G3,
        [AtLibraryKey("CE841_OPERATING_MODE_PARAMETER_HPLC")]
        Parameter CE841_OPERATING_MODE_PARAMETER_HPLC,
        [AtLibraryKey("CE841_OPERATING_MODE_PARAMETER_ES")]
        Parameter CE841_OPERATING_MODE_PARAMETER_ES,
        [AtLibraryKey("CE841_RETRY_FLAG_PARAMETER")]
        Parameter CE841_RETRY_FLAG_PARAMETER,
        [AtLibraryKey("CE841_COMMUNICATION_MODE_PARAMETER")]
        Parameter CE841_COMMUNICATION_MODE_PARAMETER,
        [AtLibraryKey("CE841_COMMUNICATION_MODE_PARAMETER_ES")]
        Parameter CE841_COMMUNICATION_MODE_PARAMETER_ES,
        [AtLibraryKey("CE841_RADIO_FREQUENCY_PARAMETER")]
        Parameter CE841_RADIO_FREQUENCY_PARAMETER,
        [AtLibraryKey("CE841_PLC_FREQUENCY_BAND_PARAMETER")]
        Parameter CE841_PLC_FREQUENCY_BAND_PARAMETER,
        [AtLibraryKey("CE841_HPLC_FREQUENCY_BAND_PARAMETER")]
        Parameter CE841_HPLC_FREQUENCY_BAND_PARAMETER,
        [AtLibraryKey("CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER")]
        Parameter CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER,
        [AtLibraryKey("CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER")]
        Parameter CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER,
        [AtLibraryKey("CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER")]
        Parameter CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER,
        [AtLibraryKey("CE841_MAX_NODE_MONITORING_TIMEOUT")]
        Parameter CE841_MAX_NODE_MONITORING_TIMEOUT,
        Runtime runtime)
    {
        // Both groups are non-editable. The first holds eleven parameters and always shows check
        // boxes. The second holds the three re-registration settings and the monitoring timeout,
        // and shows check boxes only when the device symbol exactly equals one of the two HPLC+HRF
        // strings.
        Groups = new ObservableCollection<Group>
        {
            new()
            {
                Caption = Main.GetString("CE841_PARAMETERS"),
                Symbol = "CONFIGURATION_PAGE_PARAMETERS_GROUP",
                Editable = false,
                CheckBoxShow = true,
                Parameters = new ObservableCollection<Parameter>
                {
                    CE841_MASTER_NODE_ADDRESS_PARAMETER,
                    CE841_NET_PAN_ID_PARAMETER,
                    CE841_OPERATING_MODE_PARAMETER_G3,
                    CE841_OPERATING_MODE_PARAMETER_HPLC,
                    CE841_OPERATING_MODE_PARAMETER_ES,
                    CE841_RETRY_FLAG_PARAMETER,
                    CE841_COMMUNICATION_MODE_PARAMETER,
                    CE841_COMMUNICATION_MODE_PARAMETER_ES,
                    CE841_RADIO_FREQUENCY_PARAMETER,
                    CE841_PLC_FREQUENCY_BAND_PARAMETER,
                    CE841_HPLC_FREQUENCY_BAND_PARAMETER
                },
            },
            new()
            {
                Caption = Main.GetString("CE841_NETWORK_NODE_MANAGEMENT"),
                Symbol = "CONFIGURATION_PAGE_NETWORK_NODE_MANAGEMENT_GROUP",
                Editable = false,
                CheckBoxShow = deviceVersion.Symbol.Equals("CE841 (HPLC+HRF)")
                               || deviceVersion.Symbol.Equals("CE841 (HPLC+HRF) V2"),
                Parameters = new ObservableCollection<Parameter>
                {
                    CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER,
                    CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER,
                    CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER,
                    CE841_MAX_NODE_MONITORING_TIMEOUT
                },
            }
        };
        // This must be assigned before the filtering loop below, because
        // IsParameterValidForVersion reads _deviceVersion.Symbol. If it were moved after the loop,
        // the filter would dereference a null field.
        _deviceVersion = deviceVersion;
        _CE841_MASTER_NODE_ADDRESS_PARAMETER = CE841_MASTER_NODE_ADDRESS_PARAMETER;
        _CE841_NET_PAN_ID_PARAMETER = CE841_NET_PAN_ID_PARAMETER;
        _CE841_OPERATING_MODE_PARAMETER_G3 = CE841_OPERATING_MODE_PARAMETER_G3;
        _CE841_OPERATING_MODE_PARAMETER_HPLC = CE841_OPERATING_MODE_PARAMETER_HPLC;
        _CE841_OPERATING_MODE_PARAMETER_ES = CE841_OPERATING_MODE_PARAMETER_ES;
        _CE841_RETRY_FLAG_PARAMETER = CE841_RETRY_FLAG_PARAMETER;
        _CE841_COMMUNICATION_MODE_PARAMETER = CE841_COMMUNICATION_MODE_PARAMETER;
        _CE841_COMMUNICATION_MODE_PARAMETER_ES = CE841_COMMUNICATION_MODE_PARAMETER_ES;
        _CE841_RADIO_FREQUENCY_PARAMETER = CE841_RADIO_FREQUENCY_PARAMETER;
        _CE841_PLC_FREQUENCY_BAND_PARAMETER = CE841_PLC_FREQUENCY_BAND_PARAMETER;
        _CE841_HPLC_FREQUENCY_BAND_PARAMETER = CE841_HPLC_FREQUENCY_BAND_PARAMETER;
        _CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER =
            CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER;
        _CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER = CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER;
        _CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER = CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER;
        _CE841_MAX_NODE_MONITORING_TIMEOUT = CE841_MAX_NODE_MONITORING_TIMEOUT;
        _runtime = runtime;
        // For each group, version-invalid parameters are removed first, and only the survivors
        // then get their GroupObj back-reference.
        foreach (var group in Groups)
        {
            // ToList takes a snapshot of the matches before any removal. Removing items from the
            // ObservableCollection while the lazy Where is still enumerating it would throw
            // InvalidOperationException.
            foreach (var p in group.Parameters.Where(p => !this.IsParameterValidForVersion(p)).ToList())
            {
                group.Parameters.Remove(p);
            }
            foreach (var param in group.Parameters)
            {
                param.GroupObj = group;
            }
        }
    }

    /// <summary>
    /// A parameter is valid when its runtime type has no AtDeviceVersionAttribute, or when any such
    /// attribute's Value equals the device Symbol exactly. The comparison is ordinal and
    /// case-sensitive. For example, a type tagged with "CE841 (HPLC+HRF)" is kept for that symbol
    /// but removed for "CE841 (HPLC+HRF) V2".
    /// </summary>
    private bool IsParameterValidForVersion(Parameter para)
    {
        // Attributes are read from the parameter's class, not from the constructor argument's
        // AtLibraryKey, so every instance of the same Parameter subclass gets the same verdict.
        var atVersions = para.GetType().GetCustomAttributes<AtDeviceVersionAttribute>();

        if (!atVersions.Any())
        {
            // если меньше 1, то отрисовывается в любой версии ПО
            return true;
        }

        // Reached only when at least one attribute exists, so an untagged type never gets here.
        return atVersions.Any(v => v.Value == _deviceVersion.Symbol);
    }

    /// <summary>
    /// Steps run sequentially and each awaits the previous one. A read or write failure in one step
    /// is absorbed inside that step. A cancellation escapes as an AtException and skips every later
    /// step, including the shared re-registration block at the end.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The session is cast to IDeviceDataReader or IDeviceDataWriter only inside each try
        // block. A session lacking the needed interface therefore produces an
        // InvalidCastException, which is recorded as a read or write error, not a crash.
        var session = context.Session;
        // Only the re-registration block uses this local. The helpers read
        // context.DeviceActionType themselves.
        var mode = context.DeviceActionType;
        
        // 1) ST_GET_MASTER_NODE_ADDRESS
        await SingleChoiceExchanger<string>(
            context,
            "ST_GET_MASTER_NODE_ADDRESS",
            "ST_SET_MASTER_NODE_ADDRESS",
            _CE841_MASTER_NODE_ADDRESS_PARAMETER,
            cancellationToken);

        // 3) ST_GET_NET_PAN_ID
        await SingleChoiceExchanger<string>(
            context,
            "ST_GET_NET_PAN_ID",
            "ST_SET_NET_PAN_ID",
            _CE841_NET_PAN_ID_PARAMETER,
            cancellationToken);

        // 4) ST_GET_WHITELIST_FEATURE_G3 (TwoChoiceExchanger)
        await TwoChoiceExchanger<string>(
            context,
            "ST_GET_WHITELIST_FEATURE_G3",
            "ST_SET_WHITELIST_FEATURE_G3",
            _CE841_OPERATING_MODE_PARAMETER_G3,
            cancellationToken);

        // 5) ST_GET_WHITELIST_FEATURE_HPLC (TwoChoiceExchanger)
        await TwoChoiceExchanger<string>(
            context,
            "ST_GET_WHITELIST_FEATURE_HPLC",
            "ST_SET_WHITELIST_FEATURE_HPLC",
            _CE841_OPERATING_MODE_PARAMETER_HPLC,
            cancellationToken);

        // 7) ST_GET_WHITELIST_SWITCH (TwoChoiceExchanger)
        await TwoChoiceExchanger<string>(
            context,
            "ST_GET_WHITELIST_SWITCH",
            "ST_SET_WHITELIST_SWITCH",
            _CE841_OPERATING_MODE_PARAMETER_ES,
            cancellationToken);

        // 8) ST_GET_RETRY_FLAG (TwoChoiceExchanger)
        await TwoChoiceExchanger<string>(
            context,
            "ST_GET_RETRY_FLAG",
            "ST_SET_RETRY_FLAG",
            _CE841_RETRY_FLAG_PARAMETER,
            cancellationToken);

        // 9) ST_GET_MEDIA_MODE (MultiChoiceExchanger, hasRadioFrequency: false, onSuccess: WARNING)
        await MultiChoiceExchanger<string>(
            context,
            "ST_GET_MEDIA_MODE",
            "ST_SET_MEDIA_MODE",
            _CE841_COMMUNICATION_MODE_PARAMETER,
            cancellationToken,
            false,
            () =>
            {
                // The callback runs only after a successful write. The media-mode and net-channel
                // steps log the same localized warning.
                this._runtime.LogWarning(Main.GetString("CE841_WARNING_IRRELEVANT_VALUE_MEDIA_MODE"));
            });

        // 10) ST_GET_NET_CHANNEL (MultiChoiceExchanger, hasRadioFrequency: false, onSuccess: WARNING)
        await MultiChoiceExchanger<string>(
            context,
            "ST_GET_NET_CHANNEL",
            "ST_SET_NET_CHANNEL",
            _CE841_COMMUNICATION_MODE_PARAMETER_ES,
            cancellationToken,
            false,
            () =>
            {
                this._runtime.LogWarning(Main.GetString("CE841_WARNING_IRRELEVANT_VALUE_MEDIA_MODE"));
            });

        // 11) ST_GET_RF_CHANNEL_FREQUENCY (MultiChoiceExchanger, hasRadioFrequency: true, onSuccess: WARNING)
        await MultiChoiceExchanger<string>(
            context,
            "ST_GET_RF_CHANNEL_FREQUENCY",
            "ST_SET_RF_CHANNEL_FREQUENCY",
            _CE841_RADIO_FREQUENCY_PARAMETER,
            cancellationToken,
            true,
            () =>
            {
                // The radio step passes true so that reads and writes go through the radio index
                // tables. Its success warning uses a separate localized string.
                this._runtime.LogWarning(Main.GetString("CE841_WARNING_IRRELEVANT_VALUE_RADIO"));
            });

        // 12) PLC band <-> ST_GET_PLC_BAND/ST_SET_PLC_BAND
        await this.MappedParameterWithDictExchanger(
                context,
                _CE841_PLC_FREQUENCY_BAND_PARAMETER,
                stateReadSymbol: "ST_GET_PLC_BAND",
                stateWriteSymbol: "ST_SET_PLC_BAND",
                FrequencyBandDictionary.PlcMap,
                cancellationToken,
                () => { this._runtime.LogWarning(Main.GetString("CE841_WARNING_IRRELEVANT_VALUE_PLCBAND")); });

        // 13) HPLC band <-> ST_GET_HPLC_BAND/ST_SET_HPLC_BAND
        await this.MappedParameterWithDictExchanger(
            context,
            _CE841_HPLC_FREQUENCY_BAND_PARAMETER,
            stateReadSymbol: "ST_GET_HPLC_BAND",
            stateWriteSymbol: "ST_SET_HPLC_BAND",
            FrequencyBandDictionary.HplcMap,
            cancellationToken);

        // 14) ST_GET_MAX_NODE_MONITORING_TIMEOUT (SingleChoiceExchanger)
        await SingleChoiceExchanger<string>(
            context,
            "ST_GET_MAX_NODE_MONITORING_TIMEOUT",
            "ST_SET_MAX_NODE_MONITORING_TIMEOUT",
            _CE841_MAX_NODE_MONITORING_TIMEOUT,
            cancellationToken);

        // ST_GET_TIMEOUT_TO_RE_REGISTER / ST_SET_TIMEOUT_TO_RE_REGISTER
        var parametersGroupTwo = new[]
        {
            _CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER,
            _CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER,
            _CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER
        };
        
        // The block runs if at least one of the three parameters is checked. Reads then fill only
        // the checked ones, but writes send all three values together.
        if (parametersGroupTwo.Any(param => param.State == ParameterState.Check))
        {
            // Action types other than Read and Write fall through the switch and do nothing.
            switch (mode)
            {
                case DeviceActionType.Read:
                    try
                    {
                        // A single device read returns all three values at once.
                        var val = await ((IDeviceDataReader)session).ReadState("ST_GET_TIMEOUT_TO_RE_REGISTER", cancellationToken);
                        if (val is null)
                        {
                            // A null response marks all three parameters ReadError, including
                            // unchecked ones. The break then leaves the switch.
                            parametersGroupTwo.Iter(x => x.ExecState = ParameterExecutionState.ReadError);
                            break;
                        }
                        
                        // Empty entries are dropped, so blank lines do not shift positions. For
                        // example, "120\n\n30\n15" gives ["120","30","15"], which go to
                        // communication, beacon and transmission period in that order.
                        string[] parts = val.Split(["\n"], StringSplitOptions.RemoveEmptyEntries);

                        for (var i = 0; i < parametersGroupTwo.Length; i++)
                        {
                            // An unchecked parameter is skipped, but its index is still consumed,
                            // so positions stay aligned with the response order.
                            if (parametersGroupTwo[i].State != ParameterState.Check) 
                                continue;
                            // If the response has fewer than three entries, parts[i] throws
                            // IndexOutOfRangeException. The general catch then sets every checked
                            // parameter to ReadError, overwriting any already marked Done. The
                            // value is stored as a string.
                            parametersGroupTwo[i].Values[0].Value = parts[i];
                            parametersGroupTwo[i].ExecState = ParameterExecutionState.Done;
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        // The cancellation is logged as a warning and rethrown as a warning-level
                        // AtException, which also aborts the rest of Exchange.
                        string message = Main.GetString("Log_CcoCancellation");
                        _runtime.LogWarning(message);
                        throw new AtException(MessageType.Warning, message, ex);
                    }
                    catch (Exception)
                    {
                        // Only checked parameters are marked ReadError here, unlike the
                        // null-response path above.
                        parametersGroupTwo.Where(par => par.State == ParameterState.Check).Iter(elem => elem.ExecState = ParameterExecutionState.ReadError);
                        _runtime.LogError(Main.GetString("Log_CcoReadError"));
                    }
                    break;
                case DeviceActionType.Write:
                    try
                    {
                        // text[i] matches parametersGroupTwo[i]: index 0 is communication, 1 is
                        // beacon, 2 is transmission period.
                        var text = new string[parametersGroupTwo.Length];
                        var emptyValue = string.Empty;
                        for (var i = 0; i < parametersGroupTwo.Length; i++)
                        {
                            // The loop does not stop at the first null. Every null parameter gets
                            // WriteError, and its caption is appended, so two nulls produce
                            // "CaptionA. CaptionB. ".
                            if (parametersGroupTwo[i].Values[0].Value is null)
                            {
                                emptyValue += parametersGroupTwo[i].Caption + ". ";
                                parametersGroupTwo[i].ExecState = ParameterExecutionState.WriteError;
                            }

                            // A null is turned into an empty string here, but the emptyValue check
                            // below prevents that placeholder from ever being sent.
                            text[i] = parametersGroupTwo[i].Values[0].Value?.ToString() ?? "";
                        }

                        // When any value was null, one combined error is logged and nothing is
                        // written. Non-null parameters keep their previous ExecState.
                        if (!string.IsNullOrWhiteSpace(emptyValue))
                        {
                            _runtime.LogError($"{Main.GetString("CE841_ERROR_EMPTY_VALUE")} {emptyValue}");
                            break;
                        }
                        // Only the second and third values are validated. A non-numeric entry
                        // makes Convert.ToInt64 throw FormatException, which lands in the general
                        // catch and marks the checked parameters WriteError.
                        if (!AdditionalValidGroupTwo(text[1], text[2]))
                        {
                            parametersGroupTwo.Iter(elem => elem.ExecState = ParameterExecutionState.WriteError);
                            break;
                        }
                        // Serializing the string array gives a JSON array of strings, for example
                        // ["120","60","20"], so the numbers are sent quoted.
                        var value = JsonSerializer.Serialize(text);
                        var res = await ((IDeviceDataWriter)session).WriteState("ST_SET_TIMEOUT_TO_RE_REGISTER", value, cancellationToken);
                        // A single device result decides ExecState for all three parameters,
                        // whether checked or not.
                        var execState = res ? ParameterExecutionState.Done : ParameterExecutionState.WriteError;
                        parametersGroupTwo.Iter(elem => elem.ExecState = execState);
                    }
                    catch (OperationCanceledException ex)
                    {
                        string message = Main.GetString("Log_CcoCancellation");
                        _runtime.LogWarning(message);
                        throw new AtException(MessageType.Warning, message, ex);
                    }
                    catch (Exception)
                    {
                        // The general catch marks only checked parameters, while a device
                        // rejection above marks all three.
                        parametersGroupTwo.Where(par => par.State == ParameterState.Check).Iter(elem => elem.ExecState = ParameterExecutionState.WriteError);
                        _runtime.LogError(Main.GetString("Log_CcoWriteError"));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Универсальный обмен для параметров типа «две позиции».
    /// При чтении в parameter.Values[0].Value записывается 1 или 0, при записи передаётся строковое представление значения.
    /// </summary>
    /// <param name="context">Контекст выполнения страницы.</param>
    /// <param name="stateReadSymbol">Символ состояния для чтения (например, ST_GET_WHITELIST_FEATURE_G3).</param>
    /// <param name="stateWriteSymbol">Символ состояния для записи (например, ST_SET_WHITELIST_FEATURE_G3).</param>
    /// <param name="parameter">Параметр страницы (например, CE841_OPERATING_MODE_PARAMETER_G3).</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    private async Task TwoChoiceExchanger<T>(
        PageExchangeContext context,
        string stateReadSymbol,
        string stateWriteSymbol,
        Parameter parameter,
        CancellationToken cancellationToken)
    {
        // An unchecked parameter is left completely untouched, including its previous ExecState.
        if (parameter.State != ParameterState.Check)
            return;
        switch(context.DeviceActionType)
        {
            case DeviceActionType.Read:
                    try
                    {
                        // Any failure inside this try other than cancellation is handled by the
                        // general catch as a read error.
                        var readStr = await ((IDeviceDataReader)context.Session)
                            .ReadState(stateReadSymbol, cancellationToken);
                        if (readStr is null)
                        {
                            parameter.ExecState = ParameterExecutionState.ReadError;
                            break;
                        }
                        // bool.Parse accepts "true" or "false" in any case, with surrounding
                        // whitespace. Any other text, such as "1", throws FormatException, which
                        // becomes ReadError plus a logged read error.
                        int parsed = bool.Parse(readStr) ? 1 : 0;
                        // An int is stored rather than a bool, so the value is 1 for "True" and 0
                        // for "false".
                        parameter.Values[0].Value = parsed;
                        parameter.ExecState = ParameterExecutionState.Done;
                    }
                    catch (OperationCanceledException ex)
                    {
                        string message = Main.GetString("Log_CcoCancellation");
                        _runtime.LogWarning(message);
                        throw new AtException(MessageType.Warning, message, ex);
                    }
                    catch (Exception)
                    {
                        parameter.ExecState = ParameterExecutionState.ReadError;
                        _runtime.LogError(Main.GetString("Log_CcoReadError"));
                    }
                    break;
            case DeviceActionType.Write:
                    try
                    {
                        // The value is sent in its ToString form, so a stored int 1 is written as
                        // "1", not "True".
                        var valObj = parameter.Values[0].Value;
                        if (valObj is null)
                        {
                            parameter.ExecState = ParameterExecutionState.WriteError;
                            // This exception is caught by the general catch of the same try. That
                            // catch sets WriteError again and logs the generic write error, so the
                            // localized empty-value text is not itself logged.
                            throw new ArgumentNullException("val", Main.GetString("CE841_EMPTY_VALUE_ERROR"));
                        }

                        // A false result from the device becomes WriteError without any log entry.
                        bool success = await ((IDeviceDataWriter)context.Session)
                            .WriteState(stateWriteSymbol, valObj.ToString(), cancellationToken);

                        parameter.ExecState = success
                            ? ParameterExecutionState.Done
                            : ParameterExecutionState.WriteError;
                    }
                    catch (OperationCanceledException ex)
                    {
                        string message = Main.GetString("Log_CcoCancellation");
                        _runtime.LogWarning(message);
                        throw new AtException(MessageType.Warning, message, ex);
                    }
                    catch (Exception)
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                        _runtime.LogError(string.Format(Main.GetString("Log_CcoWriteError")));
                    }
                    break;

        }
    }

    /// <summary>
    /// Универсальный обмен для параметров типа «одно-выборный» (строки).
    /// При чтении в parameter.Values[0].Value записывается считанная строка, при записи передаётся строковое представление значения.
    /// </summary>
    /// <param name="context">Контекст выполнения страницы.</param>
    /// <param name="stateReadSymbol">Символ состояния для чтения (например, ST_GET_NET_PAN_ID).</param>
    /// <param name="stateWriteSymbol">Символ состояния для записи (например, ST_SET_NET_PAN_ID).</param>
    /// <param name="parameter">Параметр страницы (например, CE841_NET_PAN_ID_PARAMETER).</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    private async Task SingleChoiceExchanger<T>(
        PageExchangeContext context,
        string stateReadSymbol,
        string stateWriteSymbol,
        Parameter parameter,
        CancellationToken cancellationToken)
    {
        // Shared by the master node address, PAN ID and monitoring timeout steps. Validation is
        // chosen by comparing stateWriteSymbol with fixed strings.
        if (parameter.State != ParameterState.Check)
            return;

        switch(context.DeviceActionType)
        {
            case DeviceActionType.Read:
                try
                {
                    var readStr = await ((IDeviceDataReader)context.Session)
                        .ReadState(stateReadSymbol, cancellationToken);
                    if (readStr is null)
                    {
                        parameter.ExecState = ParameterExecutionState.ReadError;
                        break;
                    }
                    // The device string is stored as is, with no trimming or conversion.
                    string parsed = readStr;
                    parameter.Values[0].Value = parsed;
                    parameter.ExecState = ParameterExecutionState.Done;
                }
                catch (OperationCanceledException ex)
                {
                    string message = Main.GetString("Log_CcoCancellation");
                    _runtime.LogWarning(message);
                    throw new AtException(MessageType.Warning, message, ex);
                }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.ReadError;
                    _runtime.LogError(Main.GetString("Log_CcoReadError"));
                }
                break;
            case DeviceActionType.Write:
                try
                {
                    var val = parameter.Values[0].Value?.ToString();
                    // A master node address must be non-blank, consist of 1 to 12 hex digits, and
                    // not equal "999999999999". For example, "00A1B2" passes, a 14-digit value
                    // fails the pattern, and "999999999999" matches the pattern but is then
                    // rejected. Each failure logs its own message and breaks out without writing.
                    if(stateWriteSymbol == "ST_SET_MASTER_NODE_ADDRESS")
                    {
                        if (string.IsNullOrWhiteSpace(val))
                        {
                            this._runtime.LogError(Main.GetString("CE841_EMPTY_VALUE_ERROR"));
                            parameter.ExecState = ParameterExecutionState.WriteError;
                            break;
                        }

                        const string pattern = @"^[0-9A-Fa-f]{1,12}$";

                        // Because of the IsNullOrWhiteSpace check above, val is not null at this
                        // point.
                        if (!Regex.IsMatch(val, pattern))
                        {
                            this._runtime.LogError(Main.GetString("CE841_INVALID_COORDINATOR_ADDR"));
                            parameter.ExecState = ParameterExecutionState.WriteError;
                            break;
                        }
                        
                        if (val == "999999999999")
                        {
                            this._runtime.LogError(Main.GetString("CE841_ERROR_RECORD_BROADCAST_ADDR"));
                            parameter.ExecState = ParameterExecutionState.WriteError;
                            break;
                        }
                    }

                    // Convert.ToInt32 parses a string as decimal, so a hex-looking "1A2B" throws
                    // FormatException and ends as a write error. A null value converts to 0, so it
                    // reaches the range check as 0 rather than reaching the null check below.
                    if (stateWriteSymbol == "ST_SET_NET_PAN_ID")
                    {
                        int netPanIdForCheck = Convert.ToInt32(parameter.Values[0].Value);
                        // The value passes if it lies within any one range, with both bounds
                        // inclusive.
                        bool isInAllowedRange = ConstantsCco.AllowedPanIdRanges.Any(r => netPanIdForCheck >= r.MinValue 
                                                                                         && netPanIdForCheck <= r.MaxValue);
                        if (!isInAllowedRange)
                        {
                            parameter.ExecState = ParameterExecutionState.WriteError;
                            this._runtime.LogError(Main.GetString("CE841_ERROR_PANID_RANGE"));
                            break;
                        }
                    }
                    // For the PAN ID and the monitoring timeout, this is the null guard. A master
                    // node address can no longer be null at this point.
                    var valObj = parameter.Values[0].Value;
                    if (valObj is null)
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                        throw new ArgumentNullException("val", Main.GetString("CE841_EMPTY_VALUE_ERROR"));
                    }

                    // The original value's ToString is written, not the validated local string.
                    bool success = await ((IDeviceDataWriter)context.Session)
                        .WriteState(stateWriteSymbol, valObj.ToString(), cancellationToken);

                    parameter.ExecState = success
                        ? ParameterExecutionState.Done
                        : ParameterExecutionState.WriteError;
                }
                catch (OperationCanceledException ex)
                {
                    string message = Main.GetString("Log_CcoCancellation");
                    _runtime.LogWarning(message);
                    throw new AtException(MessageType.Warning, message, ex);
                }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.WriteError;
                    _runtime.LogError(Main.GetString("Log_CcoWriteError"));
                }
                break;
        }
    }

    /// <summary>
    /// Универсальный обмен для параметров типа «много-выборочный» (строки).
    /// При чтении в parameter.Values[0].Value записывается индекс (int), при записи передаётся строковое представление значения.
    /// </summary>
    /// <param name="context">Контекст выполнения страницы.</param>
    /// <param name="stateReadSymbol">Символ состояния для чтения (например, ST_GET_MEDIA_MODE).</param>
    /// <param name="stateWriteSymbol">Символ состояния для записи (например, ST_SET_MEDIA_MODE).</param>
    /// <param name="parameter">Параметр страницы (например, CE841_COMMUNICATION_MODE_PARAMETER).</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    private async Task MultiChoiceExchanger<T>(
        PageExchangeContext context,
        string stateReadSymbol,
        string stateWriteSymbol,
        Parameter parameter,
        CancellationToken cancellationToken,
        bool hasRadioFrequency,
        Action? onSuccess = null)
    {
        // The hasRadioFrequency flag selects between index-table conversion and plain integer
        // conversion, in both directions.
        if (parameter.State != ParameterState.Check)
            return;

        switch(context.DeviceActionType)
        {
            case DeviceActionType.Read:
                try
                {
                    var readStr = await ((IDeviceDataReader)context.Session)
                        .ReadState(stateReadSymbol, cancellationToken);
                    if (readStr is null)
                    {
                        parameter.ExecState = ParameterExecutionState.ReadError;
                        break;
                    }
                    // On the radio path, a response missing from the index table is stored as -1
                    // and still marked Done.
                    if (hasRadioFrequency)
                    {
                        
                        int parsed = RadioModeResponse.RadioModeResponseIndex
                            .TryGetValue(readStr, out var index)
                            ? index
                            : -1;
                        parameter.Values[0].Value = parsed;
                        parameter.ExecState = ParameterExecutionState.Done;
                    }
                    else
                    {
                        // If the text is not an integer, neither the value nor ExecState changes,
                        // and nothing is logged.
                        if (int.TryParse(readStr, out int parsed))
                        {
                            parameter.Values[0].Value = parsed;
                            parameter.ExecState = ParameterExecutionState.Done;
                        }
                    }
                }
                catch (OperationCanceledException ex)
                {
                    string message = Main.GetString("Log_CcoCancellation");
                    _runtime.LogWarning(message);
                    throw new AtException(MessageType.Warning, message, ex);
                }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.ReadError;
                    _runtime.LogError(Main.GetString("Log_CcoReadError"));
                }
                break;
            case DeviceActionType.Write:
                try
                {
                    var valObj = parameter.Values[0].Value;
                    if (valObj is null)
                    {
                        // The empty-value error is logged here. The catch below then sets
                        // WriteError and logs a second, generic entry.
                        this._runtime.LogError(Main.GetString("CE841_EMPTY_VALUE_ERROR"));
                        throw new ArgumentNullException("val", Main.GetString("CE841_EMPTY_VALUE_ERROR"));
                    }

                    string toWrite;
                    if (hasRadioFrequency)
                    {
                        // The lookup key is the value's ToString, so a stored int 3 is looked up
                        // as "3". A missing key throws ArgumentOutOfRangeException, which becomes
                        // WriteError.
                        if (!RadioModeRecord.RadioModeRecordIndex.ContainsKey(valObj.ToString()!))
                        {
                            throw new ArgumentOutOfRangeException(valObj.ToString());
                        }
                        toWrite = RadioModeRecord.RadioModeRecordIndex[valObj.ToString()!];
                    }
                    else
                    {
                        // Non-radio values are sent in their ToString form, so an int 2 is sent as
                        // "2".
                        toWrite = valObj.ToString()!;
                    }

                    bool success = await ((IDeviceDataWriter)context.Session).WriteState(
                        stateWriteSymbol, toWrite, cancellationToken);

                    if (success)
                    {
                        parameter.ExecState = ParameterExecutionState.Done;
                        // The callback runs only after ExecState is set to Done.
                        onSuccess?.Invoke();
                    }
                    else
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                    }
                }
                catch (OperationCanceledException ex)
                {
                    string message = Main.GetString("Log_CcoCancellation");
                    _runtime.LogWarning(message);
                    throw new AtException(MessageType.Warning, message, ex);
                }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.WriteError;
                    _runtime.LogError(Main.GetString("Log_CcoWriteError"));
                }
                break;
        }
    }

    // Дополняющие проверки для второй группы параметров
    private bool AdditionalValidGroupTwo(string reReg, string settingTransf)
    {
        // Both inputs come from non-null values. A non-numeric string throws FormatException here,
        // which propagates to the caller's general catch.
        long parsedStepRegister = Convert.ToInt64(reReg);
        long parsedStepTransmision = Convert.ToInt64(settingTransf);
        // A first value of 0 skips both checks. Otherwise it must lie between 20 and 1440
        // inclusive.
        if (parsedStepRegister != 0)
            if (parsedStepRegister > 1440 || parsedStepRegister < 20)
            {
                _runtime.LogError(Main.GetString("CE841_ERROR_REREGISTRATION_RANGE"));
                return false;
            }
       
        // A non-zero first value must be at least twice the second. For example, 60 with 40 fails
        // because 60 < 80, while 60 with 30 passes because 60 is not less than 60.
        if(parsedStepRegister < parsedStepTransmision * 2 && parsedStepRegister != 0)
        {
            _runtime.LogError(Main.GetString("CE841_ERROR_REREGISTRATION_MIN"));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Унифицированный обмен для параметров, где:
    ///   • READ: читаем строку (например, "20 кГц"), находим индекс в Dictionary
    ///     и записываем в parameter.Values[0].Value (обычно это int).
    ///   • WRITE: берём из parameter.Values[0].Value целое число (int),
    ///     по Dictionary получаем строку и записываем на устройство.
    /// </summary>
    /// <param name="context">PageExchangeContext с Session и DeviceActionType</param>
    /// <param name="parameter">Объект параметра, у которого надо взять/обновить значение</param>
    /// <param name="stateReadSymbol">Символ команды READ (например, ST_GET_PLC_BAND)</param>
    /// <param name="stateWriteSymbol">Символ команды WRITE (например, ST_SET_PLC_BAND)</param>
    /// <param name="map">Словарь «Строка → int» (например, FrequencyBandDictionary.PlcMap)</param>
    /// <param name="cancellationToken">Токен отмены операции</param>
    /// <param name="onWriteSuccess">Действие, выполняемое после успешной записи</param>
    private async Task MappedParameterWithDictExchanger(
        PageExchangeContext context,
        Parameter parameter,
        string stateReadSymbol,
        string stateWriteSymbol,
        IReadOnlyDictionary<string, int> map,
        CancellationToken cancellationToken,
        Action? onWriteSuccess = null)
    {
        if (parameter.State != ParameterState.Check)
            return;
        // The inverse map is built on every call, before the switch and outside any try. If two
        // keys in the map share one int, ToDictionary throws ArgumentException, which escapes
        // Exchange.
        var invertedMap = map.ToDictionary(kv => kv.Value,kv => kv.Key);
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                try
                {
                    // 1) Считываем строку из устройства
                    var rawResponse = await ((IDeviceDataReader)context.Session)
                        .ReadState(stateReadSymbol, cancellationToken);
                    // A null response sets ReadError without logging, unlike the unmapped-string
                    // case below.
                    if (rawResponse is null)
                    {
                        parameter.ExecState = ParameterExecutionState.ReadError;
                        break;
                    }

                    // 2) Через Dictionary ищем соответствующий int
                    if (!map.TryGetValue(rawResponse, out var band))
                    {
                        // An unmapped response is treated as a read error. The lookup uses the
                        // map's own key comparer.
                        parameter.ExecState = ParameterExecutionState.ReadError;
                        this._runtime.LogError(Main.GetString("Log_CcoReadError"));
                        break;
                    }

                    // 3) Кладём int в Value[0].Value
                    parameter.Values[0].Value = band;
                    // The stored value is the mapped int, not the device text, so a later write
                    // needs the same int to appear among the map's values.
                    parameter.ExecState = ParameterExecutionState.Done;
                }
                catch (OperationCanceledException ex)
                {
                    string message = Main.GetString("Log_CcoCancellation");
                    this._runtime.LogWarning(message);
                    throw new AtException(MessageType.Warning, message, ex);
                }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.ReadError;
                    this._runtime.LogError(Main.GetString("Log_CcoReadError"));
                }
                break;

            case DeviceActionType.Write:
                try
                {
                    var valObj = parameter.Values[0].Value;
                    if (valObj is null)
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                        throw new ArgumentNullException("valObj", Main.GetString("CE841_EMPTY_VALUE_ERROR"));
                    }

                    int bandInt;
                    try
                    {
                        // An int or numeric string converts. Anything else throws; this catch sets
                        // WriteError, logs and rethrows, and the outer catch then sets WriteError
                        // and logs again, giving two entries.
                        bandInt = Convert.ToInt32(valObj);
                    }
                    catch (Exception)
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                        this._runtime.LogError(Main.GetString("Log_CcoWriteError"));
                        throw;
                    }

                    // An int that is not one of the map's values cannot be written. It is marked
                    // WriteError and logged.
                    if (!invertedMap.TryGetValue(bandInt, out var writeString))
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                        this._runtime.LogError(Main.GetString("Log_CcoWriteError"));
                        break;
                    }

                    bool success = await ((IDeviceDataWriter)context.Session)
                        .WriteState(stateWriteSymbol, writeString, cancellationToken);

                    if (success)
                    {
                        parameter.ExecState = ParameterExecutionState.Done;
                        // In the code shown, only the PLC band step passes this callback. The HPLC
                        // band step writes without a follow-up warning.
                        onWriteSuccess?.Invoke();
                    }
                    else
                    {
                        parameter.ExecState = ParameterExecutionState.WriteError;
                    }
                }
                catch (OperationCanceledException ex)
                {
                    string message = Main.GetString("Log_CcoCancellation");
                    this._runtime.LogWarning(message);
                    throw new AtException(MessageType.Warning, message, ex);
                }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.WriteError;
                    this._runtime.LogError(Main.GetString("Log_CcoWriteError"));
                }
                break;
        }
    }

}
