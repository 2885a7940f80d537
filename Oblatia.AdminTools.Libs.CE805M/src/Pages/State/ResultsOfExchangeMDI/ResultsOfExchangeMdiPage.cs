/*
 * Shows a table of per-device exchange results and a toolbar for choosing which devices to read.
 * The constructor builds everything through the static createData. Event handlers inside it reach
 * this instance's fields only through Accessor getter/setter pairs, which lets the builder rerun
 * itself to produce fresh page data. The selection handlers keep _selectedDevices current.
 * Exchange streams "DevicesExchangeResult" answers for those devices, or for all configured ones,
 * turns them into rows through Parsers and refills _tableDatas. A ReadAllDevices action instead
 * stores serial numbers through IStorageSerialNumbersSci, whose change event rebuilds the
 * serial-number list box.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using static Oblatia.AdminTools.Libs.CE805M.Helpers.ExchangeHelpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.ResultsOfExchangeMDI;

[AtLibraryKey("AT_STATE_PAGE")]
[AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_RESULT_OF_EXCHANGE_MDI_PAGE", TreeNodesType.OPTIONAL)]
public class ResultsOfExchangeMdiPage : Oblatia.AdminTools.DataModel.Page
{
    /// <summary>
    /// Shared by Exchange, which saves serial-number JSON here, and by
    /// onSlaveComboBoxWithSnValueChanged, which reads that JSON back to map list selections to
    /// device indexes.
    /// </summary>
    private IStorageSerialNumbersSci _serialNumbersSci;
    private CommonDataPageZone<IDrawableWidget> _toolbar;
    /// <summary>
    /// The row collection handed to CommonPageData; Exchange clears and refills this same instance,
    /// so the bound table sees the updates.
    /// </summary>
    private ObservableCollection<Parameter> _tableDatas;
    private List<AtDataColumn> _columns;
    private ParameterValueUpdatedDelegate _updatedMainComboBox;
    private EventHandler _btnReadSnHandler;
    private ParameterValueUpdatedDelegate _slaveTextBoxHandler;
    private ParameterValueUpdatedDelegate _slaveComboBoxHandler;
    private ParameterValueUpdatedDelegate _slaveComboBoxWithSnHandler;
    private readonly Runtime _runtime;
    /// <summary>
    /// Device indexes for a single-selection read, written by the text box, combo box and
    /// serial-number list handlers; null or empty makes Exchange fail with ArgumentException.
    /// </summary>
    private ushort[] _selectedDevices;
    /// <summary>
    /// Sorted labels last built from stored serial numbers, read back when the list box is
    /// recreated.
    /// </summary>
    private string[] _listForComboBoxWithSn;
    private ParameterValueWithCaption mainComboBox;
    private ParameterValueWithCaption slaveTextBox;
    private ParameterValueWithCaption slaveComboBox;
    private ParameterValueWithCaption slaveComboBoxWithSn;
    private AtPushButton btnReadSn;

    /// <summary>
    /// Carries the widgets created inside the static builder out to the constructor, which copies
    /// them into fields; subscriptions is always passed as an empty list.
    /// </summary>
    private record PageConfig(List<IDisposable> subscriptions, 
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

    public ResultsOfExchangeMdiPage(Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci)
    {
        _serialNumbersSci = storageSerialNumbersSci;
        _runtime = runtime;

        // Must exist before createData runs: the builder reads it through the accessor, and a null
        // here would bind the page to a separate empty collection instead.
        _tableDatas = new ObservableCollection<Parameter>();

        
        // The accessors let the static builder's handlers write this page's fields; passing
        // CreateDefaultComboboxSN ties each rebuilt list box to this instance's selection handler.
        Data = createData(
            storageSerialNumbersSci,
            new Accessor<ObservableCollection<Parameter>>(v => this._tableDatas = v,() => _tableDatas),
            new Accessor<ushort[]>(v => _selectedDevices = v, () => _selectedDevices),
            new Accessor<string[]>(v => _listForComboBoxWithSn = v, () => _listForComboBoxWithSn),
            CreateDefaultComboboxSN,
            out var config);
        _toolbar = config.toolbar; 
        _columns = config.columns; 
        mainComboBox = config.mainComboBox;
        slaveTextBox = config.slaveTextBox;
        slaveComboBox = config.slaveComboBox;
        slaveComboBoxWithSn = config.slaveComboBoxWithSn;

        Commands = config.commands;
    }

    /// <summary>
    /// Wraps a setter and a getter over one field so the static builder's closures can use it
    /// without holding the page itself.
    /// </summary>
    private class Accessor<T>(Action<T> setter, Func<T> getter)
    {
        public Action<T> Setter { get; } = setter;
        public Func<T> Getter { get; } = getter;
    }
    /// <summary>
    /// Builds the command list, the 17 columns and the toolbar, and hooks the selection handlers.
    /// It returns CommonPageData with the table, the ReadDevice action, a callback that copies
    /// saved toolbar values, and a factory that calls this method again with the same accessors.
    /// The rerun discards its config, but its new widgets still write through those accessors.
    /// </summary>
    private static CommonPageData createData(
            IStorageSerialNumbersSci storageSerialNumbersSci,
            Accessor<ObservableCollection<Parameter>>? tablesDataAccessor,
            Accessor<ushort[]>? selectedDeviceFieldAccessor,
            Accessor<string[]>? listForComboBoxWithSnAccessor,
            Func<string[], ParameterValueWithCaption> defaultComboboxSNFactory,
            out PageConfig config
        )
    {
        // The button handler sends commands[0], so ReadSNCommand has to stay first in this list.
        var commands = new ObservableCollection<AtCommand>()
        {
            new ReadSNCommand()
        };

        // ValueIndex runs 0 to 16 in display order, so inserting a column means renumbering every
        // column after it.
        List<AtDataColumn> columns =
        [
            new()
            {
                Caption = Main.GetString("Name"),
                ValueIndex = 0,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("SerialNumber"),
                ValueIndex = 1,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("Address"),
                ValueIndex = 2,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("State"),
                ValueIndex = 3,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("DateTime"),
                ValueIndex = 4,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("TimeDivergence"),
                ValueIndex = 5,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("InModem"),
                ValueIndex = 6,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("LastAnswer"),
                ValueIndex = 7,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("IncorrectAnswer"),
                ValueIndex = 8,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("Operation"),
                ValueIndex = 9,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("Failure"),
                ValueIndex = 10,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("ExchangeEfficiency"),
                ValueIndex = 11,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("EffectiveSpeed"),
                ValueIndex = 12,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("CurrentStatus"),
                ValueIndex = 13,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("CommunicationQuality"),
                ValueIndex = 14,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("Repeaters"),
                ValueIndex = 15,
                ColumnType = ColumnType.Common,
            },
            new()
            {
                Caption = Main.GetString("Stability"),
                ValueIndex = 16,
                ColumnType = ColumnType.Common,
            },
        ];

        var toolbar = new CommonDataPageZone<IDrawableWidget>();

        SciChoserCreator.CreateSciChosePanel(out var mainComboBox, out var slaveTextBox, out var slaveComboBox, out var slaveComboBoxWithSn, out var btnReadSn, out var toolbarMainLayout, out var inputWithButtonStackPanel, true);
        // The three alignment flags are combined into a single value.
        toolbarMainLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Left | HorizontalAlignmentType.Center | HorizontalAlignmentType.Right);
        toolbarMainLayout.SetProperty<Margin, Space>(new Space(5, 5, 5, 10));

        // Changing the main mode swaps the visible input and clears the selection to null. A read
        // attempted before a new entry then fails the empty check in Exchange instead of reusing
        // old indexes.
        ParameterValueUpdatedDelegate updatedMainComboBox = (r, v) =>
        {
            SciChoserCreator.SwitchMainComboBox(v, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, inputWithButtonStackPanel);
            selectedDeviceFieldAccessor?.Setter(null);
        };
        mainComboBox.ValueUpdated += updatedMainComboBox;

        // кнопки
        EventHandler btnReadSnHandler = (sender, e) => Main.Send(new RunCommandRequest(commands[0]));
        // Clicking sends a RunCommandRequest for the ReadSNCommand at commands[0].
        btnReadSn.Clicked += btnReadSnHandler;
        btnReadSn.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Bottom);
        btnReadSn.SetProperty<Margin, Space>(new Space(5));


        ParameterValueUpdatedDelegate slaveTextBoxHandler = (sender, e) =>
        {
            // The text is parsed again on every change, and the parser's result is stored as-is,
            // including null.
            var arrIndexDevice = Parsers.ParseTextFieldToSelectedDevice(slaveTextBox.Value?.ToString());
            selectedDeviceFieldAccessor?.Setter(arrIndexDevice);
        };
        slaveTextBox.ValueUpdated += slaveTextBoxHandler;

        ParameterValueUpdatedDelegate slaveComboBoxHandler = (sender, e) =>
        {
            // Values arrive as boxed ints, so each is unboxed as int before narrowing, because
            // unboxing straight to ushort would throw. Values wrap at 65536, so 70000 becomes
            // 4464. A value that is not an array leaves the previous selection in place.
            if (slaveComboBox.Value is object[] objs)
            {
                var indexDevice = Array.ConvertAll(objs, x => (ushort)(int)x);

                // Sorted ascending before storing, so a selection of 7, 2, 5 becomes 2, 5, 7.
                Array.Sort(indexDevice);
                selectedDeviceFieldAccessor?.Setter(indexDevice);
            }
        };
        slaveComboBox.ValueUpdated += slaveComboBoxHandler;

        toolbar.Values.Add(toolbarMainLayout);

        // Rebuilds the serial-number list box whenever stored serial numbers change. The
        // replacements reassign the captured local slaveComboBoxWithSn, not the page field.
        storageSerialNumbersSci.SciSerialNumbersChanged += (sender, e) =>
        {
            string sniSci = storageSerialNumbersSci.GetSnSCI();
            // Storage holding an empty JSON object gets a read-only text placeholder at position 0
            // in place of the list; that placeholder has no ValueUpdated handler.
            if (sniSci == "{}")
            {
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                slaveComboBoxWithSn = new()
                {
                    Caption = Main.GetString("SelectMdiNumbers"),
                    Editor = Editor.CreateCommonTextEditor(),
                    Value = Main.GetString("Message_TheListIsEmpty"),
                    Orientation = PanelOrientation.Vertical,
                    Editable = false,
                };
                slaveComboBoxWithSn.Visible = true;
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
            }
            else
            {
                // Null entries are skipped, and a null deserialization result gives an empty label
                // list.
                var devices = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(sniSci);
                // Each label joins the device's Sci value and serial number with a fixed prefix
                // between them.
                var sns = devices?
                    .Where(device => device != null)
                    .Select(device => $"{device.Sci} СН_{device.SerialNumber}")
                    .ToArray()
                    ?? [];

                // This is a string sort, so a label starting with 10 comes before one starting
                // with 2.
                Array.Sort(sns);
                listForComboBoxWithSnAccessor?.Setter(sns);

                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                // The labels are read back through the accessor so the factory gets the value just
                // stored.
                slaveComboBoxWithSn = defaultComboboxSNFactory(listForComboBoxWithSnAccessor?.Getter() ?? []);
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
            }
        };

        // Each direct child of the main layout gets a 5-unit margin.
        foreach (var child in toolbarMainLayout.Children)
        {
            child.SetProperty<Margin, Space>(new Space(5));
        }

        // The restore callback finds the saved copy of this layout by this Tag.
        toolbarMainLayout.Tag = "MyPageLayout";

        config = new PageConfig(subscriptions: [],
            toolbar: toolbar,
            columns: columns,
            mainComboBox: mainComboBox,
            slaveTextBox: slaveTextBox,
            slaveComboBox: slaveComboBox,
            slaveComboBoxWithSn: slaveComboBoxWithSn,
            btnReadSn: btnReadSn,
            toolbarMainLayout: toolbarMainLayout,
            inputWithButtonStackPanel: inputWithButtonStackPanel,
            commands: commands);

        // The last argument rebuilds page data by running createData again with the same storage,
        // accessors and factory.
        return new CommonPageData(
            toolbar,
            columns,
            tablesDataAccessor?.Getter() ?? [],
            [DeviceActionType.ReadDevice],
            true,
            data =>
            {
                // подсовываем объекты toolbar-а, так как в них хранятся состояния (enable) кнопок
                foreach (var it in toolbar.Values)
                {
                    // A saved widget is used only if both its Tag and its exact runtime type
                    // match; unmatched toolbar entries are left alone.
                    var e = data.Toolbar.Values.FirstOrDefault(x => x.Tag == it.Tag);
                    if (e != null && e.GetType() == it.GetType())
                        ApplyRecursive(e, it); // подсовываем сохраненный объект в панели, но без подписки для него
                }
            },
            () => createData(storageSerialNumbersSci, tablesDataAccessor, selectedDeviceFieldAccessor, listForComboBoxWithSnAccessor, defaultComboboxSNFactory, out _));
    }

    /// <summary>
    /// Walks the widget tree of recElem. Each ParameterValue leaf takes the value from its
    /// counterpart in apply and fires its own ValueUpdated, so handlers attached to recElem
    /// recompute the selection. Layouts pair their children by Tag and recurse. Children without a
    /// match and all other widget kinds are left unchanged.
    /// </summary>
    internal static void ApplyRecursive<T>(T recElem, T apply) where T : IDrawableWidget
    {
        // не трогаем саму панель, только значения
        if (recElem is ParameterValue pvIt)
        {
            if (apply is ParameterValue pvNew)
            {
                pvIt.Value = pvNew.Value;
                // The event is fired with a fresh, empty argument object and the updated leaf.
                pvIt.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), pvIt);
            }
        }
        else if (recElem is ILayout layoutIt)
        {
            // The double cast is needed because T is generic; if apply is not a layout this throws
            // InvalidCastException.
            var layoutNew = (ILayout)(IDrawableWidget)apply;
            foreach (var it in layoutIt.Children)
            {
                var e = layoutNew.Children.FirstOrDefault(x => x.Tag == it.Tag);
                if (e != null)
                    ApplyRecursive(it, e); // подсовываем сохраненный объект в панели, но без подписки для него
            }
        }
    }

    /// <summary>
    /// Carries a fixed command id, is hidden from the command palette, and is reached only through
    /// the read button.
    /// </summary>
    public class ReadSNCommand : AtCommand
    {
        public ReadSNCommand() : base("USPD_READ_SN_CMD")
        {
            ShowInCommandPalette = false;
        }

    }

    /// <summary>
    /// Handles ReadDevice by filling the table and ReadAllDevices by storing serial numbers; any
    /// other action does nothing. Timeouts are rethrown with a message chosen by the channel state.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        var deviceAction = context.DeviceActionType;

        if (deviceAction == DeviceActionType.ReadDevice)
        {
            try
            {
                // Taking a local copy at the start keeps selection changes made during the awaits
                // out of this request.
                ushort[] indexDevice = _selectedDevices;

                // Matches only when Value is a boxed int equal to ReadAll; any other value takes
                // the selected-devices path.
                if (mainComboBox.Value is (int)InputTypes.ReadAll)
                {
                    await ReadFromAllConfiguredMeters(session, cancellationToken);
                }
                else
                {
                    // Logs, marks the table Error and throws; ArgumentException is excluded from
                    // the general catch below, so it is not logged twice.
                    if (indexDevice is null || indexDevice.Length == 0)
                    {
                        _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                        _tableDatas.SetExecState(ParameterExecutionState.Error);
                        throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersSci"));
                    }
                    var result = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();
                    // The ct given to the callback is unused; the outer cancellationToken goes to
                    // the streaming call instead.
                    await session.CallWithSuspendSessionClose(async ct =>
                    {
                        await foreach (var intermediateResult in session
                            .Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>(
                                "DevicesExchangeResult", indexDevice, cancellationToken))
                        {
                            // Group answers are collected in arrival order and converted only
                            // after the stream ends.
                            result.Add(intermediateResult);
                        }
                    }, cancellationToken);

                    // The parser gets both the answers and the requested indexes; a null result
                    // makes the loop below throw, which the general catch then logs and marks as
                    // Error.
                    var deserialized = JsonSerializer.Deserialize<List<ResultsExchangeSciParameter>>(Parsers.CreateJsonFromArraysResultsExchangeMdi(result.ToArray(), indexDevice));
                    // Cleared and refilled in place rather than replaced, so the collection bound
                    // to the page stays the same instance.
                    _tableDatas.Clear();
                    foreach (var item in deserialized)
                    {
                        _tableDatas.Add(item);
                    }
                    _tableDatas.SetExecState(ParameterExecutionState.Ok);
                }
            }
            catch (TimeoutException)
            {
                // A connected channel is reported as "device not responding". Any other state,
                // including a missing channel, is reported as "connection not established".
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception e) when (e is not OperationCanceledException && e is not ArgumentException)
            {
                // Marks the table Error and rethrows the original exception; cancellation and
                // ArgumentException skip this step.
                _runtime.LogInfo(Main.GetString("Errors_ErrorReadingResultsExchangeSci"));
                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw;
            }
        }
        else if (deviceAction == DeviceActionType.ReadAllDevices)
        {
            ushort[] indexArray;
            try
            {
                // The stored state must be an integer string; otherwise int.Parse throws
                // FormatException, which is logged and rethrown.
                string value = await session.ReadState("ST_LAST_CONFIGURED_METER", cancellationToken);
                int indexDeviceToRead = int.Parse(value);
                // A value of 3 gives indexes 0, 1, 2; values of 0 or above 4000 throw
                // ArgumentOutOfRangeException and are logged the same way.
                indexArray = CreateRangeArrayLinq(indexDeviceToRead);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                _runtime.LogError(Main.GetString("Errors_ErrorReadingLastConfiguredMeter"));
                throw;
            }

            try
            {
                var result = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();
                await session.CallWithSuspendSessionClose(async ct =>
                {
                    await foreach (var intermediateResult in session
                        .Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>(
                            "DevicesExchangeResult", indexArray, cancellationToken))
                    {
                        result.Add(intermediateResult);
                    }
                }, cancellationToken);

                // These rows are not shown in the table. They are reduced to devices with serial
                // numbers, and the saved JSON replaces what the list box and
                // onSlaveComboBoxWithSnValueChanged read.
                var SerialNumber = ExchangeHelpers.GetDevicesWithSerialNumbers(JsonSerializer.Deserialize<List<ResultsExchangeSciParameter>>(Parsers.CreateJsonFromArraysResultsExchangeMdi(result.ToArray(), indexArray)));
                _serialNumbersSci.SaveSnSCI(JsonSerializer.Serialize(SerialNumber));
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                _runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
                throw;
            }
        }
    }

    /// <summary>
    /// Reads results for every index from GetMeterIndexFromAllConfiguredDevices and fills the
    /// table. A null or empty index list returns without touching the rows or their state.
    /// </summary>
    private async Task ReadFromAllConfiguredMeters(IDeviceSession session, CancellationToken cancellationToken)
    {
        var indexDeviceToRead = await ExchangeHelpers.GetMeterIndexFromAllConfiguredDevices(session, _runtime, cancellationToken);
        if (indexDeviceToRead == null || indexDeviceToRead.Length == 0)
        {
            return;
        }
        try
        {
            var intermediateResult = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();
           await session.CallWithSuspendSessionClose(async ct =>
            {
                await foreach (var intermediateAnswer in session
                    .Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>(
                        "DevicesExchangeResult", indexDeviceToRead, cancellationToken))
                {
                    intermediateResult.Add(intermediateAnswer);
                }
            }, cancellationToken);

            var deserialized = JsonSerializer.Deserialize<List<ResultsExchangeSciParameter>>(Parsers.CreateJsonFromArraysResultsExchangeMdi(intermediateResult.ToArray(), indexDeviceToRead));
            _tableDatas.Clear();
            foreach (var item in deserialized)
            {
                _tableDatas.Add(item);
            }
            _tableDatas.SetExecState(ParameterExecutionState.Ok);
        }
        catch (TimeoutException)
        {
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
            _tableDatas.SetExecState(ParameterExecutionState.Error);
            throw;
        }
    }

    /// <summary>
    /// Builds a list box over the given labels; assigning ValueUpdated, rather than adding to it,
    /// makes this page's handler the only subscriber.
    /// </summary>
    private ParameterValueWithCaption CreateDefaultComboboxSN(string[] sns)
    {
        return new()
        {
            Caption = Main.GetString("SelectMdiNumbers"),
            Editor = Editor.CreateCommonListBox(sns),
            Orientation = PanelOrientation.Vertical,
            ValueUpdated = onSlaveComboBoxWithSnValueChanged
        };
    }
    /// <summary>
    /// Converts list-box selections into device indexes through the stored serial-number JSON,
    /// which is re-read on every change.
    /// </summary>
    private void onSlaveComboBoxWithSnValueChanged(ParameterValueUpdatedArg rview, ParameterValue parameterValue)
    {
        if (parameterValue.Value is null)
        {
            // Clearing sets an empty array rather than null; Exchange rejects both the same way.
            _selectedDevices = [];
            return;
        }
        // The value is cast straight to object[] of boxed ints, so any other shape throws here.
        var indexDevice = Array.ConvertAll((object[])parameterValue.Value, x => (ushort)(int)x);
        var serialsNumberMeters = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(_serialNumbersSci.GetSnSCI());
        _selectedDevices = GetIndexMainArrayLinq(indexDevice, serialsNumberMeters);
    }
    /// <summary>
    /// Maps each selected Index to the IndexSCI of the first stored device with that Index; an
    /// index with no match becomes 0, and the result is sorted. Indexes 1, 3 with devices Index 1
    /// to IndexSCI 12 and Index 2 to 5 give 0, 12. A null input gives an empty array.
    /// </summary>
    public ushort[] GetIndexMainArrayLinq(ushort[] indexes, SimplifiedSciDevice[] items)
    {
        if (indexes == null || items == null)
            return [];

        return indexes
            .Select(index => (ushort)(items.FirstOrDefault(item => item.Index == index)?.IndexSCI ?? 0))
            .OrderBy(x => x)
            .ToArray();
    }
    /// <summary>
    /// Returns the indexes 0 to inputNumber - 1, so 4000 gives 0 to 3999; anything outside 1 to
    /// 4000 throws.
    /// </summary>
    public static ushort[] CreateRangeArrayLinq(int inputNumber)
    {
        if (inputNumber < 1 || inputNumber > 4000)
            throw new ArgumentOutOfRangeException(nameof(inputNumber), "Input must be between 1 and 4000");

        return Enumerable.Range(0, inputNumber).Select(x => (ushort)x).ToArray();
    }

    /// <summary>
    /// Removes the delegates held in the handler fields from the matching widget events and from
    /// the storage event.
    /// </summary>
    public void Dispose()
    {
        mainComboBox.ValueUpdated -= _updatedMainComboBox;
        btnReadSn.Clicked -= _btnReadSnHandler;
        slaveTextBox.ValueUpdated -= _slaveTextBoxHandler;
        slaveComboBox.ValueUpdated -= _slaveComboBoxHandler;
        slaveComboBoxWithSn.ValueUpdated -= _slaveComboBoxWithSnHandler;
        _serialNumbersSci.SciSerialNumbersChanged -= new System.EventHandler((sender, e) => { }); // неявные делегаты без reference на объект подписчик не могут удалиться возвращаем пустышку
    }
}
