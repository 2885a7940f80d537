/*
 * Builds a page for reading and writing meter access passwords. It has a toolbar for choosing
 * target meters, a four-column table of password rows, and exchanges with a device session. A
 * static builder creates the toolbar widgets and wires their events. Those events write the chosen
 * device indices and the serial-number list back into instance fields through getter/setter
 * wrappers, so the same wiring still works when the page data is rebuilt. Exchange dispatches on
 * the action type: reads refill the shared table in place, writes send the selected rows after a
 * confirmation check, and state updates refresh the serial-number store. A read needs a selection
 * set by the toolbar events first, unless the main combo box is in mode 3.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using static Oblatia.AdminTools.Libs.CE805M.Helpers.ExchangeHelpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Meters.AccessPasswordsPage;

/// <summary>
/// Registers the page under a library key and a parameter-group tree node, so it is found by those
/// keys rather than constructed directly.
/// </summary>
[AtLibraryKey("AT_ACCESS_PASSWORDS_PAGE")]
[AtNode("AT_LIB_NODE_METERS/AT_LIB_NODE_ACCESS_PASSWORDS_PAGE", TreeNodesType.ParameterGroup)]
public class AccessPasswordsPage : Page
{
    /// <summary>
    /// Serial-number store, used to build the serial-number list, to map list picks to device
    /// indices, and to refresh on UpdateState.
    /// </summary>
    private IStorageSerialNumbersSci _serialNumbersSci;
    private CommonDataPageZone<IDrawableWidget> _toolbar;
    /// <summary>
    /// Table rows bound to the page data; reads clear and refill this same instance rather than
    /// replacing it, so the bound view keeps seeing changes.
    /// </summary>
    private ObservableCollection<Parameter> _tableDatas;
    private List<AtDataColumn> _columns;

    ParameterValueUpdatedDelegate? _updatedMainComboBox;
    EventHandler? _btnReadSnHandler;
    ParameterValueUpdatedDelegate? _slaveTextBoxHandler;
    ParameterValueUpdatedDelegate? _slaveComboBoxHandler;
    private readonly Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;

    /// <summary>
    /// Device indices chosen in the toolbar; the text box and combo box handlers set it, a change
    /// of the main combo box resets it to null, and reads reject it when null or empty.
    /// </summary>
    ushort[] _selectedDevices;
    /// <summary>
    /// Display strings for the serial-number list, sorted, set by the store-changed handler through
    /// its accessor.
    /// </summary>
    private string[]? _listForComboBoxWithSn;
    private ParameterValueWithCaption mainComboBox;
    private ParameterValueWithCaption slaveTextBox;
    private ParameterValueWithCaption slaveComboBox;
    private ParameterValueWithCaption slaveComboBoxWithSn;
    private ParameterValueWithCaption testTextBox;
    private AtPushButton btnReadSn;
    private AtStackPanel toolbarMainLayout;
    private AtStackPanel inputWithButtonStackPanel;

    /// <summary>
    /// Command whose key the read-serial-numbers button sends through Main.Send; it is hidden from
    /// the command palette so it only runs from the button.
    /// </summary>
    public class ReadSNCommand : AtCommand
    {
        public ReadSNCommand() : base("USPD_READ_SN_CMD")
        {
            ShowInCommandPalette = false;
        }
    }

    public AccessPasswordsPage(Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci)
    {
        _serialNumbersSci = storageSerialNumbersSci;
        _runtime = runtime;

        // Must run before createData, because createData reads the table through its getter; if it
        // were still null, the page data would get a separate empty collection that reads never
        // fill.
        _tableDatas = new ObservableCollection<Parameter>();

        // The accessors close over this instance's fields, so handlers built inside the static
        // createData, and any later recreate call, write selections straight into this page.
        Data = createData(storageSerialNumbersSci,
            new Accessor<ObservableCollection<Parameter>>(val =>
            {
                _tableDatas = val;
            },
            () => _tableDatas),
            new Accessor<ushort[]>(val =>
            {
                _selectedDevices = val;
            },
            () => _selectedDevices),
            new Accessor<string[]>(val =>
            {
                _listForComboBoxWithSn = val;
            },
            () => _listForComboBoxWithSn),
            defaultComboboxSNFactory: CreateDefaultComboboxSN,
            out PageConfig config);

        _toolbar = config.toolbar;
        _columns = config.columns;
        mainComboBox = config.mainComboBox;
        slaveTextBox = config.slaveTextBox;
        slaveComboBox = config.slaveComboBox;
        slaveComboBoxWithSn = config.slaveComboBoxWithSn;

        // The commands collection is shared with the button handler, which sends commands[0], the
        // ReadSNCommand.
        Commands = config.commands;
    }

    /// <summary>
    /// Builds the toolbar, columns and event wiring, returning page data plus, through config, the
    /// widgets the constructor keeps. It is static and reaches page state only through the
    /// accessors, which lets recreate rebuild everything against the same instance.
    /// </summary>
    private static CommonPageData createData(IStorageSerialNumbersSci storageSerialNumbersSci,
          Accessor<ObservableCollection<Parameter>>? tablesDataAccessor,
          Accessor<ushort[]>? selectedDeviceFieldAccessor,
          Accessor<string[]>? listForComboBoxWithSnAccessor,
          Func<string[], ParameterValueWithCaption> defaultComboboxSNFactory,
          out PageConfig config)
    {
        var commands =
        new ObservableCollection<AtCommand>
        {
            new ReadSNCommand()
        };

        List<IDisposable> subscriptions = new();
        // ValueIndex 0 to 3 pick the name, password type, password and confirmation values of each
        // row.
        List<AtDataColumn> columns =
        [
            new AtDataColumn {Caption = Main.GetString("Name"), ValueIndex = 0 },
            new AtDataColumn {Caption = Main.GetString("PasswordType"), ValueIndex = 1 },
            new AtDataColumn {Caption = Main.GetString("Password"), ValueIndex = 2 },
            new AtDataColumn {Caption = Main.GetString("PasswordConfirm"), ValueIndex = 3 },
        ];

        CommonDataPageZone<IDrawableWidget> toolbar = new();
        SciChoserCreator.CreateSciChosePanel(out var
                                             mainComboBox,
                                             out var slaveTextBox,
                                             out var slaveComboBox,
                                             out var slaveComboBoxWithSn,
                                             out var btnReadSn,
                                             out var toolbarMainLayout,
                                             out var inputWithButtonStackPanel,
                                             true);

        // The top layout stretches horizontally, with a 10-unit bottom margin separating it from
        // the table.
        toolbarMainLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Stretch);
        toolbarMainLayout.SetProperty<Margin, Space>(new Space(5, 5, 5, 10));

        // Switching the main combo box changes which selection input is shown and clears the
        // selection to null, so a read after switching fails until the user picks devices again.
        ParameterValueUpdatedDelegate? changedTypeOfResive = (r, v) =>
        {
            SciChoserCreator.SwitchMainComboBox(v, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, inputWithButtonStackPanel);
            selectedDeviceFieldAccessor?.Setter(null);
        };
        mainComboBox.ValueUpdated += changedTypeOfResive;

        // The button does not read serial numbers itself; it asks Main to run the ReadSNCommand.
        EventHandler handlerBtnReadSnOnClicked = (sender, e) =>
        {
            Main.Send(new RunCommandRequest(commands[0]));
        };
        btnReadSn.Clicked += handlerBtnReadSnOnClicked;


        btnReadSn.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
        btnReadSn.SetProperty<Margin, Space>((Space)5);

        // Text input is parsed into device indices on every value update, replacing the previous
        // selection.
        ParameterValueUpdatedDelegate? handlerTextBoxOnValueUpdated = (sender, e) =>
        {
            ushort[] result = Parsers.ParseTextFieldToSelectedDevice(slaveTextBox.Value?.ToString());
            selectedDeviceFieldAccessor?.Setter(result);
        };
        slaveTextBox.ValueUpdated += handlerTextBoxOnValueUpdated;

        // The list editor yields boxed ints; each is unboxed as int, then narrowed to ushort, and
        // the result is sorted ascending, for example {4, 1} gives [1, 4]. A value that is not an
        // object array leaves the selection unchanged.
        ParameterValueUpdatedDelegate? handlerComboBoxOnValueUpdated = (sender, e) =>
        {
            if (slaveComboBox.Value is object[] array)
            {
                ushort[] ushortArray = Array.ConvertAll(array, x => (ushort)(int)x);
                Array.Sort(ushortArray);
                selectedDeviceFieldAccessor?.Setter(ushortArray);
            }
        };
        slaveComboBox.ValueUpdated += handlerComboBoxOnValueUpdated;

        toolbar.Values.Add(toolbarMainLayout);

        // Rebuilds the serial-number input whenever the store reports a change. The old widget is
        // removed and the new one inserted at position 0 of the input panel, so it keeps its place
        // ahead of the other children.
        EventHandler onSciChanged = (sender, e) =>
        {
            var sis = storageSerialNumbersSci.GetSnSCI();
            // The literal "{}" marks an empty store; in that case a read-only text field showing
            // the empty-list message replaces the list, and no serial-number list is stored.
            if (sis == "{}")
            {
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);

                slaveComboBoxWithSn = new ParameterValueWithCaption
                {
                    Caption = Main.GetString("SelectMdiNumbers"),
                    Editor = Oblatia.AdminTools.DataModel.Editor.CreateCommonTextEditor(null, null),
                    Value = Main.GetString("Message_TheListIsEmpty"),
                    Orientation = PanelOrientation.Horizontal,
                    Editable = false
                };
                slaveComboBoxWithSn.Visible = true;
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
                return;
            }

            var result = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(sis);
            // Null entries are skipped and each device becomes its Sci value, a fixed separator
            // and its serial number; a null deserialization gives an empty array.
            string[]? serialNumberList = result?
                .Where(device => device != null)
                .Select(device => device.Sci + " СН_" + device.SerialNumber)
                .ToArray() ?? [];

            Array.Sort(serialNumberList);
            listForComboBoxWithSnAccessor?.Setter(serialNumberList);

            inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
            // The factory receives the list back through the getter, so it uses whatever the
            // accessor stored.
            slaveComboBoxWithSn = defaultComboboxSNFactory(listForComboBoxWithSnAccessor?.Getter() ?? []);
            inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
        };
        storageSerialNumbersSci.SciSerialNumbersChanged += onSciChanged;

        foreach (IDrawableWidget i in toolbarMainLayout.Children)
        {
            i.SetProperty<Margin, Space>((Space)5);
        }
        // The tag lets reconfigure find the matching top layout in a rebuilt toolbar, since
        // matching is done by Tag.
        toolbarMainLayout.Tag = "MyPageLayout";

        // The subscriptions list is passed on empty.
        config = new PageConfig(subscriptions, toolbar, columns, mainComboBox, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, btnReadSn, toolbarMainLayout, inputWithButtonStackPanel, commands);

        // The table collection comes from the accessor, and both Read and Write actions are
        // offered.
        return new CommonPageData(toolbar,
                                 columns,
                                 tablesDataAccessor?.Getter() ?? new ObservableCollection<Parameter> { },
                                 new DeviceActionType[] { DeviceActionType.Read, DeviceActionType.Write },
                                 true,
                                 reconfigure: (data) =>
                                 {
                                     // Copies the current toolbar state into another page data's
                                     // toolbar, pairing widgets by equal Tag and the same runtime
                                     // type.
                                     foreach (IDrawableWidget i in toolbar.Values)
                                     {
                                         IDrawableWidget? ei = data.Toolbar.Values.FirstOrDefault(x => x.Tag == i.Tag);
                                         if (ei != null && ei.GetType() == i.GetType())
                                             Recursive(ei, i);
                                     }
                                 },
                                 recreate: () => createData(storageSerialNumbersSci, tablesDataAccessor, selectedDeviceFieldAccessor, listForComboBoxWithSnAccessor, defaultComboboxSNFactory, out _)
        );

        // Walks the target widget tree. At a parameter value it copies the value from the matching
        // source widget and raises ValueUpdated, so the target's handlers rebuild selection state
        // as if the user had chosen it. At a layout it recurses into children whose Tag matches a
        // source child.
        static void Recursive<T>(T recElem, T apply) where T : IDrawableWidget
        {
            if (recElem is ParameterValue val)
            {
                if (apply is ParameterValue pv)
                {
                    val.Value = pv.Value;
                    val.ValueUpdated?.Invoke(new(), val);
                }
            }
            else if (recElem is ILayout layout)
            {
                // A direct cast, so it throws if the paired source widget is not a layout.
                ILayout applyLayout = (ILayout)apply;
                foreach (IDrawableWidget it in layout.Children)
                {
                    IDrawableWidget? el = applyLayout.Children.FirstOrDefault(x => x.Tag == it.Tag);
                    if (el != null)
                        Recursive(it, el);
                }
            }
        }
    }

    /// <summary>
    /// Only Read, Write and UpdateState act; any other action type returns without touching the
    /// session.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                {
                    IDeviceSession session = context.Session;
                    await ReadParams(session, cancellationToken);
                    break;
                }
            case DeviceActionType.Write:
                {
                    IDeviceSession session = context.Session;
                    await WriteParameters(session, cancellationToken);
                    break;
                }
            case DeviceActionType.UpdateState:
                {
                    // Refreshes the serial-number store from the device; this does not change the
                    // table.
                    await ExchangeHelpers.PreparingSerialNubmersList(
                                      context.Session,
                                      cancellationToken,
                                      _runtime,
                                      _serialNumbersSci);
                    break;
                }
        }
    }
    /// <summary>
    /// Reads password groups for the selected devices and replaces the table rows. It returns true
    /// on success and otherwise throws after marking the table as Error.
    /// </summary>
    async Task<bool> ReadParams(IDeviceSession session, CancellationToken cancellationToken)
    {
        try
        {
            // Mode 3 ignores the selection inputs and reads every configured meter instead.
            if ((int)mainComboBox.Value == 3)
            {
                return await ReadFromAllConfiguredMeters(session, cancellationToken);
            }

            ushort[] indexDevice = _selectedDevices;
            if (indexDevice == null || indexDevice.Length == 0)
            {
                _runtime.LogError(
                    Main.GetString("Errors_IncorrectNumbersSci"),
                    nameof(ReadParams));

                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw new ArgumentException($"{Main.GetString("Errors_IncorrectNumbersSci")}");
            }

            var result = new List<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>>();
            // The streamed answers are collected inside CallWithSuspendSessionClose, and parsing
            // only starts after the stream ends.
            await session.CallWithSuspendSessionClose(
                async ct =>
                {
                    await foreach (var answer in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>>>(
                        "ReadMWDIPasswords", indexDevice, cancellationToken))
                    {
                        result.Add(answer);
                    }
                },
                cancellationToken);
            // The answers are parsed together with the requested indices, so row names can carry
            // the device index that writes later extract.
            var passwordsListParameter = Parsers.CreateJsonFromArrayAccessPasswordsList(result.ToArray(), indexDevice);
            _tableDatas.Clear();
            foreach (AccessPasswordsParameter item in passwordsListParameter)
            {
                _tableDatas.Add(item);
            }

            _tableDatas.SetExecState(ParameterExecutionState.Success);
            return true;
        }
        catch (TimeoutException)
        {
            // A timeout is rethrown with a message chosen by connection state: device not
            // responding when connected, connection not established otherwise.
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
            ? Main.GetString("Error_DeviceNotResponding")
            : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _runtime.LogError(
                Main.GetString("Errors_ErrorReadingResultsExchangeSci"),
                nameof(ReadParams));
            _tableDatas.SetExecState(ParameterExecutionState.Error);
            throw;
        }
    }

    /// <summary>
    /// Same read as ReadParams, but the indices come from all configured devices on the session.
    /// </summary>
    async Task<bool> ReadFromAllConfiguredMeters(IDeviceSession session, CancellationToken cancellationToken)
    {
        try
        {
            ushort[] indexDeviceToRead = await ExchangeHelpers.GetMeterIndexFromAllConfiguredDevices(session, _runtime, cancellationToken);
            if (indexDeviceToRead == null || indexDeviceToRead.Length == 0)
            {
                // With no configured meters it reports success and leaves the table and its state
                // as they were.
                return true;
            }
            var intermediateResult = new List<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>>();
            await session.CallWithSuspendSessionClose(
                async ct =>
                {
                    await foreach (var answer in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>>>(
                        "ReadMWDIPasswords", indexDeviceToRead, cancellationToken))
                    {
                        intermediateResult.Add(answer);
                    }
                },
                cancellationToken);
            var passwordsListParameter = Parsers
                .CreateJsonFromArrayAccessPasswordsList(intermediateResult.ToArray(), indexDeviceToRead);

            _tableDatas.Clear();
            foreach (var item in passwordsListParameter)
            {
                _tableDatas.Add(item);
            }
            _tableDatas.SetExecState(ParameterExecutionState.Success);
            return true;
        }
        catch (TimeoutException)
        {
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
            ? Main.GetString("Error_DeviceNotResponding")
            : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _runtime.LogError(
                Main.GetString("Errors_ErrorReadingSerialNumber"),
                nameof(ReadFromAllConfiguredMeters));
            _tableDatas.SetExecState(ParameterExecutionState.Error);
            throw;
        }
    }
    /// <summary>
    /// Writes the passwords of the rows marked Selected. It throws ArgumentException when none are
    /// selected, and on success marks the rows as Success through the helper that clears passwords.
    /// </summary>
    async Task WriteParameters(IDeviceSession session, CancellationToken cancellationToken)
    {
        try
        {
            List<AccessPasswordsParameter> itemsFromTable = _tableDatas
                        .OfType<AccessPasswordsParameter>()
                        .Where(r => r.State == ParameterState.Selected)
                        .ToList();
            if (itemsFromTable.Count == 0)
            {
                _runtime.LogError(
                    Main.GetString("Errors_NoParameters_Selected"),
                    nameof(WriteParameters));

                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw new ArgumentException($"{Main.GetString("Errors_NoParameters_Selected")}");
            }

            AccessPasswordsParameter[] accessPasswordsParameter = itemsFromTable.OfType<AccessPasswordsParameter>().ToArray();

            ValidateParams(accessPasswordsParameter);

            List<SingleGroupRequest<CEAR_MWDI_PASS_GR_WRITE>> writeparameters = new List<SingleGroupRequest<CEAR_MWDI_PASS_GR_WRITE>>();
            foreach (var p in accessPasswordsParameter)
            {
                // The password type is converted to a boolean, and the password text is encoded as
                // ASCII, so any character outside ASCII is sent as '?'.
                CEAR_MWDI_PASS_GR_WRITE pas = new CEAR_MWDI_PASS_GR_WRITE(Convert.ToBoolean(p.PasswordType), Encoding.ASCII.GetBytes(p.Password));
                // Each request is addressed by the device index extracted from the row name.
                writeparameters.Add(new SingleGroupRequest<CEAR_MWDI_PASS_GR_WRITE>(Extractors.ExtractIndex(p.Name), pas));
            }

            await session.CallWithSuspendSessionClose(
                async ct =>
                {
                    await session.Invoke(
                        "WriteMWDIPasswords",
                        writeparameters,
                        cancellationToken);
                },
                cancellationToken);
            _tableDatas.SetExecStateForWritingWithClearPasswords(ParameterExecutionState.Success);
        }
        catch (TimeoutException)
        {
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
            ? Main.GetString("Error_DeviceNotResponding")
            : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex) when (ex is not OperationCanceledException && ex is not ArgumentException)
        {

            if (_tableDatas.Count > 0)
            {
                _tableDatas.SetExecStateForWriting(ParameterExecutionState.Error);
            }
            throw;
        }

    }

    /// <summary>
    /// Fails when any row's password differs from its confirmation, for example "1234" against
    /// "1243". It marks the rows Error and throws one Exception joining all messages with "; ".
    /// </summary>
    public void ValidateParams(AccessPasswordsParameter[] passwordsListParameter)
    {
        List<string> errors = new List<string>();

        // True when at least one row differs.
        bool allPasswordsMatch = passwordsListParameter.Any(x => x.Password != x.PasswordConfirm);
        if (allPasswordsMatch)
        {
            errors.Add(Main.GetString("Error_MismatchPasswords"));
        }

        if (errors.Count > 0)
        {
            _tableDatas.SetExecStateForWriting(ParameterExecutionState.Error);
            throw new Exception(string.Join("; ", errors));
        }
    }
    /// <summary>
    /// Builds the serial-number list picker; its value handler maps picks to device indices.
    /// </summary>
    private ParameterValueWithCaption CreateDefaultComboboxSN(string[] sns)
    {
        return new ParameterValueWithCaption
        {
            Caption = Main.GetString("SelectMdiNumbers"),
            Editor = Editor.CreateCommonListBox(sns),
            Orientation = PanelOrientation.Horizontal,
            ValueUpdated = onSlaveComboBoxWithSnValueChanged,
        };
    }
    /// <summary>
    /// Turns picks in the serial-number list into device indices: a null value clears the selection
    /// to an empty array, and otherwise the picked ints are mapped through the store's device
    /// records. A deserialization failure is logged and rethrown.
    /// </summary>
    private void onSlaveComboBoxWithSnValueChanged(ParameterValueUpdatedArg rview, ParameterValue parameterValue)
    {
        if (parameterValue.Value is null)
        {
            _selectedDevices = [];
            return;
        }
        ushort[] ushortArray = Array.ConvertAll((object[])parameterValue.Value, x => (ushort)(int)x);

        var serialNumbersJson = _serialNumbersSci.GetSnSCI();
        try
        {
            var serialDevices = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(serialNumbersJson);
            _selectedDevices = GetIndexMainArrayLinq(ushortArray, serialDevices);
        }
        catch (Exception)
        {
            _runtime.LogError(
                Main.GetString("Error_UpdatingSerialNumbers"),
                nameof(onSlaveComboBoxWithSnValueChanged));
            throw;
        }
    }
    /// <summary>
    /// Maps each picked value to the IndexSCI of the device whose Index equals it, with 0 when no
    /// device matches, then sorts ascending. For example, picks [2, 0] with devices {Index 0,
    /// IndexSCI 5} and {Index 2, IndexSCI 3} give [3, 5], and a pick of 7 with no match adds 0.
    /// </summary>
    public ushort[] GetIndexMainArrayLinq(ushort[] indexes, SimplifiedSciDevice[] items)
    {
        if (indexes == null || items == null)
        {
            return Array.Empty<ushort>();
        }

        return indexes.Select(index =>
        ((ushort?)items.FirstOrDefault(item => item.Index == index)?.IndexSCI) ?? 0).OrderBy(x => x).ToArray();
    }
    public void Dispose()
    {
        mainComboBox.ValueUpdated -= _updatedMainComboBox;
        btnReadSn.Clicked -= _btnReadSnHandler;
        slaveTextBox.ValueUpdated -= _slaveTextBoxHandler;
        slaveComboBox.ValueUpdated -= _slaveComboBoxHandler;
        _serialNumbersSci.SciSerialNumbersChanged -= (sender, e) => { };
    }
    /// <summary>
    /// Carries the widgets and collections built by the static createData back to the constructor
    /// through its out parameter.
    /// </summary>
    record PageConfig
    {
        public PageConfig(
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
        )
        {
            this.subscriptions = subscriptions;
            this.toolbar = toolbar;
            this.columns = columns;
            this.mainComboBox = mainComboBox;
            this.slaveTextBox = slaveTextBox;
            this.slaveComboBox = slaveComboBox;
            this.slaveComboBoxWithSn = slaveComboBoxWithSn;
            this.btnReadSn = btnReadSn;
            this.toolbarMainLayout = toolbarMainLayout;
            this.inputWithButtonStackPanel = inputWithButtonStackPanel;
            this.commands = commands;
        }
        public List<IDisposable> subscriptions { get; init; }
        public CommonDataPageZone<IDrawableWidget> toolbar { get; init; }
        public List<AtDataColumn> columns { get; init; }
        public ParameterValueWithCaption mainComboBox { get; init; }
        public ParameterValueWithCaption slaveTextBox { get; init; }
        public ParameterValueWithCaption slaveComboBox { get; init; }
        public ParameterValueWithCaption slaveComboBoxWithSn { get; init; }
        public AtPushButton btnReadSn { get; init; }
        public AtWrapPanel toolbarMainLayout { get; init; }
        public AtWrapPanel inputWithButtonStackPanel { get; init; }
        public ObservableCollection<AtCommand> commands { get; init; }
    }

    /// <summary>
    /// Класс обертка для делегирования получения и установки для разных свойств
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
