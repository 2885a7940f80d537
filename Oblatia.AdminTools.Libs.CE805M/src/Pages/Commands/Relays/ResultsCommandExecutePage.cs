/*
 * Builds a page that reads relay-control results from chosen meters over a device session and
 * shows them in a five-column table. The static createData builds the toolbar through
 * SciChoserCreator and wires handlers that turn the user's input (main combo box, text box,
 * multi-select list, serial-number list) into the _selectedDevices array. They reach the page's
 * fields through Accessor closures. It returns the page data with reconfigure and recreate
 * callbacks. On a Read action, Exchange queries either every configured meter or the selected ones
 * via "GetRelayControlStateGroup", turns the group answers into rows through Parsers, and refills
 * _tableDatas in place; on ReadAll it only prepares the serial-number list.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using static Oblatia.AdminTools.Libs.CE805M.Helpers.ExchangeHelpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays.ResultsCommandExecute;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays
{

    [AtNode("AT_LIB_NODE_COMMANDS/AT_LIB_NODE_RELAYS/3AT_LIB_NODE_RESULTS_COMMAND_EXECUTE_PAGE", TreeNodesType.Page)]
    [AtLibraryKey("AT_RESULTS_COMMAND_EXECUTE_PAGE")]
    public class ResultsCommandExecutePage : Page
    {
        #region Fields

        /// <summary>
        /// Source of the serial-number JSON; onSlaveComboBoxWithSnValueChanged re-reads it on every
        /// selection and Exchange passes it to the ReadAll preparation helper.
        /// </summary>
        private IStorageSerialNumbersSci _serialNumbersSci;

        private CommonDataPageZone<IDrawableWidget> _toolbar;
        /// <summary>
        /// The collection bound to the table; Exchange clears and refills it rather than replacing
        /// it, so the instance handed to CommonPageData stays the one on screen.
        /// </summary>
        private ObservableCollection<Parameter> _tableDatas;
        private List<AtDataColumn> _columns;
        private ParameterValueUpdatedDelegate _updatedMainComboBox;
        private EventHandler _btnReadSnHandler;
        private ParameterValueUpdatedDelegate _slaveTextBoxHandler;
        private ParameterValueUpdatedDelegate _slaveComboBoxHandler;
        private readonly Runtime _runtime;
        /// <summary>
        /// Device indices to query, set by the input handlers; Exchange rejects null or empty
        /// unless the main combo box is in ReadAll mode.
        /// </summary>
        private ushort[] _selectedDevices;
        private string[] _listForComboBoxWithSn;

        private ParameterValueWithCaption mainComboBox;
        private ParameterValueWithCaption slaveTextBox;
        private ParameterValueWithCaption slaveComboBox;
        private ParameterValueWithCaption slaveComboBoxWithSn;
        private ParameterValueWithCaption testTextBox;
        private AtPushButton btnReadSn;
        private AtWrapPanel toolbarMainLayout;
        private AtWrapPanel inputWithButtonStackPanel;
        #endregion

        public ResultsCommandExecutePage(Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci)
        {
            this._serialNumbersSci = storageSerialNumbersSci;
            _runtime = runtime;
            // Must be assigned before createData runs, because createData reads the table
            // collection once through the accessor getter.
            _tableDatas = [];

            // Accessors let the static builder's handlers write the selection and table fields of
            // this instance. Passing CreateDefaultComboboxSN means every rebuilt serial-number
            // list is wired to onSlaveComboBoxWithSnValueChanged.
            Data = createData(
                storageSerialNumbersSci,
                tablesDataAccessor: new Accessor<ObservableCollection<Parameter>>(
                    val => _tableDatas = val,
                    () => _tableDatas),
                selectedDeviceFieldAccessor: new Accessor<ushort[]>(
                    val => _selectedDevices = val,
                    () => _selectedDevices),
                listForComboBoxWithSnAccessor: new Accessor<string[]>(
                    val => _listForComboBoxWithSn = val,
                    () => _listForComboBoxWithSn),
                CreateDefaultComboboxSN,
                out PageConfig config);


            // Widgets are copied out of config so Exchange can read mainComboBox.Value.
            // slaveComboBoxWithSn keeps the instance created here; later replacements made by the
            // serial-number handler change only that handler's captured local.
            _toolbar = config.toolbar;
            _columns = config.columns;
            this.mainComboBox = config.mainComboBox;
            this.slaveTextBox = config.slaveTextBox;
            this.slaveComboBox = config.slaveComboBox;
            this.slaveComboBoxWithSn = config.slaveComboBoxWithSn;
            Commands = config.commands;
        }

        /// <summary>
        /// Carries the widgets and commands out of createData next to its CommonPageData return
        /// value; recreate discards it.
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
        /// Pairs a setter and a getter so static code can read and write one instance field without
        /// holding the page.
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

        /// <summary>
        /// Hidden from the command palette; it is run only through the read button, which sends a
        /// RunCommandRequest for it.
        /// </summary>
        public class ReadSNCommand : AtCommand
        {
            public ReadSNCommand() : base("USPD_READ_SN_CMD")
            {
                ShowInCommandPalette = false;
            }
        }
        /// <summary>
        /// Static so the recreate callback can call it again with the same accessors and factory,
        /// producing a fresh toolbar and page data bound to the same page fields.
        /// </summary>
        private static CommonPageData createData(
            IStorageSerialNumbersSci storageSerialNumbersSci,
            Accessor<ObservableCollection<Parameter>>? tablesDataAccessor,
            Accessor<ushort[]>? selectedDeviceFieldAccessor,
            Accessor<string[]>? listForComboBoxWithSnAccessor,
            Func<string[], ParameterValueWithCaption> defaultComboboxSNFactory,
            out PageConfig config)
        {
            var toolbar = new CommonDataPageZone<IDrawableWidget>();
            var commands = new ObservableCollection<AtCommand>
            {
                new ReadSNCommand()
            };
            // ValueIndex 0 to 4 picks which value of each row each column shows.
            var columns = new List<AtDataColumn>(5)
            {
                new() { Caption = Main.GetString("Name"), ValueIndex = 0 },
                new() { Caption = Main.GetString("ResultOfTheCommand"), ValueIndex = 1 },
                new() { Caption = Main.GetString("CommandExecutionTime"), ValueIndex = 2 },
                new() { Caption = Main.GetString("ActiveEnergyDirectDirection"), ValueIndex = 3 },
                new() { Caption = Main.GetString("ActivePower"), ValueIndex = 4 }
            };

            SciChoserCreator.CreateSciChosePanel(out var mainComboBox, out var slaveTextBox, out var slaveComboBox, out var slaveComboBoxWithSn, out var btnReadSn, out var toolbarMainLayout, out var inputWithButtonStackPanel, needAll: true);

            toolbarMainLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Stretch);
            toolbarMainLayout.SetProperty<Margin, Space>(new Space(5, 5, 5, 10));

            // On a mode change, shows the matching slave input and resets the selection to null,
            // so a selection made in the previous mode is not reused; Exchange then throws unless
            // ReadAll is chosen.
            var _updatedMainComboBox = new ParameterValueUpdatedDelegate((r, v) =>
            {
                SciChoserCreator.SwitchMainComboBox(v, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, inputWithButtonStackPanel);
                selectedDeviceFieldAccessor?.Setter.Invoke(null);
            });
            mainComboBox.ValueUpdated += _updatedMainComboBox;


            // commands[0] is the ReadSNCommand added above, so the button depends on it staying
            // first in the list.
            var _btnReadSnHandler = new EventHandler((sender, e) =>
            Main.Send(new RunCommandRequest(commands[0]))
            );
            btnReadSn.Clicked += _btnReadSnHandler;
            btnReadSn.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Bottom);
            btnReadSn.SetProperty<Margin, Space>(5);


            var _slaveTextBoxHandler = new ParameterValueUpdatedDelegate((sender, e) =>
            {
                // The text box value is parsed by Parsers; a null value is passed on as a null
                // string.
                var selected = Parsers.ParseTextFieldToSelectedDevice(slaveTextBox.Value?.ToString());
                selectedDeviceFieldAccessor?.Setter.Invoke(selected);
            });
            slaveTextBox.ValueUpdated += _slaveTextBoxHandler;

            var _slaveComboBoxHandler = new ParameterValueUpdatedDelegate((sender, e) =>
            {
                // The list value is expected as object[] of boxed ints, cast to int then ushort
                // and sorted, e.g. [5, 2] becomes [2, 5]. Any other value, including null, leaves
                // the selection unchanged.
                var selected = slaveComboBox.Value as object[];
                if (selected != null)
                {
                    var devises = Array.ConvertAll(selected, x => (ushort)(int)x);
                    Array.Sort(devises);
                    selectedDeviceFieldAccessor?.Setter.Invoke(devises);
                }
            });
            slaveComboBox.ValueUpdated += _slaveComboBoxHandler;

            toolbar.Values.Add(toolbarMainLayout);


            // Rebuilds the serial-number list whenever the source reports a change; the JSON "{}"
            // is treated as no devices and replaced by a read-only text editor showing the
            // empty-list message.
            var SerialNumberHandler = new EventHandler((sender, e) =>
            {
                var sn = storageSerialNumbersSci.GetSnSCI();
                if (sn == "{}")
                {
                    inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                    slaveComboBoxWithSn = new ParameterValueWithCaption { Caption = Main.GetString("SelectMdiNumbers") };
                    slaveComboBoxWithSn.Editor = Editor.CreateCommonTextEditor(null);
                    slaveComboBoxWithSn.Value = Main.GetString("Message_TheListIsEmpty");
                    slaveComboBoxWithSn.Orientation = PanelOrientation.Horizontal;
                    slaveComboBoxWithSn.Editable = false;
                    slaveComboBoxWithSn.Visible = true;
                    inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
                    return;
                }
                // Null entries are skipped; each device becomes its Sci, a fixed separator and its
                // SerialNumber, and the array is sorted with the default string comparer before
                // being stored.
                var deviceList = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(sn);
                var strings = deviceList?
                    .Where(device => device != null)
                    .Select(device => $"{device.Sci} СН_{device.SerialNumber}")
                    .ToArray() ?? [];
                Array.Sort(strings);
                listForComboBoxWithSnAccessor?.Setter.Invoke(strings);

                // The old widget is removed and the new one inserted at position 0, so the list
                // always stays first in the panel.
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                slaveComboBoxWithSn = defaultComboboxSNFactory(listForComboBoxWithSnAccessor?.Getter() ?? []);
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
            });
            storageSerialNumbersSci.SciSerialNumbersChanged += SerialNumberHandler;

            #region MVVM?
            foreach(var c in toolbarMainLayout.Children)
                c.SetProperty<Margin, Space>(5);

            // reconfigure matches top-level toolbar widgets by Tag, so this value is how the
            // layout finds its counterpart in another page data.
            toolbarMainLayout.Tag = "MyPageLayout";


            config = new PageConfig(
                    subscriptions: [],
                    toolbar: toolbar,
                    columns: columns,
                    mainComboBox: mainComboBox,
                    slaveTextBox: slaveTextBox,
                    slaveComboBox: slaveComboBox,
                    slaveComboBoxWithSn: slaveComboBoxWithSn,
                    btnReadSn: btnReadSn,
                    toolbarMainLayout: toolbarMainLayout,
                    inputWithButtonStackPanel: inputWithButtonStackPanel,
                    commands: commands
                    ); return new CommonPageData(
                        toolbar: toolbar,
                        columns: columns,
                        tables: tablesDataAccessor?.Getter() ?? new ObservableCollection<Parameter>(),
                        actions: new[] { DeviceActionType.Read },
                        showCheckBox: false,
                        reconfigure: data =>
                        {
                            // Copies values from this toolbar into the passed data's toolbar: only
                            // widgets with an equal Tag and the same runtime type are applied, and
                            // unmatched ones are skipped.
                            foreach (var it in toolbar.Values)
                            {
                                var e = data.Toolbar.Values
                                    .FirstOrDefault(x => x.Tag == it.Tag);
                                if (e is not null && e.GetType() == it.GetType())
                                {
                                    Apply(e, it);
                                }
                            }
                        },
                        recreate: () => createData(
                            storageSerialNumbersSci,
                            tablesDataAccessor,
                            selectedDeviceFieldAccessor,
                            listForComboBoxWithSnAccessor,
                            defaultComboboxSNFactory,
                            out _)
                    );


            // Recursive copy: for parameter values it copies Value and raises the target's
            // ValueUpdated so the target's handlers update their selection. For layouts it walks
            // the target's children and applies the source child with the same Tag, skipping
            // children with no match.
            static void Apply<T>(T recElem, T apply) where T : IDrawableWidget
            {
                if (recElem is ParameterValue pv)
                {
                    if (apply is ParameterValue fpv)
                    {
                        pv.Value = fpv.Value;
                        pv.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), pv);
                    }
                }
                else if (recElem is ILayout layout)
                {
                    var it = (ILayout)apply;
                    foreach (var i in layout.Children)
                    {
                        var e = it.Children.FirstOrDefault(x => x.Tag == i.Tag);
                        if (e is not null)
                        {
                            Apply(i, e);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Only Read and ReadAll actions do work; any other action type returns without touching
        /// the table.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
                {
                    var session = context.Session;
                    var ctx = context.DeviceActionType;
                    if (ctx == DeviceActionType.Read)
                    {
                        try
                        {
                            var indexDevice = this._selectedDevices;
                            // The pattern matches only a boxed int equal to InputTypes.ReadAll; in
                            // that mode the stored selection is ignored.
                            if (mainComboBox.Value is (int)InputTypes.ReadAll)
                            {
                                await ReadFromAllConfiguredMeters(session, cancellationToken);
                                return;
                            }
                            else if (indexDevice == null || indexDevice.Length == 0)
                            {
                                // The ArgumentException is caught by the general catch below,
                                // which logs again, marks the table as Error and rethrows it.
                                this._runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                                throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersSci"));
                            }

                            var result = new List<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>();

                            // Answers are collected in arrival order inside
                            // CallWithSuspendSessionClose; the Parsers call then receives them
                            // together with the same indices that were queried.
                            await SessionWrapper
                            .CallWithSuspendSessionClose(session, async ct =>
                            {
                                await foreach (var answer in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>>
                                ("GetRelayControlStateGroup", indexDevice, cancellationToken))
                                    result.Add(answer);
                            }, cancellationToken);


                            var list = JsonSerializer.Deserialize<List<ReadResCommandsExecuteParameter>>
                                (Parsers.CreateJsonFromArraysReadResultsCommandExecute(result.ToArray(), indexDevice));

                            // Filling the existing collection keeps the table binding intact; the
                            // state is set to ExecuteOk only after every row is added.
                            _tableDatas.Clear();
                            foreach (var item in list)
                                _tableDatas.Add(item);
                            _tableDatas.SetExecState(ParameterExecutionState.ExecuteOk);
                        }
                        catch (TimeoutException)
                        {
                            // A timeout is rethrown with a message chosen by connection state:
                            // Connected gives the not-responding text, anything else, including a
                            // null Channel, gives the not-established text. The table state is not
                            // changed on this path.
                            var message = context.Session.Channel?.ConnectionState == DataModel.ConnectionStates.Connected
                                ? Main.GetString("Error_DeviceNotResponding")
                                : Main.GetString("Error_ConnectionNotEstablished");
                            throw new TimeoutException(message);
                        }
                        catch (Exception e) when (e is not OperationCanceledException)
                        {
                            this._runtime.LogInfo(Main.GetString("Errors_ErrorReadingResultsCommandExecute"));

                            _tableDatas.SetExecState(ParameterExecutionState.Error);
                            throw;
                        }
                    }
                    else if (ctx == DeviceActionType.ReadAll)
                    {
                        // ReadAll only prepares the serial-number list; the table is left as it
                        // is.
                        await ExchangeHelpers.PreparingSerialNubmersList(session, cancellationToken, _runtime, _serialNumbersSci);
                    }
        }

        /// <summary>
        /// An empty or null index list returns quietly, leaving the table unchanged. A failure here
        /// is logged, marks the table Error and is rethrown. Exchange's handlers then run too: a
        /// timeout gets its connection-state message, other failures are logged again.
        /// </summary>
        private async Task ReadFromAllConfiguredMeters(IDeviceSession session, CancellationToken cancellationToken)
        {
            var indexDeviceToRead = await ExchangeHelpers.GetMeterIndexFromAllConfiguredDevices(session, this._runtime, cancellationToken);
            if (indexDeviceToRead == null || indexDeviceToRead.Length == 0)
                return;
            try
            {
                var intermediateResult = new List<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>();
                await SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
                {
                    await foreach (var answer in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>>("GetRelayControlStateGroup", indexDeviceToRead, cancellationToken))
                    {
                        intermediateResult.Add(answer);
                    }
                }, cancellationToken);
                var finalJson = Parsers.CreateJsonFromArraysReadResultsCommandExecute(intermediateResult.ToArray(), indexDeviceToRead);
                var resultList = JsonSerializer.Deserialize<List<ReadResCommandsExecuteParameter>>(finalJson);

                _tableDatas.Clear();
                foreach (var item in resultList) _tableDatas.Add(item);
                _tableDatas.SetExecState(ParameterExecutionState.ExecuteOk);
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                this._runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw;
            }
        }

        /// <summary>
        /// Builds the serial-number list editor; ValueUpdated is assigned, so
        /// onSlaveComboBoxWithSnValueChanged is its only handler at creation.
        /// </summary>
        private ParameterValueWithCaption CreateDefaultComboboxSN(string[] sns)
        {
            return new ParameterValueWithCaption
            {
                Caption = Main.GetString("SelectMdiNumbers"),
                Editor = Editor.CreateCommonListBox(sns!),
                Orientation = PanelOrientation.Horizontal,
                ValueUpdated = onSlaveComboBoxWithSnValueChanged
            };
        }

        /// <summary>
        /// A null value clears the selection to an empty array, which Exchange then rejects.
        /// Otherwise the chosen values are cast to ushort and mapped through the current device
        /// JSON, which is re-read on each change.
        /// </summary>
        private void onSlaveComboBoxWithSnValueChanged(ParameterValueUpdatedArg rview, ParameterValue parameterValue)
        {
            if (parameterValue.Value == null) this._selectedDevices = Array.Empty<ushort>();
            else
            {
                var indeses = Array.ConvertAll((object[])parameterValue.Value, x => (ushort)(int)x);
                var deviceList = JsonSerializer.Deserialize<SimplifiedSciDevice[]>
                    (this._serialNumbersSci.GetSnSCI());

                this._selectedDevices = GetIndexMainArrayLinq(indeses, deviceList);
            }
        }
        /// <summary>
        /// Maps each index to the IndexSCI of the first device whose Index matches; unmatched
        /// indices become 0 and the result is sorted. Example: indexes [1, 3] with devices Index 1
        /// to IndexSCI 7 and Index 3 to IndexSCI 4 gives [4, 7]; adding index 9 with no match gives
        /// [0, 4, 7].
        /// </summary>
        public ushort[] GetIndexMainArrayLinq(ushort[] indexes, SimplifiedSciDevice[] items)
        {
            if (indexes == null || items == null)
                return Array.Empty<ushort>();

            return indexes
                .Select(index => (ushort)(items
                    .FirstOrDefault(item => item.Index == index)
                    ?.IndexSCI ?? 0))
                    .OrderBy(x => x)
                    .ToArray();

        }
        /// <summary>
        /// Detaches the handler fields from the widgets and the serial-number source.
        /// </summary>
        public void Dispose()
        {
            mainComboBox.ValueUpdated -= _updatedMainComboBox;
            btnReadSn.Clicked -= _btnReadSnHandler;
            slaveTextBox.ValueUpdated -= _slaveTextBoxHandler;
            slaveComboBox.ValueUpdated -= _slaveComboBoxHandler;
            _serialNumbersSci.SciSerialNumbersChanged -= (sender, e) =>
            {
            };
        }
    }
}
