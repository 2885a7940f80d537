/*
 * Drives a meter list page for a CE805M device. It builds a toolbar for choosing which meters to
 * act on and a fixed set of table columns, and it runs read, write and serial-number exchanges
 * against a device session. The static createData builds the widgets and wires their handlers,
 * which reach the page's fields only through Accessor getter and setter pairs, so recreate can
 * rebuild the same UI bound to the same instance state. Toolbar handlers keep _selectedDevices and
 * the serial-number list current. Exchange then reads those to pick device indexes, fills
 * _tableDatas from parser output, or turns changed rows into write requests after ValidateParams.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Oblatia;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CE805M.Pages.State.ResultsOfExchangeMDI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Meters.MetersListPage;

[AtNode("AT_LIB_NODE_METERS/AT_LIB_NODE_METERS_LIST_PAGE", TreeNodesType.Parent)]
[AtLibraryKey("AT_METERS_LIST_PAGE")]
public class MetersListPage : Page
{
    #region Prop and fields
    /// <summary>
    /// Holds the serial-number list as a JSON string; it is read when the list box changes and
    /// written by the custom command.
    /// </summary>
    private IStorageSerialNumbersSci _serialNumbersSci;
    private CommonDataPageZone<IDrawableWidget> _toolbar;
    /// <summary>
    /// Table rows; the same collection is handed to CommonPageData through the accessor, so Clear
    /// and Add here change what the page shows.
    /// </summary>
    private ObservableCollection<Parameter> _tableDatas;
    private List<AtDataColumn> _columns;
    private ParameterValueUpdatedDelegate _updatedMainComboBox;
    private EventHandler _btnReadSnHandler;
    private ParameterValueUpdatedDelegate _slaveTextBoxHandler;
    private ParameterValueUpdatedDelegate _slaveComboBoxHandler;
    private readonly Runtime _runtime;
    private readonly DeviceVersion _devVersion;
    /// <summary>
    /// Device indexes chosen in the toolbar, kept sorted; set to null when the main selector
    /// changes and to empty when the list box is cleared, and either makes a selected read fail.
    /// </summary>
    private ushort[] _selectedDevices;

    /// <summary>
    /// Labels last built for the serial-number list box, already sorted, kept through the accessor
    /// so the factory receives the same entries.
    /// </summary>
    private string[] _listForComboBoxWithSn;
    private ParameterValueWithCaption mainComboBox;
    private ParameterValueWithCaption slaveTextBox;
    private ParameterValueWithCaption slaveComboBox;
    private ParameterValueWithCaption slaveComboBoxWithSn;
    private ParameterValueWithCaption testTextBox;
    private AtPushButton btnReadSn;
    private AtStackPanel toolbarMainLayout;
    private AtStackPanel inputWithButtonStackPanel;

    /// <summary>
    /// Accepts a whole number or number.number with each part 1 to 5 digits, for example 12 or
    /// 12.3; a comma does not match, and ValidateParams also rejects parts above 65535 such as
    /// 70000.
    /// </summary>
    private static readonly Regex VersionRegex = new Regex(@"^(\d{1,5})(?:\.(\d{1,5}))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    #endregion

    #region Command
    /// <summary>
    /// Command sent by the read-serial-numbers button, hidden from the command palette.
    /// </summary>
    public class ReadSNCommand : AtCommand
    {
        public ReadSNCommand()
            : base("USPD_READ_SN_CMD")
        {
            ShowInCommandPalette = false;
        }
    }
    #endregion
    /// <summary> конструктор </summary>
    public MetersListPage(Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci, DeviceVersion devVersion)
    {
        _serialNumbersSci = storageSerialNumbersSci;
        _runtime = runtime;
        _tableDatas = new ObservableCollection<Parameter>();
        // createData is static, so each accessor passes lambdas that read and write this
        // instance's fields; the toolbar handlers built there update this page even after
        // recreate.
        Data = createData(storageSerialNumbersSci,
            new Accessor<ObservableCollection<Parameter>>(val => _tableDatas = val, () => _tableDatas),
            new Accessor<ushort[]?>(val => _selectedDevices = val, () => _selectedDevices),
            new Accessor<string[]>(val => _listForComboBoxWithSn = val, () => _listForComboBoxWithSn),
            CreateDefaultComboboxSN,
        out var config);
        _toolbar = config.toolbar;
        _columns = config.columns;
        mainComboBox = config.mainComboBox;
        slaveTextBox = config.slaveTextBox;
        slaveComboBox = config.slaveComboBox;
        slaveComboBoxWithSn = config.slaveComboBoxWithSn;
        Commands = config.commands;
        _devVersion = devVersion;
    }


    /// <summary>
    /// Bundle of what createData builds, returned through its out parameter so the constructor can
    /// keep widget references beside the CommonPageData.
    /// </summary>
    private record PageConfig(
        List<IDisposable> subscriptions,
        CommonDataPageZone<IDrawableWidget> toolbar,
        List<AtDataColumn> columns,
        ParameterValueWithCaption mainComboBox,
        ParameterValueWithCaption slaveTextBox,
        ParameterValueWithCaption slaveComboBox,
        ParameterValueWithCaption slaveComboBoxWithSn,
        AtPushButton btnReadSn,
        AtWrapPanel toolbarMainLayout,
        AtWrapPanel inputWithButtonStackPanel,
        ObservableCollection<AtCommand> commands);
    /// <summary>
    /// Getter and setter pair that lets static code reach an instance field without holding the
    /// instance.
    /// </summary>
    private class Accessor<T>
    {
        public Accessor(Action<T> setter, Func<T> getter)
        {
            Setter = setter;
            Getter = getter;
        }
        public Action<T> Setter { get; }
        public Func<T> Getter { get; }
    }
    private static CommonPageData createData(
        IStorageSerialNumbersSci storageSerialNumbersSci,
        Accessor<ObservableCollection<Parameter>> tablesDataAccessor,
        Accessor<ushort[]?> selectedDeviceFieldAccessor,
        Accessor<string[]> listForComboBoxWithSnAccessor,
        Func<string[], ParameterValueWithCaption> defaultComboboxSNFactory,
        out PageConfig config
    )
    {
        // ReadSNCommand is the only entry, so the button handler can send commands[0].
        var commands = new ObservableCollection<AtCommand>
        {
            new ReadSNCommand()
        };

        // ValueIndex picks which value slot of a row each column shows; slot 8 has no column, so
        // that value is not displayed.
        var columns = new List<AtDataColumn>()
        {
            new () { Caption = Main.GetString("Name"), ValueIndex = 0 },
            new () { Caption =Main.GetString("CurrentStatus"), ValueIndex = 1 },
            new () { Caption = Main.GetString("SerialNumber"), ValueIndex = 2 },
            new () { Caption = Main.GetString("MeterType"), ValueIndex = 3 },
            new () { Caption =Main.GetString("Version"), ValueIndex = 4 },
            new () { Caption =Main.GetString("Address"), ValueIndex = 5 },
            new () { Caption =Main.GetString("TcpPort"), ValueIndex = 6 },
            new () { Caption = Main.GetString("ChannelNumber"), ValueIndex = 7 },
            new () { Caption =Main.GetString("SendingEvents"), ValueIndex = 9 },
            new () { Caption = Main.GetString("AccountingGroup"), ValueIndex = 10 },
            new () { Caption =Main.GetString("TariffGroup"), ValueIndex = 11 },
            new () { Caption =Main.GetString("Export"), ValueIndex = 12 },
            new () { Caption =Main.GetString("RequestEvents"), ValueIndex = 13 },
            new () { Caption =Main.GetString("ReadStatement"), ValueIndex = 14 },
            new () { Caption = Main.GetString("GroupOfMeasurementPointThreshold"), ValueIndex = 15 }
        };

        var toolbar = new CommonDataPageZone<IDrawableWidget>();

        SciChoserCreator.CreateSciChosePanel(out var mainComboBox, out var slaveTextBox, out var slaveComboBox, out var slaveComboBoxWithSn, out var btnReadSn, out var toolbarMainLayout, out var inputWithButtonStackPanel, true);
        toolbarMainLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Stretch);
        toolbarMainLayout.SetProperty<Margin, Space>(new Space(5, 5, 5, 10));
        // Switching the main selector swaps which input is visible and drops the previous choice,
        // so a selected read needs a fresh selection.
        var updatedMainComboBox = new ParameterValueUpdatedDelegate(
        (ParameterValueUpdatedArg r, ParameterValue v) =>
    {
                SciChoserCreator.SwitchMainComboBox(v, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, inputWithButtonStackPanel);
                selectedDeviceFieldAccessor?.Setter(null);
    });
        mainComboBox.ValueUpdated += updatedMainComboBox;

    var btnReadSnHandler = new EventHandler((sender, e) =>
    {
        Main.Send(new RunCommandRequest(commands[0]));
    });
        btnReadSn.Clicked += btnReadSnHandler;
        btnReadSn.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
        btnReadSn.SetProperty<Margin, Space>(5);

        // The free-text device list is parsed on every edit, and the parser's result becomes the
        // selection as it is.
        var _slaveTextBoxHandler = new ParameterValueUpdatedDelegate((ParameterValueUpdatedArg sender, ParameterValue e) =>
    {
        var temp = Parsers.ParseTextFieldToSelectedDevice(slaveTextBox.Value?.ToString());
        selectedDeviceFieldAccessor?.Setter(temp);
    });
        slaveTextBox.ValueUpdated += _slaveTextBoxHandler;

        var _slaveComboBoxHandler = new ParameterValueUpdatedDelegate((ParameterValueUpdatedArg sender, ParameterValue e) =>
    {
        // The list box yields boxed ints, each cast to int and then ushort, and the indexes are
        // sorted, for example {5, 2} becomes [2, 5]; any other value type leaves the selection
        // unchanged.
        if (slaveComboBox.Value is object[] selected)
        {
            var temp = Array.ConvertAll(selected, x => (ushort)(int)x);
            Array.Sort(temp);
            selectedDeviceFieldAccessor?.Setter(temp);
        }
    });
        slaveComboBox.ValueUpdated += _slaveComboBoxHandler;
        toolbar.Values.Add(toolbarMainLayout);

        // Rebuilds the serial-number list box whenever stored serial numbers change; the captured
        // local slaveComboBoxWithSn is reassigned each time, so the next change removes the widget
        // shown now.
        var changedSnDev = new EventHandler((sender, e) =>
        {
            var snSCI = storageSerialNumbersSci.GetSnSCI();
            // A stored value of exactly "{}" counts as no list: a read-only text widget with an
            // empty-list message takes the list box's place.
            if (snSCI == "{}")
            {
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                ParameterValueWithCaption SlaveComboBoxWithSn = new ParameterValueWithCaption()
                {
                    Caption = Main.GetString("SelectMdiNumbers"),
                    Editor = Editor.CreateCommonTextEditor(),
                    Value = Main.GetString("Message_TheListIsEmpty"),
                    Orientation = PanelOrientation.Vertical,
                    Editable = false
                };
                slaveComboBoxWithSn = SlaveComboBoxWithSn;
                slaveComboBoxWithSn.Visible = true;
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
            }
            else
            {
                var deserializedScis = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(snSCI);
                // Each label joins the Sci name and the serial number with a fixed separator; null
                // entries are skipped, and a null result becomes an empty array before sorting.
                string[]? sns = deserializedScis?.Where(device => device != null).Select(device => device.Sci + " СН_" + device.SerialNumber).ToArray();
                sns ??= [];
                Array.Sort(sns);
                listForComboBoxWithSnAccessor?.Setter(sns);
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                // The factory builds a list box whose handler maps picked entries to device
                // indexes through onSlaveComboBoxWithSnValueChanged.
                slaveComboBoxWithSn = defaultComboboxSNFactory(listForComboBoxWithSnAccessor?.Getter() ?? []);
                // Inserting at 0 keeps the list in the first slot of the input panel in both
                // branches.
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
            }
        });
        storageSerialNumbersSci.SciSerialNumbersChanged += changedSnDev;
        // Margins are set after all children exist, so every toolbar child gets the same spacing
        // of 5.
        foreach (var child in toolbarMainLayout.Children)
        {
            child.SetProperty<Margin, Space>(5);
        }

        // reconfigure matches widgets by Tag, so this fixed tag lets the layout be found in
        // another CommonPageData.
        toolbarMainLayout.Tag = "MyPageLayout";
        var subscriptions = new List<IDisposable>();
        config = new PageConfig(
            subscriptions,
            toolbar,
            columns,
            mainComboBox,
            slaveTextBox,
            slaveComboBox,
            slaveComboBoxWithSn,
            btnReadSn,
            toolbarMainLayout,
            inputWithButtonStackPanel,
            commands);

        return new CommonPageData(
            toolbar: toolbar,
            columns: columns,
            tables: tablesDataAccessor?.Getter() ?? [],
            actions: [DeviceActionType.Read, DeviceActionType.Write],
            showCheckBox: true,
            reconfigure: (CommonPageData data) =>
    {
                foreach (var it in toolbar.Values)
                {
                    var e = data.Toolbar.Values.FirstOrDefault(x => x.Tag == it.Tag);

                    if (e is not null && e.GetType() == it.GetType())
                    {
                        recursionElemApply(e, it);
                    }
                }
    },
            recreate: () =>
    {
                // Builds fresh page data from the same accessors and factory; the new config is
                // discarded, so only the returned CommonPageData carries the new widgets.
                return createData(storageSerialNumbersSci,
                    tablesDataAccessor,
                    selectedDeviceFieldAccessor,
                    listForComboBoxWithSnAccessor,
                    defaultComboboxSNFactory,
                    out _);
    });
    }

    /// <summary>
    /// Copies values from apply into recElem: a ParameterValue takes the other's Value and then
    /// raises its own ValueUpdated, so the selection handlers rerun on the target; layouts recurse
    /// into children paired by Tag and skip unmatched ones, and mismatched kinds do nothing.
    /// </summary>
    static void recursionElemApply<T>(T recElem, T apply) where T : IDrawableWidget
    {
        if (recElem is ParameterValue res)
        {
            if (apply is ParameterValue done)
            {
                res.Value = done.Value;
                res.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), res);
            }
        }
        else if (recElem is ILayout rl && apply is ILayout al)
        {
            foreach (var it in rl.Children)
            {
                var find = al.Children.FirstOrDefault(x => x.Tag == it.Tag);

                if (find is not null)
                {
                    recursionElemApply(it, find);
                }
            }
        }
    }
    #region Exchange
    /// <summary>
    /// Dispatches on the action: Read fills the table, Write sends changed rows, and CustomCommand
    /// collects and stores serial numbers.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        var ct = cancellationToken;
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                {
                    try
                    {
                        // A main selector value of 3 sends the read to every configured meter, and
                        // any other value uses _selectedDevices; the cast expects the value to be
                        // a boxed int.
                        if ((int)mainComboBox.Value! == 3)
                        {
                            await ReadFromAllConfiguredMeters(session, ct);
                        }
                        else
                        {
                            var indexDevice = _selectedDevices;
                            // The ArgumentException thrown here is caught by the general handler
                            // below, which logs a second error and marks the rows failed again
                            // before rethrowing.
                            if (indexDevice == null || indexDevice.Length == 0)
                            {
                                _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                                _tableDatas.SetExecState(ParameterExecutionState.Failed);
                                throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersSci"));
                            }
                            var result = new List<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>();
                            // Every streamed group answer is collected before parsing, so a
                            // failure mid-stream leaves the table contents unchanged.
                            await session.CallWithSuspendSessionClose(async ct =>
                            {
                                await foreach (var readSingleRegisterRequest in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>>("ReadGroupParametersSCIAsyncEnum", indexDevice, cancellationToken))
                                {
                                    result.Add(readSingleRegisterRequest);
                                }
                            }, ct);
                            // Whatever its name, jsonString holds the row objects that replace the
                            // table contents; its items are added straight into _tableDatas.
                            var jsonString = Parsers.CreateJsonFromArraysMetersList(result.ToArray(), indexDevice, _devVersion);
                            _tableDatas.Clear();
                            foreach (var item in jsonString)
                            {
                                _tableDatas.Add(item);
                            }
                            _tableDatas.SetExecState(ParameterExecutionState.Succeeded);
                        }
                    }
                    catch (System.TimeoutException)
                    {
                        throw;
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        _runtime.LogError(Main.GetString("Errors_ErrorReadingResultsExchangeSci"));
                        _tableDatas.SetExecState(ParameterExecutionState.Failed);
                        throw;
                    }
                    break;
                }
            case DeviceActionType.Write:
                {
                    await WriteParameters(session, ct);
                    break;
                }
            case DeviceActionType.CustomCommand:
                {
                    ushort[] indexDevice;
                    try
                    {
                        // The device reports the last configured meter as text; a non-numeric
                        // value throws FormatException, which is logged and rethrown.
                        int lastConfiguredMeter = int.Parse(await session.ReadState("ST_LAST_CONFIGURED_METER", ct));
                        indexDevice = Oblatia.AdminTools.Libs.CE805M.Helpers.RangeArrayCreator.CreateRangeArrayLinq(lastConfiguredMeter);
                    }
                    catch (System.TimeoutException el)
                    {
                        // Replaces the timeout with one whose message says whether the channel is
                        // not connected or the device did not answer.
                        throw new System.TimeoutException(session.Channel?.ConnectionState != ConnectionStates.Connected ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        _runtime.LogError(Main.GetString("Errors_ErrorReadingLastConfiguredMeter"));
                        throw;
                    }
                    try
                    {
                        var result = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();
                        await session.CallWithSuspendSessionClose(async ct =>
                        {
                            await foreach (var readSingleRegisterRequest in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>("DevicesExchangeResult", indexDevice, cancellationToken))
                            {
                                result.Add(readSingleRegisterRequest);
                            }
                        }, ct);
                        var jsonString = Parsers.CreateJsonFromArraysResultsExchangeMdi(result.ToArray(), indexDevice);

                        // Here the parser output is JSON text; it is deserialized into rows and
                        // reduced to entries that have a serial number before being stored as
                        // JSON.
                        var deserializedScis = JsonSerializer.Deserialize<List<ResultsExchangeSciParameter>>(jsonString);
                        var devices = GetDevicesWithSerialNumbers(deserializedScis);

                        _serialNumbersSci.SaveSnSCI(JsonSerializer.Serialize(devices));
                    }
                    catch (System.TimeoutException el)
                    {
                        // Same rewrap as above, so both stages of the custom command report
                        // timeouts alike.
                        throw new System.TimeoutException(session.Channel?.ConnectionState != ConnectionStates.Connected ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        _runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
                        throw;
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Reads from index zero up to the last configured meter, drops empty slots and replaces the
    /// table with what is left.
    /// </summary>
    private async Task ReadFromAllConfiguredMeters(IDeviceSession session, CancellationToken cancellationToken)
    {
        var indexDevice = await ExchangeHelpers.GetRangeFromZeroToLastConfiguredMeter(session, _runtime, cancellationToken);
        // Having no configured meters is not an error: the table is emptied, a warning is logged
        // and no execution state is set.
        if (indexDevice == null || indexDevice.Length == 0)
        {
            _runtime.LogWarning(Main.GetString("Error_NoConfiguredMeters"));
            _tableDatas.Clear();
            return;
        }
        try
        {
            var result = await ExchangeHelpers.ReadAllMeterParameter(session, indexDevice, cancellationToken);
            // Keeps answers that are present and not both of type None and state Absent, so a
            // meter of type None with any other state stays.
            var configuredMeters = result.Where(item => item.Answer != null && (item.Answer.Type != MeterType.None || item.Answer.State != MeterStatus.Absent)).ToArray();
            // The index list is rebuilt from the kept answers, so it stays aligned position by
            // position with configuredMeters for the parser.
            indexDevice = [.. configuredMeters.Select(item => (ushort)item.IndexDevice)];
            var jsonString = Parsers.CreateJsonFromArraysMetersList(configuredMeters, indexDevice, _devVersion);
            _tableDatas.Clear();
            foreach (var item in jsonString)
            {
                _tableDatas.Add(item);
            }
            _tableDatas.SetExecState(ParameterExecutionState.Succeeded);
        }
        catch (System.TimeoutException el)
        {
            throw new System.TimeoutException(session.Channel?.ConnectionState != ConnectionStates.Connected ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
            _tableDatas.SetExecState(ParameterExecutionState.Failed);
            throw;
        }
    }
    private async Task WriteParameters(IDeviceSession session, CancellationToken cancellationToken)
    {
        var writeparameters = new List<SingleGroupRequest<CEAR_MWDI_PARS47_GR_CONTROL>>();
        // Only rows whose State is Changed are sent; if none changed, the write fails before any
        // exchange.
        var metersList = _tableDatas.OfType<MetersListParameter>().Where(r => r.State == ParameterState.Changed).ToList();
        if (metersList.Count == 0)
        {
            _runtime.LogError(Main.GetString("Errors_NoParameters_Selected"));
            _tableDatas.SetExecState(ParameterExecutionState.Failed);
            throw new ArgumentException(Main.GetString("Errors_NoParameters_Selected"));
        }
        var metersListItems = metersList.OfType<MetersListParameter>().ToArray();
        // Validation runs before any request is built and throws on a missing TCP port or a bad
        // version, so the session is not touched.
        ValidateParams(metersListItems);
        foreach (var meterParam in metersListItems)
        {
            var SciDevNum = meterParam.SerialNumber;
            // Row values are zero-based positions while device fields are offset: abonent number,
            // accounting group and tariff group add 1, and the threshold group takes the enum
            // value at position index+1, so TariffGroup 0 is sent as 1. Status takes the enum
            // value at the row's position in the order Enum.GetValues returns.
            var cEAR_MWDI_PARS47_GR_CONTROL = new CEAR_MWDI_PARS47_GR_CONTROL(
                serial: SciDevNum!,
                type: UserDataHelper.ParseEnumByIndex<MeterType>(meterParam.MeterTypes!.Value),
                version: meterParam.Version!,
                address: meterParam.Address!,
                channelNumber: (byte)meterParam.ChannelNumber!,
                abonentNumber: (ushort)(meterParam.AbonentNumber! + 1),
                state: (MeterStatus)Enum.GetValues(typeof(MeterStatus)).GetValue(meterParam.CurrentStatus!.Value)!,
                eventBottomInit: createEventsFlags(meterParam.Export, meterParam.RequestEvents, meterParam.SendingEvents, meterParam.ReadStatement),
                thresholds: (ThresholdGroup)Enum.GetValues(typeof(ThresholdGroup)).GetValue(meterParam.GroupOfMeasurementPointThreshold!.Value+1)!,
                accountingGroup: (byte)(meterParam.AccountingGroup!+1),
                tariffGroup: (byte)(meterParam.TariffGroup!+1),
                portTCP: (ushort)meterParam.TcpPort!
            );
            // The request index is the first number in the row name minus one, so a name whose
            // first number is 5 addresses index 4.
            var SingleGroupRequest = new SingleGroupRequest<CEAR_MWDI_PARS47_GR_CONTROL>(ExtractNumber(meterParam.Name), cEAR_MWDI_PARS47_GR_CONTROL);
            writeparameters.Add(SingleGroupRequest);
        }
        try
        {
            await session.CallWithSuspendSessionClose(async ct =>
            {
                await session.Invoke("WriteSCIParameters", writeparameters, cancellationToken);
            }, cancellationToken);
            _tableDatas.SetExecStateForWriting(ParameterExecutionState.Succeeded);
        }
        catch (System.TimeoutException el)
        {
            throw new System.TimeoutException(session.Channel?.ConnectionState != ConnectionStates.Connected ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException && ex is not ArgumentException)
        {
            if (_tableDatas.Count > 0)
            {
                _tableDatas.SetExecStateForWriting(ParameterExecutionState.Failed);
            }
            throw;
        }
    }

    /// <summary>
    /// Gathers every problem found, marks the written rows failed and throws one Exception with the
    /// messages joined by "; ".
    /// </summary>
    public void ValidateParams(MetersListParameter[] metersListParameter)
    {
        List<string> _errorMessages = new List<string>();
        // Any row without a TCP port adds a single message, however many rows lack one.
        if (metersListParameter.Any(x => !x.TcpPort.HasValue))
        {
            _errorMessages.Add(Main.GetString("Error_TcpEmptyValue"));
        }

        bool hasVersionError = false;
        foreach (var meterParam in metersListParameter)
        {
            var display = meterParam.Version;
            // An empty or null version is accepted as is.
            if (string.IsNullOrEmpty(display))
            {
                continue;
            }
            var m = VersionRegex.Match(display);
            // Stops at the first bad version because one message covers all rows; for example
            // "1,2" fails the pattern and "99999" fails ushort parsing.
            if (!m.Success || !ushort.TryParse(m.Groups[1].Value, out var major))
            {
                hasVersionError = true;
                break;
            }
            if (m.Groups[2].Success && !ushort.TryParse(m.Groups[2].Value, out var minor))
            {
                hasVersionError = true;
                break;
            }
        }
        if (hasVersionError)
        {
            _errorMessages.Add(Main.GetString("Error_VersionInvalidComma"));
        }
        if (_errorMessages.Count > 0)
        {
            _tableDatas.SetExecStateForWriting(ParameterExecutionState.Failed);
            throw new Exception(string.Join("; ", _errorMessages));
        }
    }

    #endregion
    /// <summary>
    /// Builds the serial-number list box; its handler is an instance method, so selections update
    /// this page's _selectedDevices.
    /// </summary>
    private ParameterValueWithCaption CreateDefaultComboboxSN(string[] sns)
    {
        return new ParameterValueWithCaption()
        {
            Caption = Main.GetString("SelectMdiNumbers"),
            Editor = Editor.CreateCommonListBox(sns),
            Orientation = PanelOrientation.Vertical,
            ValueUpdated = onSlaveComboBoxWithSnValueChanged
        };
    }
    private void onSlaveComboBoxWithSnValueChanged(ParameterValueUpdatedArg rview, ParameterValue parameterValue)
    {
        // A cleared list box gives an empty selection, which a selected read then rejects.
        if (parameterValue.Value == null)
        {
            _selectedDevices = [];
            return;
        }
        // Picked positions are mapped through the stored device list, which is read again from
        // storage on each change.
        var convertResult = Array.ConvertAll((object[])parameterValue.Value, x => (ushort)(int)x);
        var deviceSciValue = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(_serialNumbersSci.GetSnSCI());
        _selectedDevices = GetIndexMainArrayLinq(convertResult, deviceSciValue);
    }
    /// <summary>
    /// Метод для получения данных по индекстам из сохраненных сов, а конкретнее по МДИ номерам приборов учета
    /// </summary>
    public ushort[] GetIndexMainArrayLinq(ushort[] indexes, SimplifiedSciDevice[] items)
    {
        if (indexes == null || items == null)
            return [];
        // Each index is looked up by Index and replaced by its IndexSCI, unmatched ones become 0,
        // and the result is sorted; for indexes [1, 0] with items Index 0 to IndexSCI 0 and Index
        // 1 to IndexSCI 2, the result is [0, 2].
        return indexes
            .Select(index => (ushort)(items.FirstOrDefault(item => item.Index == index)?.IndexSCI ?? 0))
            .OrderBy(x => x)
            .ToArray();
    }
    /// <summary>
    /// Stored form of a meter that has a serial number: Index is its position in the filtered list
    /// and IndexSCI its position in the full exchange result.
    /// </summary>
    public class SimplifiedSciDevice
    {

        public int Index { get; set; }
        public int IndexSCI { get; set; }
        public string Sci { get; set; }
        public string SerialNumber { get; set; }
    }
    /// <summary>
    /// Original positions are captured before filtering, so IndexSCI keeps the device position
    /// while Index is renumbered; for rows A with serial 11, B with none and C with serial 33, the
    /// result is A (0, 0) and C (1, 2).
    /// </summary>
    public SimplifiedSciDevice[] GetDevicesWithSerialNumbers(List<ResultsExchangeSciParameter>? devices)
    {
        if (devices == null)
        {
            return [];
        }

        return devices
            .Select((device, originalIndex) => new { Device = device, OriginalIndex = originalIndex })
            .Where(x => x.Device != null && !string.IsNullOrEmpty(x.Device.SerialNumber))
            .Select((x, newIndex) => new SimplifiedSciDevice
            {
                Index = newIndex,
                IndexSCI = x.OriginalIndex,
                Sci = x.Device.Name,
                SerialNumber = x.Device.SerialNumber,
            })
            .ToArray();
    }
    /// <summary>
    /// Takes the first run of digits in the name and returns it minus one; empty input, no digits
    /// or a run above 65535 throws ArgumentException.
    /// </summary>
    public ushort ExtractNumber(string input)
    {
        if (string.IsNullOrEmpty(input))
            throw new ArgumentException("Input string cannot be null or empty");

        var match = Regex.Match(input, @"\d+");
        if (match.Success && ushort.TryParse(match.Value, out ushort number))
        {
            return (ushort)(number - 1);
        }
        throw new ArgumentException($"No number found in input: {input}");
    }
    /// <summary>
    /// Each checkbox maps to one flag, and the names differ, for example Export sets
    /// EnergyExport. Keep this mapping in step with the columns.
    /// </summary>
    private EventInitiativeBottomFlags createEventsFlags(bool Export, bool RequestEvents, bool SendingEvents, bool ReadStatement)
    {
        // Starts from None so an all-false row sends no flags, and each true checkbox ORs in its
        // one flag.
        var eventsFlags = EventInitiativeBottomFlags.None;
        if (Export)
            eventsFlags |= EventInitiativeBottomFlags.EnergyExport;
        if (RequestEvents)
            eventsFlags |= EventInitiativeBottomFlags.ReadEvents;
        if (SendingEvents)
            eventsFlags |= EventInitiativeBottomFlags.BottomInitiatedEvents;
        if (ReadStatement)
            eventsFlags |= EventInitiativeBottomFlags.ReadStates;

        return eventsFlags;
    }
    public void Dispose()
    {
        mainComboBox.ValueUpdated -= _updatedMainComboBox;
        btnReadSn.Clicked -= _btnReadSnHandler;
        slaveTextBox.ValueUpdated -= _slaveTextBoxHandler;
        slaveComboBox.ValueUpdated -= _slaveComboBoxHandler;
        _serialNumbersSci.SciSerialNumbersChanged -= (sender, e) => { };
    }
}
