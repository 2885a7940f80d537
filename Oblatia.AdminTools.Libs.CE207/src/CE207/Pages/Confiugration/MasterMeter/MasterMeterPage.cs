/*
 * Moves the master meter settings (mode, master port and slave port) between one three-value
 * parameter and the device state "ST_MASTER_METER", which is held as JSON. The constructor puts
 * the injected parameter into a single group and keeps the same instance in a field for Exchange.
 * On Read, Exchange deserializes a MasterMeterDTO and stores its enums as ints. On Write, it
 * checks those ints against their enums, then serializes and writes a new DTO. Either branch sets
 * ExecState to Fail on any exception and rethrows it.
 */
using System.Text.Json;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Exceptions;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.MasterMeter;

/// <summary>
/// Страница "Ведущий счётчик"
/// </summary>
[AtLibraryKey("AT_MASTER_METER_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_MASTER_METER", NodesTypes.Tech)]
[AtDeviceVersion("CE207 (SPODES v4)")]
public class MasterMeterPage : Page
{
    /// <summary>
    /// This is the same instance that the group displays, so values set by Exchange appear in the
    /// group's table.
    /// </summary>
    private readonly Parameter _AT_MASTER_METER;

    /// <summary>
    /// Конструктор страницы "Ведущий счётчик"
    /// </summary>
    public MasterMeterPage(
        DeviceVersion version,
        [AtLibraryKey("AT_MASTER_METER")] 
        Parameter AT_MASTER_METER)
    {
        // Page-level editing is off, while the group itself is marked editable.
        Editable = false;
        
        // The three captions label Values[0], [1] and [2] in the order Exchange uses: mode, master
        // port, slave port.
        Groups = [
            new Group
            {
                Caption = Main.GetString("AT_LIB_NODE_MASTER_METER"),
                Editable = true,
                Visible = true,
                ShowTable = true,
                Parameters = [AT_MASTER_METER],
                ParValueCaptions = [
                    Main.GetString("MASTER_METER_Mode"),
                    Main.GetString("MASTER_METER_MasterPort"),
                    Main.GetString("MASTER_METER_SlavePort")
                ]
            }
        ];

        _AT_MASTER_METER = AT_MASTER_METER;
    }

    /// <inheritdoc cref="Page.Exchange(PageExchangeContext, CancellationToken)"/>"
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The state check is repeated in the Write branch.
        cancellationToken.ThrowIfCancellationRequested();
        // When the parameter is not On, neither read nor write runs and ExecState keeps its
        // previous value.
        if (_AT_MASTER_METER.State != ParStates.On)
            return;

        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    var json = await context.Session.ReadState("ST_MASTER_METER", cancellationToken);
                    
                    // A blank response leaves ExecState unchanged instead of failing.
                    if (!string.IsNullOrWhiteSpace(json))
                    {
                        // Malformed JSON makes Deserialize throw, and the catch below turns that
                        // into Fail. The JSON literal null yields null, which goes to the else
                        // branch.
                        var settings = JsonSerializer.Deserialize<MasterMeterDTO>(json);
                        
                        if (settings != null)
                        {
                            // Enums are stored as ints, which the combo boxes use as their
                            // indices.
                            _AT_MASTER_METER.Values[0].Value = (int)settings.MasterMode;
                            _AT_MASTER_METER.Values[1].Value = (int)settings.MasterPort;
                            _AT_MASTER_METER.Values[2].Value = (int)settings.SlavePort;
                        
                            _AT_MASTER_METER.ExecState = ParExecStates.Success;
                        }
                        else _AT_MASTER_METER.ExecState = ParExecStates.Fail;
                    }
                }
                catch
                {
                    // Fail is recorded before rethrowing, so the parameter shows the failure while
                    // the caller still gets the exception. This includes cancellation raised
                    // inside ReadState.
                    _AT_MASTER_METER.ExecState = ParExecStates.Fail;
                    throw;
                }

                break;
            case Actions.Write:
                try
                {
                    if (_AT_MASTER_METER.State != ParStates.On)
                    {
                        return;
                    }

                    // If Values is null, all three locals become null and the check below rejects
                    // them.
                    var modeIndex = _AT_MASTER_METER.Values?[0].Value;
                    var masterPortIndex = _AT_MASTER_METER.Values?[1].Value;
                    // Enum.IsDefined needs the boxed value to be of the enum's underlying type,
                    // such as the int stored by Read. A value of another numeric type makes it
                    // throw ArgumentException, which also ends as Fail.
                    var slavePortIndex = _AT_MASTER_METER.Values?[2].Value;
                    
                    // All three indices must be set and defined in their enums; otherwise the
                    // write throws an invalid-settings exception and ExecState ends as Fail.
                    if (modeIndex != null && masterPortIndex != null && slavePortIndex != null && 
                    Enum.IsDefined(typeof(MasterMode), modeIndex) &&
                        Enum.IsDefined(typeof(Port), masterPortIndex) &&
                        Enum.IsDefined(typeof(Port), slavePortIndex))
                    {
                        var masterMeter = new MasterMeterDTO((MasterMode)modeIndex, (Port)masterPortIndex, (Port)slavePortIndex);
        
                        var write = JsonSerializer.Serialize(masterMeter);
                        var res = await context.Session.WriteState("ST_MASTER_METER", write, cancellationToken);
                        // A false result from WriteState gives Fail without an exception, unlike
                        // rejected settings, which throw.
                        _AT_MASTER_METER.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                    }
                    else
                    {
                        // The exception is created with no inner exception. The catch below sets
                        // Fail and passes it on to the caller.
                        throw new AtInvalidParameterSettingsException(
                            Main.GetString("ERROR_MSG_NOT_CORRECT_SETTINGS"), 
                        null);
                    }
                }
                catch
                {
                    _AT_MASTER_METER.ExecState = ParExecStates.Fail;
                    throw;
                }

                break;
        }
    }
}
