/*
 * Shows and edits four time-period settings of a device, each stored as a pair of combo box
 * indices: a time-unit index (mapped through TimeUnits) and a count index into a list chosen by
 * that unit. Exchange sends a read or write action to ReadDataTypes or WriteDataTypes. Both move
 * all four pairs together as one JSON object under the device state key ST_PROF_TIME_PERIOD.
 * Handlers attached in the constructor swap the count list and its default when a unit changes,
 * and mark the group as changed. Unsubscribe, also reached through Dispose, detaches them using
 * the same stored delegate instances.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.DataTypesPage;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.DataTypesPage;

[AtLibraryKey("AT_DATA_TYPES_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TASK_PARAMETERS_PAGE/5AT_LIB_NODE_DATA_TYPES_PAGE", TreeNodesType.Model)]
public class DataTypesPage : Page
{
    private readonly Runtime _runtime;
    /// <summary>
    /// Each of the four parameters holds two values: Values[0] is the time-unit index into
    /// TimeUnits, and Values[1] is an index into the count list that fits that unit.
    /// </summary>
    private readonly Parameter _CURRENT_READINGS;
    private readonly Parameter _COMMERCIAL_PROFILE;
    private readonly Parameter _NETWORK_PARAMETERS;
    private readonly Parameter _TECHNICAL_LOAD_PROFILE;

    /// <summary>
    /// Kept in fields so Unsubscribe can remove exactly these delegate instances; a newly built
    /// lambda would not match and would stay attached.
    /// </summary>
    private readonly ParameterValueUpdatedDelegate _checkAllHandler;
    /// <summary>
    /// One per parameter, each built by CreateDel with the count lists that parameter uses.
    /// </summary>
    private readonly ParameterValueUpdatedDelegate _currentReadingsHandler;
    private readonly ParameterValueUpdatedDelegate _commercialProfileHandler;
    private readonly ParameterValueUpdatedDelegate _networkParametersHandler;
    private readonly ParameterValueUpdatedDelegate _technicalLoadProfileHandler;

    /// <summary>
    /// Values[1] stores positions in these arrays, not the numbers themselves; for example, index 8
    /// of MinuteValues is "15".
    /// </summary>
    public static string[] MinuteValues = ["1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30"];
    public static string[] HourValuesDefault = ["1", "2", "3", "4", "6", "8", "12"];
    /// <summary>
    /// Single-entry list, so a parameter whose hour list is this one can only hold count index 0
    /// when on the hour unit.
    /// </summary>
    public static string[] HourValuesProfile = ["1"];
    /// <summary>
    /// Device unit codes: code 1 sits at index 0 and selects the minute list, and code 2 at index 1
    /// selects the hour list.
    /// </summary>
    public static string[] TimeUnits = ["1", "2"];

    public DataTypesPage(
        Runtime runtime,
        [AtLibraryKey("AT_CURRENT_READINGS")] Parameter CURRENT_READINGS,
        [AtLibraryKey("AT_COMMERCIAL_PROFILE")] Parameter COMMERCIAL_PROFILE,
        [AtLibraryKey("AT_NETWORK_PARAMETERS")] Parameter NETWORK_PARAMETERS,
        [AtLibraryKey("AT_TECHNICAL_LOAD_PROFILE")] Parameter TECHNICAL_LOAD_PROFILE
        )
    {
        // The page and its group are both marked not editable, while the values still receive
        // combo box editors from the handlers and ReadDataTypes.
        Editable = false;
        Groups = [
            new Group()
            {
                 Caption = Main.GetString("Parameter"),
                 Symbol = "DataTypesPage_DataTypesGroup",
                 Editable = false,
                 ParValueCaptions = [Main.GetString("TimeUnits"), Main.GetString("NumberOfUnits")],
                 CheckBoxShow = false,
                 CheckAll = false,
                 ShowTitle = false,

                 Parameters = [CURRENT_READINGS, COMMERCIAL_PROFILE, NETWORK_PARAMETERS, TECHNICAL_LOAD_PROFILE]
            }
        ];
        _CURRENT_READINGS = CURRENT_READINGS;
        _COMMERCIAL_PROFILE = COMMERCIAL_PROFILE;
        _NETWORK_PARAMETERS = NETWORK_PARAMETERS;
        _TECHNICAL_LOAD_PROFILE = TECHNICAL_LOAD_PROFILE;
        _runtime = runtime;

        // Both values of all four parameters share one handler that sets CheckAll on the group, so
        // any edit flags it.
        _checkAllHandler = CheckAllDelegate(Groups[0]);
        foreach (var param in Groups[0].Parameters)
        {
            param.Values[0].ValueUpdated += _checkAllHandler;
            param.Values[1].ValueUpdated += _checkAllHandler;
        }
        // Current readings and network parameters get the seven-entry hour list, while commercial
        // and technical load profiles get HourValuesProfile.
        _currentReadingsHandler = CreateDel(_CURRENT_READINGS, MinuteValues, HourValuesDefault);
        _commercialProfileHandler = CreateDel(_COMMERCIAL_PROFILE, MinuteValues, HourValuesProfile);
        _networkParametersHandler = CreateDel(_NETWORK_PARAMETERS, MinuteValues, HourValuesDefault);
        _technicalLoadProfileHandler = CreateDel(_TECHNICAL_LOAD_PROFILE, MinuteValues, HourValuesProfile);
        // Only the unit value gets the list-switching handler; count changes need no reaction
        // beyond the CheckAll flag.
        _CURRENT_READINGS.Values[0].ValueUpdated += _currentReadingsHandler;
        _COMMERCIAL_PROFILE.Values[0].ValueUpdated += _commercialProfileHandler;
        _NETWORK_PARAMETERS.Values[0].ValueUpdated += _networkParametersHandler;
        _TECHNICAL_LOAD_PROFILE.Values[0].ValueUpdated += _technicalLoadProfileHandler;
    }
    
    /// <summary>
    /// Action types other than Read and Write fall through the switch and do nothing.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        IDeviceSession session = context.Session;
        DeviceActionType actionType = context.DeviceActionType;

        switch (actionType)
        {
            case DeviceActionType.Read:
                await ReadDataTypes(session, cancellationToken);
                break;
            case DeviceActionType.Write:
                await WriteDataTypes(session, cancellationToken);
                break;
        }
    }

    private async Task ReadDataTypes(IDeviceSession session, CancellationToken cancellationToken)
    {
        // Support is checked on the current readings parameter alone; if it is not supported, none
        // of the four pairs is read.
        if (_CURRENT_READINGS.State != ParameterState.Supported)
            return;

        try
        {
            string readStr = await session.ReadState("ST_PROF_TIME_PERIOD", cancellationToken);
            // A JSON null makes Deserialize return null, which is turned into an exception so the
            // catch marks all four parameters Failed.
            var dataType = JsonSerializer.Deserialize<DataTypeDto>(readStr)
                ?? throw new Exception("Fail to read data types");

            // IndexOf maps the device unit code to the combo index: code 1 gives 0 and code 2
            // gives 1. Any other code gives -1, which matches neither branch below and leaves the
            // count editor and value unchanged.
            _CURRENT_READINGS.Values[0].Value = Array.IndexOf(TimeUnits, dataType.CurrentValue.TimeUnit.ToString());
            if ((int)_CURRENT_READINGS.Values[0].Value == 0)
            {
                _CURRENT_READINGS.Values[1].Editor = Editor.CreateCommonComboBox(MinuteValues);
                // The count is assigned after the unit and its editor, so it is the last value
                // written. A count missing from the list becomes -1. Example: unit code 1 with
                // count 15 gives unit index 0 and count index 8.
                _CURRENT_READINGS.Values[1].Value = Array.IndexOf(MinuteValues, dataType.CurrentValue.Count.ToString());
            }
            else if ((int)_CURRENT_READINGS.Values[0].Value == 1)
            {
                _CURRENT_READINGS.Values[1].Editor = Editor.CreateCommonComboBox(HourValuesDefault);
                _CURRENT_READINGS.Values[1].Value = Array.IndexOf(HourValuesDefault, dataType.CurrentValue.Count.ToString());
            }

            // Same mapping as above, but the hour branch searches HourValuesProfile, so only a
            // count of 1 finds a match there.
            _COMMERCIAL_PROFILE.Values[0].Value = Array.IndexOf(TimeUnits, dataType.CommercialProfile.TimeUnit.ToString());
            if ((int)_COMMERCIAL_PROFILE.Values[0].Value == 0)
            {
                _COMMERCIAL_PROFILE.Values[1].Editor = Editor.CreateCommonComboBox(MinuteValues);
                _COMMERCIAL_PROFILE.Values[1].Value = Array.IndexOf(MinuteValues, dataType.CommercialProfile.Count.ToString());
            }
            else if ((int)_COMMERCIAL_PROFILE.Values[0].Value == 1)
            {
                _COMMERCIAL_PROFILE.Values[1].Editor = Editor.CreateCommonComboBox(HourValuesProfile);
                _COMMERCIAL_PROFILE.Values[1].Value = Array.IndexOf(HourValuesProfile, dataType.CommercialProfile.Count.ToString());
            }

            // Network parameters come from the CircuitParameters field of the DTO and use the
            // seven-entry hour list.
            _NETWORK_PARAMETERS.Values[0].Value = Array.IndexOf(TimeUnits, dataType.CircuitParameters.TimeUnit.ToString());
            if ((int)_NETWORK_PARAMETERS.Values[0].Value == 0)
            {
                _NETWORK_PARAMETERS.Values[1].Editor = Editor.CreateCommonComboBox(MinuteValues);
                _NETWORK_PARAMETERS.Values[1].Value = Array.IndexOf(MinuteValues, dataType.CircuitParameters.Count.ToString());
            }
            else if ((int)_NETWORK_PARAMETERS.Values[0].Value == 1)
            {
                _NETWORK_PARAMETERS.Values[1].Editor = Editor.CreateCommonComboBox(HourValuesDefault);
                _NETWORK_PARAMETERS.Values[1].Value = Array.IndexOf(HourValuesDefault, dataType.CircuitParameters.Count.ToString());
            }

            // Technical load profile values come from the TechnicalProfile field, and its hour
            // branch also searches HourValuesProfile.
            _TECHNICAL_LOAD_PROFILE.Values[0].Value = Array.IndexOf(TimeUnits, dataType.TechnicalProfile.TimeUnit.ToString());
            if ((int)_TECHNICAL_LOAD_PROFILE.Values[0].Value == 0)
            {
                _TECHNICAL_LOAD_PROFILE.Values[1].Editor = Editor.CreateCommonComboBox(MinuteValues);
                _TECHNICAL_LOAD_PROFILE.Values[1].Value = Array.IndexOf(MinuteValues, dataType.TechnicalProfile.Count.ToString());
            }
            else if ((int)_TECHNICAL_LOAD_PROFILE.Values[0].Value == 1)
            {
                _TECHNICAL_LOAD_PROFILE.Values[1].Editor = Editor.CreateCommonComboBox(HourValuesProfile);
                _TECHNICAL_LOAD_PROFILE.Values[1].Value = Array.IndexOf(HourValuesProfile, dataType.TechnicalProfile.Count.ToString());
            }

            // Reached only when all four pairs were assigned without an exception.
            SetExecState(ParameterExecutionState.Succeeded);
        }
        catch (TimeoutException)
        {
            // A timeout is rethrown with a message chosen by the channel state: device not
            // responding if connected, otherwise connection not established. Execution state is
            // left unchanged on this path.
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Cancellation skips this handler and propagates without touching execution state. Any
            // other error marks all four parameters Failed and rethrows the original exception.
            SetExecState(ParameterExecutionState.Failed);
            throw;
        }
    }

    private async Task WriteDataTypes(IDeviceSession session, CancellationToken cancellationToken)
    {
        // As in ReadDataTypes, only the current readings parameter decides whether anything is
        // written.
        if (_CURRENT_READINGS.State != ParameterState.Supported)
            return;

        try
        {

            // Converts the unit index back to a device code: index 0 gives 1 and index 1 gives 2.
            // An index outside TimeUnits, such as -1 left by a read, throws and ends in the Failed
            // path.
            int currTimeUnits = int.Parse(TimeUnits[Convert.ToInt32(_CURRENT_READINGS.Values[0].Value)]);
            // Code 1 takes the count from MinuteValues, and any other code takes it from
            // HourValuesDefault. Example: unit index 1 and count index 3 give code 2 and count 4.
            int currCount = currTimeUnits == 1 ? int.Parse(MinuteValues[Convert.ToInt32(_CURRENT_READINGS.Values[1].Value)]) : int.Parse(HourValuesDefault[Convert.ToInt32(_CURRENT_READINGS.Values[1].Value)]);

            int profileTimeUnits = int.Parse(TimeUnits[Convert.ToInt32(_COMMERCIAL_PROFILE.Values[0].Value)]);
            int profileCount = profileTimeUnits == 1 ? int.Parse(MinuteValues[Convert.ToInt32(_COMMERCIAL_PROFILE.Values[1].Value)]) : int.Parse(HourValuesProfile[Convert.ToInt32(_COMMERCIAL_PROFILE.Values[1].Value)]);

            int networkTimeUnits = int.Parse(TimeUnits[Convert.ToInt32(_NETWORK_PARAMETERS.Values[0].Value)]);
            int networkCount = networkTimeUnits == 1 ? int.Parse(MinuteValues[Convert.ToInt32(_NETWORK_PARAMETERS.Values[1].Value)]) : int.Parse(HourValuesDefault[Convert.ToInt32(_NETWORK_PARAMETERS.Values[1].Value)]);

            int loadTimeUnits = int.Parse(TimeUnits[Convert.ToInt32(_TECHNICAL_LOAD_PROFILE.Values[0].Value)]);
            int loadCount = loadTimeUnits == 1 ? int.Parse(MinuteValues[Convert.ToInt32(_TECHNICAL_LOAD_PROFILE.Values[1].Value)]) : int.Parse(HourValuesDefault[Convert.ToInt32(_TECHNICAL_LOAD_PROFILE.Values[1].Value)]);

            // All four pairs go into one DataTypeDto, so a write always sends every setting
            // together, even when only one changed.
            string writeStr = JsonSerializer.Serialize(new DataTypeDto
            {
                CurrentValue = new MetricInfo
                {
                    TimeUnit = currTimeUnits,
                    Count = currCount,
                },
                CommercialProfile = new MetricInfo
                {
                    TimeUnit = profileTimeUnits,
                    Count = profileCount,
                },
                CircuitParameters = new MetricInfo
                {
                    TimeUnit = networkTimeUnits,
                    Count = networkCount,
                },
                TechnicalProfile = new MetricInfo
                {
                    TimeUnit = loadTimeUnits,
                    Count = loadCount,
                }
            });

            // Success is set only after WriteState returns without throwing.
            await session.WriteState("ST_PROF_TIME_PERIOD", writeStr, cancellationToken);
            SetExecState(ParameterExecutionState.Succeeded);
        }
        catch (TimeoutException)
        {
            // Same timeout translation as in ReadDataTypes.
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            SetExecState(ParameterExecutionState.Failed);
            throw;
        }
    }

    /// <summary>
    /// Applies one execution state to all four parameters, since they are read and written as a
    /// single device state.
    /// </summary>
    private void SetExecState(ParameterExecutionState parameterExecutionState)
    {
        _CURRENT_READINGS.ExecState = parameterExecutionState;
        _COMMERCIAL_PROFILE.ExecState = parameterExecutionState;
        _NETWORK_PARAMETERS.ExecState = parameterExecutionState;
        _TECHNICAL_LOAD_PROFILE.ExecState = parameterExecutionState;
    }

    /// <summary>
    /// minuteCounts is the minute list, used when the unit index is 0. hourCounts is the hour
    /// list, used when it is 1.
    /// </summary>
    private ParameterValueUpdatedDelegate CreateDel(Parameter parameter, string[] minuteCounts, string[] hourCounts)
    {
        return new ParameterValueUpdatedDelegate((ParameterValueUpdatedArg s, ParameterValue e) =>
        {
            // A null value, or any index other than 0 or 1, leaves the parameter untouched.
            if (e.Value != null && (int)e.Value == 0)
            {
                parameter.Values[1].Editor = Editor.CreateCommonComboBox(minuteCounts);
                // Switching to the minute list selects index 10, which in MinuteValues is "30".
                parameter.Values[1].Value = 10;
            }
            else if (e.Value != null && (int)e.Value == 1)
            {
                parameter.Values[1].Editor = Editor.CreateCommonComboBox(hourCounts);
                // Switching to the hour list selects its first entry, which exists in both hour
                // lists and is "1".
                parameter.Values[1].Value = 0;
            }
        });
    }

    private ParameterValueUpdatedDelegate CheckAllDelegate(Group group)
    {
        return new ParameterValueUpdatedDelegate((ParameterValueUpdatedArg s, ParameterValue e) =>
        {
            // After the constructor sets CheckAll to false, this is the only place in the class
            // that changes it, and it only sets it to true.
            group.CheckAll = true;
        });
    }

    public void Unsubscribe()
    {
        // Removes the unit handlers first, then the shared CheckAll handler from both values of
        // every group parameter, mirroring the constructor.
        _CURRENT_READINGS.Values[0].ValueUpdated -= _currentReadingsHandler;
        _COMMERCIAL_PROFILE.Values[0].ValueUpdated -= _commercialProfileHandler;
        _NETWORK_PARAMETERS.Values[0].ValueUpdated -= _networkParametersHandler;
        _TECHNICAL_LOAD_PROFILE.Values[0].ValueUpdated -= _technicalLoadProfileHandler;
        foreach (var param in Groups[0].Parameters)
        {
            param.Values[0].ValueUpdated -= _checkAllHandler;
            param.Values[1].ValueUpdated -= _checkAllHandler;
        }
    }

    public void Dispose()
    {
        // Dispose only detaches the handlers and releases nothing else.
        Unsubscribe();
    }
}
