/*
 * Builds a page for sending a relay action to a chosen set of devices over a session. The
 * constructor lays out the toolbar and wires handlers that keep `_selectedDevices` and
 * `_ceaRelayAction` in step with whichever selector the user works with. `Exchange` picks one of
 * two commands by state and passes it to `RunPageCmd`. The read command fetches exchange results
 * up to the last configured meter and saves the devices that have serial numbers into shared
 * storage; the storage's change event then rebuilds the serial-number list box. The relay command
 * turns the selected indices into a bit mask and invokes the relay function.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using static Oblatia.AdminTools.Libs.CE805M.Helpers.ExchangeHelpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CE805M.Pages.State.ResultsOfExchangeMDI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays
{
    [AtLibraryKey("AT_RELAY_CONTROL_PAGE")]
    [AtNode("AT_LIB_NODE_COMMANDS/AT_LIB_NODE_RELAYS/2AT_LIB_NODE_RELAY_CONTROL_PAGE", TreeNodesType.Page)]
    public class RelayControlPage : Page
    {
        private readonly IStorageSerialNumbersSci _serialNumbersSci;
        private readonly CommonDataPageZone<IDrawableWidget> _toolbar;
        private readonly ObservableCollection<Parameter> _tableDatas;
        private readonly ParameterValueUpdatedDelegate _updatedMainComboBox;
        private readonly EventHandler _btnReadSnHandler;
        private readonly ParameterValueUpdatedDelegate _slaveTextBoxHandler;
        private readonly ParameterValueUpdatedDelegate _slaveComboBoxHandler;
        private readonly ParameterValueUpdatedDelegate _relayControlComboBoxHandler;
        private readonly EventHandler _sciSerialNumbersChangedHandler;
        private readonly List<AtDataColumn> _columns;

        /// <summary>
        /// Device indices for the relay command, kept sorted ascending by the handlers that fill
        /// it. Null means nothing is selected; `RunPageCmd` rejects null or empty before sending
        /// anything.
        /// </summary>
        private ushort[] _selectedDevices;
        private string[] _listForComboBoxWithSn;
        /// <summary>
        /// Stays at the enum's default value until the user picks an entry in the relay combo box.
        /// </summary>
        private CeaRelayAction _ceaRelayAction;

        #region Widgets
        private ParameterValueWithCaption mainComboBox;
        private ParameterValueWithCaption slaveTextBox;
        private ParameterValueWithCaption slaveComboBox;
        private ParameterValueWithCaption slaveComboBoxWithSn;
        private ParameterValueWithCaption testTextBox;

        private ParameterValueWithCaption relayControlComboBox;
        private AtPushButton btnReadSn;

        private AtWrapPanel toolbarMainLayout;
        private AtWrapPanel inputWithButtonStackPanel;
        #endregion

        private readonly Runtime _runtime;
        private string[] _relayCommandsList;

        public RelayControlPage(Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci)
        {
            // Position in this list is turned into an enum value by index into `Enum.GetValues`,
            // which returns members sorted by underlying value. Entries must therefore follow that
            // order, or a caption sends a different action.
            _relayCommandsList =
            [
                Main.GetString($"relayCommands_{CeaRelayAction.CancelPreviousCommand}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOffRelay2}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOnPermitTurnOnRelay2}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOnPermitTurnOnRelay1}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOffRelay1}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOffLoadRelay}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOnLoadRelay}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOffSignalingRelay}"),
                Main.GetString($"relayCommands_{CeaRelayAction.TurnOnSignalingRelay}")
            ];

            _serialNumbersSci = storageSerialNumbersSci;
            _tableDatas = new ObservableCollection<Parameter>();
            _columns = new List<AtDataColumn>();
            _runtime = runtime;

            // Order matters: the read-serial-numbers button runs `Commands[0]`, so the read
            // command must stay first.
            Commands = new ObservableCollection<AtCommand>
            {
                new ReadLastConfiguredMeter(),
                new ExecuteControlRelay()
            };

            _toolbar = new CommonDataPageZone<IDrawableWidget>();
            // Creates the selector widgets and returns each through an out parameter; the fields
            // filled here are the ones the handlers below subscribe to.
            SciChoserCreator.CreateSciChosePanel(
                out mainComboBox,
                out slaveTextBox,
                out slaveComboBox,
                out slaveComboBoxWithSn,
                out btnReadSn,
                out toolbarMainLayout,
                out inputWithButtonStackPanel,
                false);

            toolbarMainLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Fill);
            toolbarMainLayout.SetProperty<Margin, Space>(new Space(5, 0, 5, 0));

            relayControlComboBox = new ParameterValueWithCaption
            {
                Caption = Main.GetString("2AT_LIB_NODE_RELAY_CONTROL_PAGE"),
                Editor = Editor.CreateCommonComboBox(_relayCommandsList),
                Orientation = PanelOrientation.Vertical,
            };

            relayControlComboBox.SetProperty<Margin, Space>(new Space(10, 0, 0, 0));

            var haBoxLayout = new AtWrapPanel
            {
                Orientation = PanelOrientation.Horizontal
            };
            haBoxLayout.Children.Add(relayControlComboBox);

            var baseLayout = new AtWrapPanel
            {
                Orientation = PanelOrientation.Horizontal
            };

            baseLayout.Children.Add(toolbarMainLayout);
            baseLayout.Children.Add(haBoxLayout);

            // Switching the selection mode shows another input and clears the selection, so
            // indices picked in the previous mode are never sent.
            _updatedMainComboBox = (r, v) =>
            {
                SciChoserCreator.SwitchMainComboBox(v, slaveTextBox, slaveComboBox, slaveComboBoxWithSn, inputWithButtonStackPanel);
                _selectedDevices = null;
            };

            mainComboBox.ValueUpdated += _updatedMainComboBox;
            _slaveTextBoxHandler = (sender, e) => _selectedDevices = Parsers.ParseTextFieldToSelectedDevice(slaveTextBox.Value?.ToString());
            slaveTextBox.ValueUpdated += _slaveTextBoxHandler;
            _slaveComboBoxHandler = (sender, e) =>
            {
                // The multi-select value arrives as boxed ints, so each is unboxed to int before
                // narrowing to ushort. Sorting keeps `_selectedDevices` ascending as the other
                // paths do.
                _selectedDevices = Array.ConvertAll((object[])slaveComboBox.Value, x => (ushort)(int)x);
                Array.Sort(_selectedDevices);
            };

            slaveComboBox.ValueUpdated += _slaveComboBoxHandler;

            _relayControlComboBoxHandler = (sender, e) =>
            {
                try
                {
                    // The combo box value is an index into the enum's values, for example 0 gives
                    // the lowest-valued member. An index outside that range throws, and the
                    // exception is rethrown.
                    _ceaRelayAction = (CeaRelayAction)Enum.GetValues(typeof(CeaRelayAction)).GetValue((int)relayControlComboBox.Value);
                }
                catch (Exception)
                {

                    throw;
                }
            };

            relayControlComboBox.ValueUpdated += _relayControlComboBoxHandler;

            // Runs the read command through `Main` instead of calling `RunPageCmd` directly;
            // `Exchange` later finds it in the Execution state.
            _btnReadSnHandler = (sender, e) => Main.Send(new RunCommandRequest(Commands[0]));
            btnReadSn.Clicked += _btnReadSnHandler;
            btnReadSn.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
            btnReadSn.SetProperty<Margin, Space>(new Space(5, 0, 5, 5));


            _toolbar.Values.Add(baseLayout);

            // Rebuilds the serial-number selector whenever storage reports a change. The widget is
            // always removed and re-inserted at position 0, so exactly one copy sits first in the
            // panel.
            _sciSerialNumbersChangedHandler = (sender, e) =>
            {
                string snJson = _serialNumbersSci.GetSnSCI();

                // A stored "{}" means no saved devices: a read-only text box showing the
                // empty-list message takes the list box's place.
                if (snJson == "{}")
                {
                    inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);

                    slaveComboBoxWithSn = new ParameterValueWithCaption
                    {
                        Caption = Main.GetString("SelectMdiNumbers"),
                        Editor = Editor.CreateCommonTextEditor(),
                        Value = Main.GetString("Message_TheListIsEmpty"),
                        Orientation = PanelOrientation.Vertical,
                        Editable = false
                    };

                    slaveComboBoxWithSn.Visible = true;
                    inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);

                    return;
                }

                var serializedList = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(snJson);
                _listForComboBoxWithSn = serializedList?.Where(device => device != null)
                                                        .Select(device => device.Sci + " СН_" + device.SerialNumber).ToArray() ?? Array.Empty<string>();
                Array.Sort(_listForComboBoxWithSn);
                inputWithButtonStackPanel.Children.Remove(slaveComboBoxWithSn);
                slaveComboBoxWithSn = CreateDefaultComboboxSN(_listForComboBoxWithSn);
                inputWithButtonStackPanel.Children.Insert(0, slaveComboBoxWithSn);
            };
            _serialNumbersSci.SciSerialNumbersChanged += _sciSerialNumbersChangedHandler;

            // Applies the same margin to every selector widget created above.
            foreach (var widget in toolbarMainLayout.Children)
            {
                widget.SetProperty<Margin, Space>(new Space(5, 0, 5, 5));
            }

            // The page has no columns or table rows, and it offers only manual active selection.
            Data = new CommonPageData(_toolbar, _columns, _tableDatas, new[]
            {
                DeviceActionType.ManualActiveSelection
            });


        }

        /// <summary>
        /// Acts only for manual active selection. While any command is executing, only an executing
        /// read command is run. Otherwise the relay command runs whatever its state. If only the
        /// relay command is executing, the first branch is taken and runs nothing.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;
            if (context.DeviceActionType == DeviceActionType.ManualActiveSelection)
            {
                if (Commands.Any(t => t.State == AtCommandState.Execution))
                {
                    foreach (var command in Commands.Where(x => x.Symbol == "USPD_READ_LAST_CONFIG_METER" && x.State == AtCommandState.Execution))
                    {
                        await RunPageCmd(command, context, cancellationToken);
                    }
                }
                else
                {
                    foreach (var command in Commands.Where(x => x.Symbol == "USPD_EXECUTE_CONTROL_RELAY"))
                    {
                        await RunPageCmd(command, context, cancellationToken);
                    }
                }
            }
        }

        public async Task RunPageCmd(AtCommand cmd, PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;

            if (cmd is ReadLastConfiguredMeter command) 
            {
                ushort[] indexDevice;

                try
                {
                    // The device state is parsed as an int. A parse failure goes to the general
                    // catch, which logs and rethrows.
                    int indexLastConfiguredMeter = int.Parse(await session.ReadState("ST_LAST_CONFIGURED_METER", cancellationToken));
                    indexDevice = RangeArrayCreator.CreateRangeArrayLinq(indexLastConfiguredMeter);
                }
                catch (TimeoutException)
                {
                    // Replaces the timeout message: it says the device is not responding if the
                    // channel is connected, and that no connection exists otherwise. Cancellation
                    // skips both catches.
                    throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    _runtime.LogError(Main.GetString("Errors_ErrorReadingLastConfiguredMeter"));
                    throw;
                }

                try
                {
                    var result = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();

                    // Collects the streamed group answers into `result`; it is passed to
                    // `SessionWrapper.CallWithSuspendSessionClose` instead of being awaited
                    // directly.
                    async Task CallWithSuspend(CancellationToken ct)
                    {
                        await foreach (var answer in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>("DevicesExchangeResult", indexDevice, cancellationToken))
                        {
                            result.Add(answer);
                        }
                    }

                    await SessionWrapper.CallWithSuspendSessionClose(session, CallWithSuspend, cancellationToken);

                    // The raw answers are turned into JSON, then read back as parameters, from
                    // which only devices with serial numbers are kept.
                    var exchangeResultsSciList = Parsers.CreateJsonFromArraysResultsExchangeMdi([.. result], indexDevice);

                    var resultsExchangeSciParameter = JsonSerializer.Deserialize<List<ResultsExchangeSciParameter>>(exchangeResultsSciList);

                    var melenaDevices = GetDevicesWithSerialNumbers(resultsExchangeSciParameter);

                    // An empty result leaves the stored list untouched and only logs an info
                    // message.
                    if (melenaDevices.Length > 0)
                    {
                        _serialNumbersSci.SaveSnSCI(JsonSerializer.Serialize(melenaDevices));
                    }
                    else
                    {
                        _runtime.LogInfo(Main.GetString("Errors_NoSerialNumbers"));
                    }
                
                }
                catch (TimeoutException)
                {
                    throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    _runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
                    throw;
                }
            }

            if (cmd is ExecuteControlRelay)
            {
                // Covers a cleared selection after a mode switch, unparsable text, and an empty
                // mapping result.
                if (_selectedDevices == null || _selectedDevices.Length == 0)
                {
                    _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                    throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersSci"));
                }

                byte[] flags = MakeSCIFlags(_selectedDevices);
                // Argument order passed to `FUNC_RELAY_TURN_ON`: action, the constant 1, the
                // device bit mask, then the cancellation token.
                object[] args = [_ceaRelayAction, (byte)1, flags, cancellationToken];

                try
                {
                    await session.Invoke("FUNC_RELAY_TURN_ON", args);
                }
                catch (TimeoutException)
                {
                    throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets one bit per device index in a fixed 500-byte mask, which covers indices 0–3999.
        /// Index 10, for example, sets bit 2 of byte 1, giving 0x04. Duplicate indices set the same
        /// bit again. An index of 4000 or more throws IndexOutOfRangeException.
        /// </summary>
        public byte[] MakeSCIFlags(ushort[] indexDevices)
        {
            byte[] SCIFlags = new byte[500];

            foreach (ushort indexDevice in indexDevices)
            {
                int byteIndex = indexDevice / 8;
                int bitIndex = indexDevice % 8;
                SCIFlags[byteIndex] |= (byte)(1 << bitIndex);
            }

            return SCIFlags;
        }

        private ParameterValueWithCaption CreateDefaultComboboxSN(string[] sns)
        {
            var tmpComboBoxWithSn = new ParameterValueWithCaption
            {
                Caption = Main.GetString("SelectMdiNumbers"),
                Editor = Editor.CreateCommonListBox(sns),
                Orientation = PanelOrientation.Vertical
            };
            // Assigns with `=`, so this handler replaces any already attached to the new list box.
            tmpComboBoxWithSn.ValueUpdated = onSlaveComboBoxWithSnValueChanged;

            return tmpComboBoxWithSn;
        }

        /// <summary>
        /// The list box yields selected positions. These are matched against each stored device's
        /// `Index` after re-reading storage, and the matches become the SCI indices used for the
        /// relay call.
        /// </summary>
        private void onSlaveComboBoxWithSnValueChanged(ParameterValueUpdatedArg rview, ParameterValue parameterValue)
        {
            var selectedIndexSci = Array.ConvertAll((object[])slaveComboBoxWithSn.Value, x => (ushort)(int)x);
            var melanaDevices = JsonSerializer.Deserialize<SimplifiedSciDevice[]>(_serialNumbersSci.GetSnSCI());
            _selectedDevices = GetIndexMainArrayLinq(selectedIndexSci, melanaDevices);
        }

        /// <summary>
        /// Maps each position to the `IndexSCI` of the first item whose `Index` matches; a position
        /// with no match becomes 0. Example: indexes [2, 0] with items Index 0→IndexSCI 5 and Index
        /// 2→IndexSCI 3 give [3, 5] after ordering. Null input returns an empty array, which
        /// `RunPageCmd` later rejects.
        /// </summary>
        public ushort[] GetIndexMainArrayLinq(ushort[] indexes, SimplifiedSciDevice[] items)
        {
            if (indexes == null || items == null)
            {
                return Array.Empty<ushort>();
            }

            return indexes
                .Select(index => (ushort)(items.FirstOrDefault(item => item.Index == index)?.IndexSCI ?? 0))
                .OrderBy(x => x)
                .ToArray();
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor, including the storage subscription
        /// that would otherwise keep calling into this page.
        /// </summary>
        public void Dispose()
        {
            mainComboBox.ValueUpdated -= _updatedMainComboBox;
            btnReadSn.Clicked -= _btnReadSnHandler;
            slaveTextBox.ValueUpdated -= _slaveTextBoxHandler;
            slaveComboBox.ValueUpdated -= _slaveComboBoxHandler;
            relayControlComboBox.ValueUpdated -= _relayControlComboBoxHandler;

            _serialNumbersSci.SciSerialNumbersChanged -= _sciSerialNumbersChangedHandler;
        }

        /// <summary>
        /// Its symbol is the string `Exchange` filters on to run the relay action; it is kept out
        /// of the command palette.
        /// </summary>
        public class ExecuteControlRelay : AtCommand
        {
            public ExecuteControlRelay() : base("USPD_EXECUTE_CONTROL_RELAY")
            {
                ShowInCommandPalette = false;
            }
        }

        /// <summary>
        /// Reads the meters' serial numbers (run from the toolbar button, kept out of the palette).
        /// </summary>
        public class ReadLastConfiguredMeter : AtCommand
        {
            /// <summary>
            /// This symbol is what `Exchange` matches when it looks for an executing read command.
            /// </summary>
            public ReadLastConfiguredMeter() : base("USPD_READ_LAST_CONFIG_METER")
            {
                ShowInCommandPalette = false;
            }
        }
    }
}
