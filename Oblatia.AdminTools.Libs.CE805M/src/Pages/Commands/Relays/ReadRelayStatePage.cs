/*
 * Builds a page that reads load-relay state from meters chosen in a toolbar and shows the answers
 * in a three-column table. The constructor calls the static createData, which builds the toolbar
 * widgets and wires their events so that selections are written into the page's fields through
 * Accessor getter/setter pairs. createData returns both the CommonPageData and a PageConfig, from
 * which the constructor takes its widget references and commands. On a Read action, Exchange takes
 * the device indices from those fields, or from all configured devices when the main combo box
 * holds 3, invokes the relay-state request on the session and refills the shared table collection.
 * On a Refresh action it reloads the serial-number list, and the storage's change event then
 * rebuilds the serial-number list box in place.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays.ReadRelayState;
using static Oblatia.AdminTools.Libs.CE805M.Helpers.ExchangeHelpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays;

[AtLibraryKey("AT_READ_RELAY_STATE_PAGE")]
[AtNode("AT_LIB_NODE_COMMANDS/AT_LIB_NODE_RELAYS/1AT_LIB_NODE_READ_RELAY_STATE_PAGE", TreeNodesType.True)]
public class ReadRelayStatePage : Page
{
    /// <summary>
    /// Bundles the widgets and commands that createData builds. Its positional order must match the
    /// deconstruction in the constructor, where discards skip subscriptions, btnReadSn and the two
    /// layouts.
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
        ObservableCollection<AtCommand> commands
    );
    private IStorageSerialNumbersSci _serialNumbersSci;
    private CommonDataPageZone<IDrawableWidget> _toolbar;
    private ObservableCollection<Parameter> _tableDatas;
    private List<AtDataColumn> _columns;
    private readonly Runtime _runtime;
    /// <summary>
    /// Device indices used by a Read. The selection handlers set it through an accessor, and a
    /// change of the main combo box resets it to null.
    /// </summary>
    private ushort[] _selectedDevices;
    /// <summary>
    /// Sorted display strings for the serial-number list box, written by the storage change
    /// handler.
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
    private ParameterValueUpdatedDelegate _updatedMainComboBox;
    private EventHandler _btnReadSnHandler;
    private ParameterValueUpdatedDelegate _slaveTextBoxHandler;
    private ParameterValueUpdatedDelegate _slaveComboBoxHandler;
    /// <summary>
    /// The accessors close over this instance's fields, so the handlers built inside the static
    /// createData write straight into _tableDatas, _selectedDevices and _listForComboBoxWithSn.
    /// Only Item1 becomes Data; the out config supplies the widget references.
    /// </summary>
    public ReadRelayStatePage(Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci)
    {
        _serialNumbersSci = storageSerialNumbersSci;
        _runtime = runtime;
        _tableDatas = new ObservableCollection<Parameter>();
        Data = createData(
            storageSerialNumbersSci: storageSerialNumbersSci,
            tablesDataAccessor: new Accessor<ObservableCollection<Parameter>>(val => _tableDatas = val, () => _tableDatas),
            selectedDeviceFieldAccessor: new Accessor<ushort[]>(val => _selectedDevices = val, () => _selectedDevices),
            listForComboBoxWithSnAccessor: new Accessor<string[]>(val => _listForComboBoxWithSn = val, () => _listForComboBoxWithSn),
            defaultComboboxSNFactory: CreateDefaultComboboxSN,
            config: out var config
        ).Item1;
        (
            _,
            _toolbar,
            _columns,
            mainComboBox,
            slaveTextBox,
            slaveComboBox,
            slaveComboBoxWithSn,
            _,
            _,
            _,
            Commands
        ) = config;
    }
    /// <summary>
    /// Static so that the factory lambda at the end can call it again with the same accessors. Each
    /// such call builds a new set of widgets and handlers and discards the new config, while the
    /// accessors still point at the same page instance.
    /// </summary>
    private static (CommonPageData, PageConfig) createData(IStorageSerialNumbersSci storageSerialNumbersSci, Accessor<ObservableCollection<Parameter>> tablesDataAccessor, Accessor<ushort[]> selectedDeviceFieldAccessor, Accessor<string[]> listForComboBoxWithSnAccessor, Func<string[], ParameterValueWithCaption> defaultComboboxSNFactory, out PageConfig config)
    {
        // The read button handler below sends commands[0], so ReadSNCommand must stay first.
        ObservableCollection<AtCommand> commands = [new ReadSNCommand()];
        // ValueIndex selects the position in each row's values: 0 is the name, 1 the state, 2 the
        // date and time.
        List<AtDataColumn> columns =
        [
            new()
            {
                Caption = Main.GetString("Name"),
                ValueIndex = 0
            },
            new()
            {
                Caption = Main.GetString("State"),
                ValueIndex = 1
            },
            new()
            {
                Caption = Main.GetString("DateTime"),
                ValueIndex = 2
            }
        ];
        var toolbar = new CommonDataPageZone<IDrawableWidget>();

        SciChoserCreator.CreateSciChosePanel(out var mainComboBox, out var slaveTextBox, out var slaveComboBox, out var slaveComboBoxWithSn, out var btnReadSn, out var toolbarMainLayout, out var inputWithButtonStackPanel, true);

        toolbarMainLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.FillRelativeToContentLayoutMask);
        toolbarMainLayout.SetProperty<Margin, Space>(new Space(5, 5, 5, 10));

        // Switching the mode swaps which input is shown and resets the selection to null, so
        // indices picked in another mode are not reused. Exchange then throws unless the mode is
        // 3.
        ParameterValueUpdatedDelegate mainComboBoxHandler = (r, v) =>
        {
            SciChoserCreator.SwitchMainComboBox(v, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, inputWithButtonStackPanel);
            selectedDeviceFieldAccessor?.Setter(null);
        };

        mainComboBox.ValueUpdated += mainComboBoxHandler;

        // Sends the serial-number command through Main.Send instead of running Exchange directly.
        EventHandler btnReadSnHandler = (_, _) => Main.Send(new RunCommandRequest(commands[0]));
        btnReadSn.Clicked += btnReadSnHandler;

        btnReadSn.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.CenterMask);
        btnReadSn.SetProperty<Margin, Space>((Space)5);

        // Parses the typed text into indices and stores the parser's result as is, including null.
        ParameterValueUpdatedDelegate sliveTextBoxHandler = (_, _) =>
        {
            var text = slaveTextBox.Value?.ToString();
            var selectedDevice = Parsers.ParseTextFieldToSelectedDevice(text);
            selectedDeviceFieldAccessor?.Setter(selectedDevice);
        };
        slaveTextBox.ValueUpdated += sliveTextBoxHandler;

        ParameterValueUpdatedDelegate slaveComboBoxHandler = (_, _) =>
        {
            // Value is expected as an object[] of boxed ints, since unboxing another type with
            // (int) throws InvalidCastException. If Value is not an object[], the previous
            // selection stays. The result is sorted ascending, e.g. {5, 2, 9} gives [2, 5, 9].
            if (slaveComboBox.Value is object[] selectedIndices)
            {
                var selectedDevice = Array.ConvertAll(selectedIndices, x => (ushort)(int)x);
                Array.Sort(selectedDevice);
                selectedDeviceFieldAccessor?.Setter(selectedDevice);
            }
        };

        slaveComboBox.ValueUpdated += slaveComboBoxHandler;

        toolbar.Values.Add(toolbarMainLayout);

        storageSerialNumbersSci.SciSerialNumbersChanged += (sender, e) =>
        {
            var sciString = storageSerialNumbersSci.GetSnSCI();

            // An empty JSON object string means no devices are stored. In that case the list box
            // is replaced by a read-only text box showing the empty-list message, inserted at
            // index 0 so it stays first in the panel.
            if (sciString == "{}")
            {
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);

                var emptyBox = new ParameterValueWithCaption
                {
                    Caption = Main.GetString("SelectMdiNumbers"),
                    Editor = Editor.CreateCommonTextEditor(),
                    Value = Main.GetString("Message_TheListIsEmpty"),
                    Orientation = PanelOrientation.Horizontal,
                    Editable = false
                };

                // Reassigns the captured local, so the next event removes whichever widget was
                // inserted last.
                slaveComboBoxWithSn = emptyBox;

                slaveComboBoxWithSn.Visible = true;
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
                return;
            }

            // Otherwise the string is read as an array of SimplifiedSciDevice, null entries are
            // dropped and each device is formatted as its Sci, a fixed marker and its serial
            // number. For example, Sci 3 and serial 1234 give "3 СН_1234".
            var devices = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(sciString);
            var formattedStrings = devices?
                .Where(device => device != null)
                .Select(device => device.Sci + " СН_" + device.SerialNumber)
                .ToArray()
                ?? Array.Empty<string>();

            // Sorted as strings, so "10 ..." comes before "2 ...". The list positions the user
            // picks refer to this sorted order.
            Array.Sort(formattedStrings);
            listForComboBoxWithSnAccessor?.Setter(formattedStrings);

            inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);

            // The factory is CreateDefaultComboboxSN, whose handler maps the picked positions back
            // to device indices.
            slaveComboBoxWithSn = defaultComboboxSNFactory(listForComboBoxWithSnAccessor?.Getter() ?? Array.Empty<string>());

            inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
        };

        // Sets a margin of 5 on direct children only; nested widgets keep their own margins.
        foreach (IDrawableWidget elem in toolbarMainLayout.Children)
        {
            elem.SetProperty<Margin, Space>((Space)5);
        }

        // The copy callback matches widgets by Tag, so this tag lets the layout be found in
        // another toolbar.
        toolbarMainLayout.Tag = "MyPageLayout";

        config = new PageConfig(
            [],
            toolbar,
            columns,
            mainComboBox, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, btnReadSn, toolbarMainLayout, inputWithButtonStackPanel,
            commands
        );

        // Passes the same collection that Exchange clears and refills, so the displayed table
        // updates in place. Read is the only action listed.
        return (
            new CommonPageData(
                toolbar,
                columns,
                tablesDataAccessor?.Getter() ?? [],
                [DeviceActionType.Read],
                false,
                data =>
                {
                    foreach (var it in toolbar.Values)
                    {
                        // Pairs each top-level widget with one in the other toolbar that has an
                        // equal Tag and the same runtime type; widgets without such a pair are
                        // skipped.
                        var elem = data.Toolbar.Values.FirstOrDefault(x => x.Tag == it.Tag);
                        if (elem is not null && elem.GetType() == it.GetType())
                        {
                            ApplyValues(elem, it);
                        }
                    }
                },
                () => createData(storageSerialNumbersSci, tablesDataAccessor, selectedDeviceFieldAccessor, listForComboBoxWithSnAccessor, defaultComboboxSNFactory, out _).Item1
            ),
            config
        );
    }

    /// <summary>
    /// Recursively copies values from apply into recElem. For a ParameterValue leaf, ValueUpdated
    /// is raised by hand after the copy so the selection handlers run again and refresh
    /// _selectedDevices. A leaf whose counterpart is not a ParameterValue is left unchanged.
    /// </summary>
    internal static void ApplyValues<T>(T recElem, T apply) where T : IDrawableWidget
    {
        if (recElem is ParameterValue val)
        {
            if (apply is ParameterValue importValue)
            {
                val.Value = importValue.Value;
                val.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), val);
            }
            return;
        }
        if (recElem is not ILayout elem)
            return;

        // At this point apply must also be an ILayout, because the cast throws otherwise. Children
        // of recElem with no tag match in apply are skipped.
        var localLayout = (ILayout)apply;
        foreach (var it in elem.Children)
        {
            var find = localLayout.Children.FirstOrDefault(x => x.Tag == it.Tag);
            if (find is not null)
            {
                ApplyValues(it, find);
            }
        }
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        if (context.DeviceActionType == DeviceActionType.Read)
        {

            // Value must be a boxed int for this unboxing; 3 selects reading every configured
            // meter.
            if ((int)mainComboBox.Value == 3)
            {
                await ReadFromAllConfiguredMeters(session, cancellationToken);
                return;
            }
            var indexDevice = _selectedDevices;
            // A null or empty selection is logged and thrown as an ArgumentException before any
            // exchange.
            if (indexDevice is null || indexDevice.Length == 0)
            {
                _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersSci"));
            }

            var result = new List<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>();
            try
            {
                // Streams the relay-state request by command name with the indices and
                // RelayType.LoadRelay, appending each GroupAnswer as it arrives.
                await SessionWrapper.CallWithSuspendSessionClose(
                    session,
                    async ct =>
                    {
                        await foreach (var group in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>>(
                            "CEAC_R_MWDI_RELAY_ST_EX",
                            indexDevice,
                            RelayType.LoadRelay,
                            cancellationToken
                        ))
                        {
                            result.Add(group);
                        }
                    },
                    cancellationToken
                );
                // Converts the answers and the index array to JSON and back into rows. The table
                // is cleared only after the whole exchange has succeeded, so a failed read keeps
                // the previous rows.
                var list = JsonSerializer.Deserialize<List<ReadRelayStateParameter>>(
                    Parsers.CreateJsonFromArraysReadRelayState(result.ToArray(), indexDevice)
                );

                _tableDatas.Clear();
                foreach (var item in list)
                {
                    _tableDatas.Add(item);
                }
                _tableDatas.SetExecState(ParameterExecutionState.Success);
            }
            catch (TimeoutException)
            {
                // The message depends on the channel state: a connected channel means the device
                // did not answer, while any other state, including a null channel, means no
                // connection.
                throw new TimeoutException(
                    session.Channel?.ConnectionState == ConnectionStates.Connect
                        ? Main.GetString("Error_DeviceNotResponding")
                        : Main.GetString("Error_ConnectionNotEstablished")
                );
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _runtime.LogInfo(Main.GetString("Errors_ErrorReadingResultsExchangeSci"));
                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw;
            }
        }
        // Checked independently of the Read branch; this branch reloads the serial-number storage
        // from the session.
        if (context.DeviceActionType == DeviceActionType.Refresh)
        {
            await ExchangeHelpers.PreparingSerialNubmersList(session, cancellationToken, _runtime, _serialNumbersSci);
        }

        async Task ReadFromAllConfiguredMeters(IDeviceSession session, CancellationToken cancellationToken)
        {
            // If no configured devices are found, this returns without an error and leaves the
            // table untouched.
            var indexDeviceToRead = await ExchangeHelpers.GetMeterIndexFromAllConfiguredDevices(session, _runtime, cancellationToken);

            if (indexDeviceToRead == null || indexDeviceToRead.Length == 0)
            {
                return;
            }

            try
            {
                var intermediateResult = new List<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>();
                await SessionWrapper.CallWithSuspendSessionClose(
                    session,
                    async ct =>
                    {
                        await foreach (var group in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>>(
                            "CEAC_R_MWDI_RELAY_ST_EX",
                            indexDeviceToRead,
                            RelayType.LoadRelay,
                            ct
                        ))
                        {
                            intermediateResult.Add(group);
                        }
                    },
                    cancellationToken
                );

                var modelResult = JsonSerializer.Deserialize<List<ReadRelayStateParameter>>(Parsers.CreateJsonFromArraysReadRelayState(intermediateResult.ToArray(), indexDeviceToRead));

                _tableDatas.Clear();

                foreach (var item in modelResult)
                {
                    _tableDatas.Add(item);
                }
                _tableDatas.SetExecState(ParameterExecutionState.Success);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(
                    session.Channel?.ConnectionState == ConnectionStates.Connect
                        ? Main.GetString("Error_DeviceNotResponding")
                        : Main.GetString("Error_ConnectionNotEstablished")
                );
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));

                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw;
            }
        }

    }

    /// <summary>
    /// An instance method, so the list box's handler can write _selectedDevices directly.
    /// </summary>
    private ParameterValueWithCaption CreateDefaultComboboxSN(string[] sns) =>
        new()
        {
            Caption = Main.GetString("SelectMdiNumbers"),
            Editor = Editor.CreateCommonListBox(sns),
            ValueUpdated = onSlaveComboBoxWithSnValueChanged,
            Orientation = PanelOrientation.Horizontal,
        };

    private void onSlaveComboBoxWithSnValueChanged(ParameterValueUpdatedArg rview, ParameterValue parameterValue)
    {
        // A cleared list stores an empty array rather than null; Exchange rejects both.
        if (parameterValue.Value == null)
        {
            _selectedDevices = [];
            return;
        }

        // Casts the picked list positions, then re-reads the full device array from storage to
        // translate them.
        var selectedListIndexSci = Array.ConvertAll((object[])parameterValue.Value, x => (ushort)(int)x);

        var fullDeviceList = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(_serialNumbersSci.GetSnSCI());

        _selectedDevices = GetIndexMainArrayLinq(selectedListIndexSci, fullDeviceList);
    }


    /// <summary>
    /// For each entry in indexes, finds the device whose Index equals it and takes its IndexSCI,
    /// using 0 when there is no match. Duplicates are kept and the result is sorted ascending. For
    /// example, indexes [1, 0] with devices (Index 0, IndexSCI 7) and (Index 1, IndexSCI 4) give
    /// [4, 7]. A null argument gives an empty array.
    /// </summary>
    public ushort[] GetIndexMainArrayLinq(ushort[] indexes, SimplifiedSciDevice[] items)
    {
        if (indexes == null || items == null) return Array.Empty<ushort>();

        return indexes
            .Select(index => (ushort)(items.FirstOrDefault(item => item.Index == index)?.IndexSCI ?? 0))
            .OrderBy(x => x)
            .ToArray();
    }

    /// <summary>
    /// Removes the delegates held in the handler fields from the corresponding widget events.
    /// </summary>
    public void Dispose()
    {
        mainComboBox.ValueUpdated -= _updatedMainComboBox;
        btnReadSn.Clicked -= _btnReadSnHandler;
        slaveTextBox.ValueUpdated -= _slaveTextBoxHandler;
        slaveComboBox.ValueUpdated -= _slaveComboBoxHandler;

        _serialNumbersSci.SciSerialNumbersChanged -= (sender, e) => { };
    }
    /// <summary>
    /// Представляет команду для чтения серийного номера.
    /// </summary>
    public class ReadSNCommand : AtCommand
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ReadSNCommand.
        /// </summary>
        public ReadSNCommand() : base("USPD_READ_SN_CMD")
        {
            // Kept out of the command palette; it runs only when sent, as by the read button.
            ShowInCommandPalette = false;
        }
    }

    /// <summary>
    /// Pairs a getter and a setter delegate so the static createData can read and write an instance
    /// field.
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
}
