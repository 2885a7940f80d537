/*
 * Shows a device's network node list and runs an echo test against selected nodes. On Read,
 * Exchange fetches a state string from the session and parses the active-node count and
 * ResultsExchangeVersion rows out of it. On Execute, each selected command is dispatched, and
 * TestEchoCommand leads to ExecutePingCommandAsync. The toolbar button only sends a run request
 * for that command, and the routine later reads the payload length and permanent-mode checkbox
 * held in fields. Dispose detaches the button handler.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE841.Pages.Network.Version.Commands;
using Oblatia.AdminTools.Libs.CE841.Pages.Network.Version.Parameters;
using Oblatia.AdminTools.Libs.CE841.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Version;

[AtNode("CE841_LIB_NODE_NETWORK/CE841_VERSIONS_DEVICE", TreeNodesType.CE841_LIB_NODE_NETWORK)]
[AtLibraryKey("AT_LIB_NODE_VERSION_PAGE")]
public class VersionPage : Page
{

    private readonly DeviceVersion _deviceVersion;
    private CommonDataPageZone<IDrawableWidget> _toolbar;
    /// <summary>
    /// The table rows are filled on Read and filtered by selection in the ping routine.
    /// </summary>
    private ObservableCollection<Parameter> _tableDatas;
    private List<AtDataColumn> _columns;
    private ParameterValueWithCaption _totalNodes;

    private ParameterValueWithCaption _pingPayload;
    private ParameterValue _selectPermanentMode;
    private AtPushButton _btnTest;
    /// <summary>
    /// The delegate is kept in a field so Dispose can remove the same instance that was added.
    /// </summary>
    private EventHandler? _btnTestClicked;

    private Runtime _runtime;
    public VersionPage(Runtime runtime,DeviceVersion deviceVersion)
    {
        _deviceVersion = deviceVersion;
        _runtime = runtime;
        _tableDatas = [];
        // Each ValueIndex points to a position in a row's Values list, so it must match the Add
        // order in ResultsExchangeVersion.
        _columns =
        [
                new AtDataColumn { Caption = Main.GetString(Oblatia.AdminTools.Libs.CE841.Properties.ResourcesNetworkTable.CE841_NUMBER_DEVICE), ValueIndex = 0 },
                new AtDataColumn { Caption = Main.GetString(Oblatia.AdminTools.Libs.CE841.Properties.ResourcesNetworkTable.CE841_ADDRESS_DEVICE), ValueIndex = 1 },
                new AtDataColumn { Caption =Main.GetString(Oblatia.AdminTools.Libs.CE841.Properties.ResourcesNetworkTable.CE841_SIGNIFICANT_PART_VERSION), ValueIndex = 2 }
        ];
        _toolbar = new CommonDataPageZone<IDrawableWidget>();
        _btnTest = new AtPushButton() {IsEnabled = true ,  Caption = Main.GetString("CE841_COMMAND_TEST_ECHO") };
        // The button only queues the first command; the ping itself runs later in Exchange under
        // the Execute action with the session from the context.
        _btnTestClicked = (s, e) =>
        {
            // Commands is read when the button is clicked, not when the lambda is built, so the
            // assignment further down is already in place by then.
            Main.Send(new RunCommandRequest(Commands[0]));
        };
        _btnTest.Clicked += _btnTestClicked;
        
        
        var container = new AtStackPanel { 
            Orientation = PanelOrientation.Vertical 
        };
        var row1 = new AtStackPanel { Orientation = PanelOrientation.Horizontal };
        var row2 = new AtStackPanel { Orientation = PanelOrientation.Horizontal };
        // The payload length is limited to 1 through 600, defaults to 200, and is passed to the
        // device call unchanged.
        _pingPayload = new ParameterValueWithCaption()
        {
            Caption = Main.GetString("CE841_LENGTH_DATA_FOR_TEST"),
            Editor = Editor.CreateCommonNumberEditorIntValue(1, 600),
            Orientation = PanelOrientation.Vertical,
            Value = 200
        };
        // While this checkbox is checked, the ping routine repeats its pass over the selected
        // rows.
        _selectPermanentMode= new ParameterValue(default)
        {
            Editor = Editor.CreateCheckbox(),
            Value = false
        };
        var _testPermanent = new ParameterValue(default)
        {
            Editor = Editor.CreateLabel()
        };
        _testPermanent.Value = Main.GetString("CE841_TEST_PERMANENT_MODE");
        _totalNodes = new ParameterValueWithCaption();
        var line1Total = new AtStackPanel { Orientation = (PanelOrientation.Horizontal) };
        line1Total.Children.Add(_totalNodes);
        _totalNodes.SetProperty<Margin, Space>(new Space(0, 10, 0, 0));
        row2.Children.Add(_btnTest);
        _btnTest.SetProperty<Margin, Space>(new Space(0, 28, 10, 0));
        row2.Children.Add(_pingPayload);
        _pingPayload.SetProperty<Margin, Space>(new Space(0, 10, 0, 0));
        row2.Children.Add(_selectPermanentMode);
        _selectPermanentMode.SetProperty<Margin, Space>(new Space(10, 29, 0, 0));
        row2.Children.Add(_testPermanent);
        _testPermanent.SetProperty<Margin, Space>(new Space(0, 30, 0, 0));
        container.Children.Add(row1);
        container.Children.Add(row2);
        // Only this exact symbol gets the test controls in the toolbar, while the node-count line
        // is added for every device. The same comparison is passed as the last argument to
        // CommonPageData.
        if (deviceVersion.Symbol.Equals("CE841 (G3-PLC+RF)"))
        {
            _toolbar.Values.Add(container);
        }
        _toolbar.Values.Add(line1Total);
        Commands = [new TestEchoCommand()];

        Data = new CommonPageData(
       _toolbar,
       _columns,
       _tableDatas,
       new[] { DeviceActionType.Read },
       deviceVersion.Symbol.Equals("CE841 (G3-PLC+RF)"));
    }

    private async Task ExecutePingCommandAsync(
    IEnumerable<ResultsExchangeVersion> items,
    IDeviceSession session,
    CancellationToken cancellationToken)
    {
       
        // Rows are chosen by their Selected state in the table at the moment the routine runs.
        var selectedItems = _tableDatas.OfType<ResultsExchangeVersion>().Where(r => r.State == ParameterState.Selected).ToList();
        if (!selectedItems.Any())
        {
            _runtime.LogError(Main.GetString("CE841_WARNING_NO_ROW"), "ExecutePingCommandAsync");
            return;
        }
        // The coordinator row is never pinged. If it is the only selection, the routine stops;
        // otherwise it is logged and removed. FindIndex finds only the first match, which is the
        // one row Read marks.
        var ccoIndex = selectedItems.FindIndex(x => x.HasCco == "CCO");
        if (ccoIndex >= 0)
        {
            if (selectedItems.Count == 1)
            {
                _runtime.LogError(Main.GetString("CE841_ERROR_CANNOT_TEST_COORDINATOR_CONNECTION"), "ExecutePingCommandAsync");
                return;
            }else
            {
                _runtime.LogError(Main.GetString("CE841_ERROR_CANNOT_TEST_COORDINATOR_CONNECTION"), "ExecutePingCommandAsync");
                selectedItems.RemoveAt(ccoIndex);
            }
        }
        // A null payload ends the run before any device call is made.
        var payload = _pingPayload.Value;
        if (payload == null)
        {
            this._runtime.LogError(Main.GetString("CE841_WARNING_NODATA"), "ExecutePingCommandAsync");
            return;
        }
        // The do-while always makes at least one pass. The checkbox is read again after each pass,
        // so clearing it stops the test once the current pass ends.
        do
        {
            for (int i = 0; i < selectedItems.Count; i++)
            {
                var item = selectedItems[i];
                var address = item.AdressesDevice;
                var success = false;
                try
                {
                    // Each node is pinged in turn with its address and the payload. A null task
                    // leaves success false, so that row is marked Failure.
                    var task = ((IDeviceCommandInvoker)session).Invoke<Task<bool>>(
                        "FUNC_PING_ECHO",
                        address,
                        payload,
                        cancellationToken);
                    if (task is not null)
                        success = await task;
                    if (success)
                    {
                        item.ExecState = ParameterExecutionState.Success;
                        this._runtime.LogInfo(Main.GetString("CE841_TEST_ECHO_SUCCESS"), "ExecutePingCommandAsync");
                    }
                    else
                    {
                        item.ExecState = ParameterExecutionState.Failure;
                        this._runtime.LogInfo(Main.GetString("CE841_TEST_ECHO_FAILED"), "ExecutePingCommandAsync");
                    }
                }
                catch (OperationCanceledException ex)
                {
                    var message = Main.GetString("Log_CcoCancellation");
                    this._runtime.LogWarning(message, "ExecutePingCommandAsync");
                    throw new AtException(MessageType.Information, message, ex);
                }
                catch (Exception ex)
                {
                    item.ExecState = ParameterExecutionState.Failure;
                    this._runtime.LogError(ex.Message, "ExecutePingCommandAsync");
                }
            }
            // This pause sits outside the try, so cancelling during it propagates as
            // OperationCanceledException rather than AtException.
            await Task.Delay(200, cancellationToken); 
        } while ((bool)_selectPermanentMode.Value);
    }

    /// <summary>
    /// Read parses the node list into the table; Execute runs the commands selected for
    /// execution.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        var deviceActionType = context.DeviceActionType;
        if (deviceActionType == DeviceActionType.Read)
        {
            try
            {
                // A null state string ends Read without touching the table or the node count.
                string? topology = await ((IDeviceDataReader)context.Session).ReadState("ST_GET_STA_INFO", cancellationToken);
                if (topology == null) { return; }
                // For example, "TotalCount= 12" sets the caption to the active-nodes text followed
                // by " 12". When there is no match, the caption keeps its previous value.
                Match matchTotalCount = Regex.Match(topology, @"TotalCount=\s*(\d+)");
                if (matchTotalCount.Success)
                {
                    ((ParameterValue)_totalNodes).Caption = Main.GetString("CE841_INFO_ACTIVE_NODES")+" " +matchTotalCount.Groups[1].Value;
                }
                // Everything before the first "Addr" is dropped. With no "Addr" there are no
                // sections, so results stays empty and results[0] throws, which the general catch
                // logs as a read error.
                var index = topology.IndexOf("Addr");
                var sections = (index != -1 ? topology.Substring(index) : string.Empty)
                    .Split(';')
                    .Select(p => p.Trim())
                    .Where(p => !string.IsNullOrEmpty(p))
                    .ToArray();
                var rows = new Dictionary<int, List<string>>();
                for (int i = 0; i < sections.Length; i++)
                {
                    var params_args = new List<string>();

                    // Each comma-separated pair contributes only its value, taken after the first
                    // ':' or, if there is none, after '='. A pair with an empty key or value is
                    // skipped, which shifts later values into earlier columns.
                    foreach (var kv in sections[i].Split(','))
                    {
                        var pair = kv.Trim();
                        var colon = pair.IndexOf(':');
                        if (colon < 0)
                            colon = pair.IndexOf('=');

                        if (colon > 0 && colon < pair.Length - 1)
                        {
                            var value = pair.Substring(colon + 1).Trim();
                            params_args.Add(value);
                        }
                    }
                    // Rows are numbered from 1. For example, section "Addr:A1,Ver:7" at position 0
                    // becomes row 1 with values ["A1", "7"].
                    rows[i + 1] = params_args;
                }
                // Value 0 becomes the address and value 1 the version. A section with fewer than
                // two values throws here and ends in the read-error catch.
                var results = rows.Select(data => new ResultsExchangeVersion
                {
                    NumberAddress = data.Key.ToString(),
                    AdressesDevice = data.Value[0].ToString(),
                    SignificantPartVersion = data.Value[1].ToString()
                }).ToList();
                // The first parsed row is treated as the coordinator, which the ping routine
                // refuses to test.
                results[0].HasCco = "CCO";
                // The table is cleared only after parsing succeeds, so a failed read keeps the old
                // rows.
                _tableDatas.Clear();
                foreach (var result in results)
                {
                    _tableDatas.Add(result);
                }
                return;
            }
            catch (OperationCanceledException ex)
            {
                var message = Main.GetString("Log_CcoCancellation");
                _runtime.LogWarning(message, nameof(Exchange));
                throw new AtException(MessageType.Information, message, ex);
            }
            catch (Exception)
            {
                _runtime.LogError(Main.GetString("Log_CcoReadError"), nameof(Exchange));
                return;
            }
        }     
        if (deviceActionType == DeviceActionType.Execute)
        {
            // Only commands in Selected state run, one at a time, and each is awaited before the
            // next starts.
            var selectedCommands = Commands.Where(x => x.State == AtCommandState.Selected);
            foreach (var command in selectedCommands)
            {
                // Each command type maps to a deferred action that captures this call's session
                // and token.
                Func<Task> action = command switch
                {
                    TestEchoCommand _=> () => ExecutePingCommandAsync(_tableDatas.OfType<ResultsExchangeVersion>(), session, cancellationToken)
                };
                await action();
            }
            return;
        }
        
    }

    /// <summary>
    /// Removing the handler added in the constructor stops the button from keeping this page
    /// reachable through its Clicked event.
    /// </summary>
    public void Dispose()
    {
        _btnTest.Clicked -= _btnTestClicked;
    }

}
