/*
 * Two configuration-page groups for a CE805M device exchange communication-interface settings with
 * the device through a PageExchangeContext. InterfaceParametersGroup builds a table with one row
 * per port (two RS485 ports and the meter communication module) and six label cells per row. For
 * each row it sends a "GetInterfaceSettings" request and fills the cells' selected indices from
 * the reply. InterfacesLockingGroup holds four editable parameters for blocking after failed
 * access attempts, sends them with "WriteInterfacesLocking" or requests them with
 * "ReadInterfacesLocking", and copies the result back into them. Each group builds its Group in
 * the constructor, and Exchange works on the parameter objects made there.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.SharedResources.Services.Models;
using Oblatia.Cloud.Primitives;
using Oblatia.Cloud.Primitives.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exchanger;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.Interfaces.READ;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.Interfaces.WRITE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.Locking.READ;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.Locking.WRITE;
using Oblatia.AdminTools.Cloud.Primitives;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Libs.CE805M.Devices;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

/// <summary>
/// Table of interface settings. Rows and cells are created once in the constructor. Exchange only
/// changes the cells' SelectedIndex values, and only for the WriteFromDevice action type.
/// </summary>
public class InterfaceParametersGroup : GroupWrapperBase
{
    private static readonly string[] ModemTypeValueRs485 = Enum.GetNames<ModemTypesToRS485>();
    private static readonly string[] ModemTypeValueModule = Enum.GetNames<ModemTypesToModule>();
    private static readonly string[] ProtocolValueRs485 = Enum.GetNames<ProtocolTypesToRS485>();
    private static readonly string[] ProtocolValueModule = Enum.GetNames<ProtocolTypesToModule>();
    private static readonly string[] InterfaceSpeedValue = Enum.GetNames<ConnectionType>();
    private static readonly string[] DataBitsValue = Enum.GetNames<DataBits>();
    private static readonly string[] ParityInterfaceValue = Enum.GetNames<ParityInterface>();
    private static readonly string[] StopBitsValue = Enum.GetNames<StopBits>();

    enum ModemTypesToRS485
    {
        ModemTypes_Inactive,
        ModemTypes_Direct,
        ModemTypes_PLCModemCE838839
    }

    enum ModemTypesToModule
    {
        ModemTypes_Inactive,
        ModemTypes_RadioModemCE831C103,
        ModemTypes_Nero3Router,
        ModemTypes_PLCModemCE838839,
        ModemTypes_ModemCE850,
        ModemTypes_PLCModemCE860
    }

    enum ProtocolTypesToRS485
    {
        CE_A_Protocol,
        USPD_164_01B,
        SciDataCollection,
    }

    enum ProtocolTypesToModule
    {
        SciDataCollection
    }

    enum ParityInterface
    {
        Off,
        Odd,
        Even
    }
	
    /// <summary>
    /// Declaration order here is the row order of the table. Each member's name becomes its row
    /// Symbol and the key for its caption in Main, so renaming a member changes both. Exchange maps
    /// these names back to PhysInterfaceType with nameof, which keeps that mapping in step with a
    /// rename.
    /// </summary>
    private enum InterfaceParams : byte
    {
        Rs485_1,
        Rs485_2,
        MeterCommunicationModule
    }

    /// <summary>
    /// Column definitions for the two RS485 rows. Each key is appended to the row symbol to form a
    /// cell symbol, and the order of entries is the column order. Exchange looks cells up by these
    /// same six keys.
    /// </summary>
    private static readonly (string, Editor)[] _fieldsRs485 = new (string, Editor)[]
    {
        ("MODEM_TYPE", Editor.CreateLabel()), // Тип модема
        ("PROTOCOL", Editor.CreateLabel()), //Протокол работы интерфейса
        ("INTERFACE_SPEED", Editor.CreateLabel()),// Скорость работы порта интерфейса
        ("DATA_BITS", Editor.CreateLabel()), // Размер поля данных
        ("PARITY", Editor.CreateLabel()), // Режим проверки чётности
        ("STOP_BITS", Editor.CreateLabel())// Количество стоп-битов
    };

    /// <summary>
    /// Column definitions for the communication module row. They carry the same six keys in the
    /// same order as the RS485 list, which matters because the constructor takes the column
    /// captions for every row from the RS485 list.
    /// </summary>
    private static readonly (string, Editor)[] _fieldsModule = new (string, Editor)[]
    {
        ("MODEM_TYPE", Editor.CreateLabel()), // Тип модема
        ("PROTOCOL", Editor.CreateLabel()), //Протокол работы интерфейса
        ("INTERFACE_SPEED", Editor.CreateLabel()),// Скорость работы порта интерфейса
        ("DATA_BITS", Editor.CreateLabel()), // Размер поля данных
        ("PARITY", Editor.CreateLabel()), // Режим проверки чётности
        ("STOP_BITS", Editor.CreateLabel())// Количество стоп-битов
    };
    
    /// <summary>
    /// Builds the three rows from InterfaceParams through CreateParameter, then localizes the six
    /// RS485 field keys through Main.GetString to get the column captions.
    /// </summary>
    public InterfaceParametersGroup(Runtime runtime)
    {
        _runtime = runtime;
        var parameters = new ObservableCollection<Parameter>(
            Enum.GetValues<InterfaceParams>()
                .Select(CreateParameter)
        ); // для всех интерфейсов
        
        var parValueCaptions = _fieldsRs485.Select(fields => Main.GetString(fields.Item1)).ToList();
        // Главная группа для интерфейсов RS485
        group = new Group
        {
            Caption = @Main.GetString("InterfaceParametersGroup"),
            Symbol = "ConfigurtaionPage_InterfaceParametersGroup",
            ParValueCaptions = parValueCaptions, // Обновляем подписи для валидатора
            Parameters = parameters
        };
    }

    private static readonly ConnectionType[] _connectionTypesRs485Filtered = new[]
    {
        ConnectionType.CBR360,
        ConnectionType.CBR600,
        ConnectionType.CBR1200,
        ConnectionType.CBR2400,
        ConnectionType.CBR4800,
        ConnectionType.CBR9600,
        ConnectionType.CBR19200,
        ConnectionType.CBR38400,
        ConnectionType.CBR57600,
        ConnectionType.CBR115200
    };

    private static readonly ConnectionType[] _connectionTypesModuleFiltered = new[]
    {
        ConnectionType.CBR9600,
        ConnectionType.CBR38400
    };
    
    private static readonly CEAR_CSD_PARS.CommunicationProtocol[] _communicationProtocolRs485Filtered = new[]
    {
        CEAR_CSD_PARS.CommunicationProtocol.CE_A_Protocol,
        CEAR_CSD_PARS.CommunicationProtocol.USPD_164_01B,
        CEAR_CSD_PARS.CommunicationProtocol.SCI_DataCollection
    };

    private static readonly CEAR_CSD_PARS.CommunicationProtocol[] _communicationProtocolModuleFiltered = new[]
    {
        CEAR_CSD_PARS.CommunicationProtocol.SCI_DataCollection
    };

    private static readonly DataBits[] _dataBitsFiltered = new[]
    {
        DataBits.Eight
    };

    private static readonly ParityMode[] _parityModeFiltered = new[]
    {
        ParityMode.Off,
        ParityMode.Odd,
        ParityMode.Even,
    };
    
    private static readonly StopBits[] _stopBitsFiltered = new[]
    {
        StopBits.Two
    };
    
    /// <summary>
    /// Returns one table row for the given port. The row symbol is the enum name, and each cell
    /// symbol is that name followed by a field key, so for Rs485_2 the cells run from
    /// Rs485_2MODEM_TYPE through Rs485_2STOP_BITS. Only the module row takes its cells from
    /// _fieldsModule; both RS485 rows use _fieldsRs485.
    /// </summary>
    private Parameter CreateParameter(InterfaceParams interfaces)
    {
        string baseSymbol = $"{interfaces}";
        if (interfaces == InterfaceParams.MeterCommunicationModule)
        {
            var valuesRS485_2 = new ObservableCollection<ParameterValue>(
                _fieldsModule.Select(fields => CreateParValue(string.Concat(baseSymbol, fields.Item1), fields.Item2))
                );
            var valuesRS485_2Foo = valuesRS485_2;
            return new Parameter
            {
                Caption = Main.GetString(interfaces.ToString()),
                Symbol = baseSymbol,
                ParameterAccessLevel = ParameterAccessLevel.ReadWrite,
                Visible = true,
                Values = valuesRS485_2Foo
            };
        }
        
        var valuesRS485 = new ObservableCollection<ParameterValue>(
            _fieldsRs485.Select(fields => CreateParValue(string.Concat(baseSymbol, fields.Item1), fields.Item2))
            );
        var valuesRS485Foo = valuesRS485;
        
        return new Parameter
        {
            Caption = Main.GetString(interfaces.ToString()),
            Symbol = baseSymbol,
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite,
            Visible = true,
            Values = valuesRS485Foo
        };
    }

    /// <summary>
    /// Wraps one cell: the given symbol, marked visible, with the editor from the field table
    /// passed through as is.
    /// </summary>
    private ParameterValue CreateParValue(string symbol, Editor editor)
    {
        return new ParameterValue()
        {
            Symbol = @symbol,
            Visible = true,
            Editor = editor
        };
    }

    /// <summary>
    /// Sends no request unless the action type is WriteFromDevice. In that case it awaits one
    /// GetInterfaceSettings request per row, in row order. The ports are queried one after another,
    /// so an exception from one request ends the loop before the later rows are filled.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // With no group there are no rows to fill, so nothing is requested.
        if (group == null)
            return;

        foreach (var tableParameter in group.Parameters)
        {
            if (context.DeviceActionType == DeviceActionType.WriteFromDevice)
            {
                // Each cell is found by the row symbol plus a field key. If no cell has that
                // symbol, the lookup gives null.
                var valModemType = tableParameter?.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "MODEM_TYPE");
                var valProtocol = tableParameter?.Values.FirstOrDefault(x => x.Symbol == tableParameter?.Symbol + "PROTOCOL");
                var valInterfaceSpeed = tableParameter?.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "INTERFACE_SPEED");
                var valDataBits = tableParameter?.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "DATA_BITS");
                var valParity = tableParameter?.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "PARITY");
                var valStopBits = tableParameter?.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "STOP_BITS");

                // The row's symbol names the port that is queried: RS485_2 or the communication
                // module for their rows, RS485_1 otherwise.
                var interfaceType = tableParameter.Symbol switch
                {
                    nameof(InterfaceParams.Rs485_2) => PhysInterfaceType.RS485_2,
                    nameof(InterfaceParams.MeterCommunicationModule) => PhysInterfaceType.MeterCommunicationModule,
                    _ => PhysInterfaceType.RS485_1
                };

                // The returned settings give one index per column, and the lines below copy them
                // into the cells. Every row from CreateParameter holds all six keys, so each
                // lookup above finds its cell and the null-forgiving assignments below have a
                // target.
                var settings = await context.ExecuteAsync<InterfaceSettings>(group, "GetInterfaceSettings", interfaceType, ct);

                // Обновление UI
                valModemType!.SelectedIndex = settings.ModemTypeIndex;
                valProtocol!.SelectedIndex = settings.ProtocolTypeIndex;
                valInterfaceSpeed!.SelectedIndex = settings.BaudIndex;
                valDataBits!.SelectedIndex = settings.DataBitsIndex;
                valParity!.SelectedIndex = settings.ParityIndex;
                valStopBits!.SelectedIndex = settings.StopBitsIndex;
            }
        }
    }
}

/// <summary>
/// Lockout settings for failed access attempts on the device interfaces: an on/off flag, the
/// allowed number of failed attempts, a period and a blocking interval.
/// </summary>
public class InterfacesLockingGroup : GroupWrapperBase
{
    /// <summary>
    /// Each of these four properties points at the same Parameter object that the constructor puts
    /// in the group, so Exchange reads and writes the page values through them.
    /// </summary>
    private Parameter? _lockingBlockUnsuccessfulAttemptsParameter { get; set; }
    private Parameter? _maxNumberUnsuccessfulAttemptsParameter { get; set; }
    private Parameter? _periodTimeUnsuccessfulAttemptsParameter { get; set; }
    private Parameter? _timeIntervalUnsuccessfulAttemptsParameter { get; set; }
    
    /// <summary>
    /// Each parameter is assigned to its property inside the collection initializer, which ties the
    /// property to the object in the list. The number editors are given bounds of 1 to 9 for the
    /// attempt count and 1 to 65535 for the two time values, ranges that fit the byte and ushort
    /// conversions in Exchange.
    /// </summary>
    public InterfacesLockingGroup(Runtime runtime)
    {
        _runtime = runtime;
        group = new Group
        {
            Caption = @Main.GetString("InterfacesLockingGroup"),
            Symbol = "ConfigurationPage_InterfacesLockingGroup",
            Parameters = new ObservableCollection<Parameter>()
            {
                (_lockingBlockUnsuccessfulAttemptsParameter = new ReadWriteRelationParameter(
                    "CEAR_INTERFACES_LOCKING_BLOCK_UNSUCCESSFUL_ATTEMPTS", nameof(InterfacesLockingGroup),
                    Editor.CreateCheckbox())),
                (_maxNumberUnsuccessfulAttemptsParameter = new ReadWriteRelationParameter(
                    "CEAR_INTERFACES_MAX_NUMBER_UNSUCCESSFUL_ATTEMPTS", nameof(InterfacesLockingGroup),
                    Editor.CreateCommonNumberEditorIntValue(1, 9))),
                (_periodTimeUnsuccessfulAttemptsParameter = new ReadWriteRelationParameter(
                    "CEAR_INTERFACES_PERIOD_TIME_UNSUCCESSFUL_ATTEMPTS", nameof(InterfacesLockingGroup),
                    Editor.CreateCommonNumberEditorIntValue(1, 65535))),
                (_timeIntervalUnsuccessfulAttemptsParameter = new ReadWriteRelationParameter(
                    "CEAR_INTERFACES_TIME_INTERVAL_UNSUCCESSFUL_ATTEMPTS", nameof(InterfacesLockingGroup),
                    Editor.CreateCommonNumberEditorIntValue(1, 65535))),
            }
        };
    }
    
    /// <summary>
    /// Either sends the page values or only reads, depending on the action type. In both cases the
    /// four parameters end up holding the returned LockingParameters.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        LockingParameters result;
        switch (context.DeviceActionType)
        {
            case DeviceActionType.WriteFromDevice:
                // Each value is taken from the first value of its parameter and converted with
                // Convert. A null value becomes false or 0. A number outside the target type, such
                // as 300 for MaxFailedAttempts or 70000 for a period, throws OverflowException.
                var indicationPeriod = new LockingParameters
                {
                    IsBlockingEnabled = Convert.ToBoolean(_lockingBlockUnsuccessfulAttemptsParameter?.Values[0].Value),
                    MaxFailedAttempts = Convert.ToByte(_maxNumberUnsuccessfulAttemptsParameter?.Values[0].Value),
                    FailedAttemptsPeriod = Convert.ToUInt16(_periodTimeUnsuccessfulAttemptsParameter?.Values[0].Value),
                    BlockingInterval = Convert.ToUInt16(_timeIntervalUnsuccessfulAttemptsParameter?.Values[0].Value)
                };
                // The returned LockingParameters, not the values built above, are what the lines
                // below copy into the page.
                result = await context.ExecuteAsync<LockingParameters>(@group, "WriteInterfacesLocking", indicationPeriod, ct);
                break;
            default:
                // Every action type other than WriteFromDevice reads the settings without sending
                // any page values.
                result = await context.ExecuteAsync<LockingParameters>(@group, "ReadInterfacesLocking", ct);
                break;
        }

        // The properties are nullable by declaration but are set in the constructor. Each check
        // copies one field of the result into that parameter's first value.
        if (_lockingBlockUnsuccessfulAttemptsParameter != null)
            _lockingBlockUnsuccessfulAttemptsParameter.Values[0].Value = result.IsBlockingEnabled;
        if (_maxNumberUnsuccessfulAttemptsParameter != null)
            _maxNumberUnsuccessfulAttemptsParameter.Values[0].Value = result.MaxFailedAttempts;
        if (_periodTimeUnsuccessfulAttemptsParameter != null)
            _periodTimeUnsuccessfulAttemptsParameter.Values[0].Value = result.FailedAttemptsPeriod;
        if (_timeIntervalUnsuccessfulAttemptsParameter != null)
            _timeIntervalUnsuccessfulAttemptsParameter.Values[0].Value = result.BlockingInterval;
    }
}
