/*
 * Shows a device's node whitelist as a numbered table and lets the user add or remove nodes by
 * typing addresses into a text area. The constructor builds the table columns, a toolbar with Add
 * and Delete buttons beside the text area, a total-nodes caption, and the two commands whose list
 * positions the buttons rely on. Exchange drives the device: a Read fetches the whitelist state,
 * fills the total caption and rebuilds the table rows. A Run validates the text area line by line
 * and invokes the add or remove function for each selected command. Dispose detaches the button
 * handlers.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE841.Pages.Network.Whitelist.Parameters;
using Oblatia.AdminTools.Libs.CE841.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Shared;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Whitelist
{
    [AtLibraryKey("AT_LIB_NODE_WHITELIST_PAGE")]
    [AtNode("CE841_LIB_NODE_NETWORK/CE841_WHITELIST", TreeNodesType.CE841_LIB_NODE_NETWORK)]
    public class WhitelistPage : Page
    {
        /// <summary>
        /// Its Symbol picks which state key a Read asks for; see GetStateKey.
        /// </summary>
        readonly DeviceVersion _deviceVersion;
        CommonDataPageZone<IDrawableWidget> _toolbar;
        /// <summary>
        /// Rows bound to the table; Read clears and refills this same collection in place, so the
        /// bound view receives the change notifications.
        /// </summary>
        ObservableCollection<Parameter> _tableDatas;
        List<AtDataColumn> _columns;

        AtStackPanel _infoChildNodesStackPanel;
        ParameterValueWithCaption _totalNodes;

        /// <summary>
        /// Single text area shared by both commands: Run passes its text to ExecuteNodeCommand for
        /// add and delete alike.
        /// </summary>
        ParameterValueWithCaption _inputAddNode;

        AtPushButton _btnAddNode;
        AtPushButton _btnDeleteNode;
        /// <summary>
        /// Kept so Dispose can detach the same delegate instances.
        /// </summary>
        EventHandler _btnAddNodeClicked;
        EventHandler _btnDeleteNodeClicked;

        private readonly ICEStringLocalizer _localizer;
        private Runtime _runtime;
        public WhitelistPage(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion deviceVersion)
        {
            _deviceVersion = deviceVersion;
            _runtime = runtime;
            _localizer = localizer;
            _tableDatas = new ObservableCollection<Parameter>();


            // ValueIndex 0 and 1 pick the first and second value of each ResultsExchangeWhiteList
            // row, the row number and the address.
            _columns = new List<AtDataColumn>{
                new AtDataColumn
                {
                    Caption = Main.GetString(ResourcesNetworkTable.CE841_NUMBER_DEVICE),
                    ValueIndex = 0,
                    ColumnType = ColumnType.Int,

                },
                new AtDataColumn
                {
                    Caption = Main.GetString(ResourcesNetworkTable.CE841_ADDRESS_DEVICE),
                    ValueIndex =1,
                    ColumnType = ColumnType.Int,
                },
            };

            _toolbar = new CommonDataPageZone<IDrawableWidget>();

            var paramDevice = new AtStackPanel()
            {
                Orientation = PanelOrientation.Horizontal
            };

            var groupNodeFilter = new AtStackPanel()
            {
                Orientation = PanelOrientation.Horizontal
            };

            var btnNodeFilter = new AtStackPanel()
            {
                Orientation = PanelOrientation.Vertical
            };

            _btnAddNode = new AtPushButton
            {
                IsEnabled = true,
                Caption = Main.GetString("CE841_ADD_BTN")
            };
            // Commands[0] is looked up at click time, after the constructor has set Commands, so
            // the Add button depends on AddNodeWhitelist staying first in that list.
            _btnAddNodeClicked = (s, e) => Main.Send(new RunCommandRequest(Commands[0]));
            _btnAddNode.Clicked = _btnAddNodeClicked;

            _btnDeleteNode = new AtPushButton
            {
                IsEnabled = true,
                Caption = Main.GetString("CE841_DEL_BTN")
            };
            // Likewise this depends on DeleteNodeWhitelist staying second in Commands.
            _btnDeleteNodeClicked = (s, e) => Main.Send(new RunCommandRequest(Commands[1]));
            _btnDeleteNode.Clicked += _btnDeleteNodeClicked;


            // Users enter one address per line here; ExecuteNodeCommand splits the text on line
            // breaks.
            _inputAddNode = new ParameterValueWithCaption()
            {
                Caption = Main.GetString("CE841_LABEL_NODE_ADDRESSES"),
                Editor = Editor.CreateTextArea(),
                Orientation = PanelOrientation.Vertical
            };

            // The buttons stack vertically in btnNodeFilter, which is added to the horizontal
            // groupNodeFilter before the text area.
            btnNodeFilter.Children.Add(_btnAddNode);
            _btnAddNode.SetProperty<Margin, Space>(new Space(0, 30, 10, 0));
            _btnAddNode.SetProperty<Width, double>(84);

            btnNodeFilter.Children.Add(_btnDeleteNode);
            _btnDeleteNode.SetProperty<Margin, Space>(new Space(0, 10, 10, 0));
            _btnDeleteNode.SetProperty<Width, double>(84);



            groupNodeFilter.Children.Add(btnNodeFilter);
            groupNodeFilter.Children.Add(_inputAddNode);
            _inputAddNode.SetProperty<Margin, Space>(new Space(0, 10, 0, 0));




            _infoChildNodesStackPanel = new AtStackPanel { Orientation = PanelOrientation.Horizontal };
            // Its caption stays empty until a Read finds a total count in the device response.
            _totalNodes = new ParameterValueWithCaption();

            _infoChildNodesStackPanel.Children.Add(_totalNodes);
            _totalNodes.SetProperty<Margin, Space>(new Space(0, 10, 0, 0));

            _toolbar.Values.Add(paramDevice);
            _toolbar.Values.Add(groupNodeFilter);
            _toolbar.Values.Add(_infoChildNodesStackPanel);


            // Order matters: the button handlers above index this list as 0 for add and 1 for
            // delete, and Run processes selected commands in this order.
            Commands = new ObservableCollection<AtCommand>
            {
                new Commands.AddNodeWhitelist(),
                new Commands.DeleteNodeWhitelist(),
            };

            Data = new CommonPageData(
                   toolbar: _toolbar,
                   columns: _columns,
                   tables: _tableDatas,
                   actions: new DeviceActionType[1],
                   showCheckBox: false
               );
        }
        /// <summary>
        /// Validates the newline-separated address text and sends the addresses to the device
        /// function funcName as one list. Null text or more than 100 lines only logs an error and
        /// returns. An empty, non-digit or over-12-character line logs and throws
        /// InvalidOperationException naming its 1-based line, so nothing is sent unless every line
        /// passes. Cancellation is rethrown as a warning AtException.
        /// </summary>
        private async Task ExecuteNodeCommand(IDeviceSession session, string funcName, string funcParameter, CancellationToken cancellationToken)
        {
            try
            {
                if (funcParameter == null)
                {
                    _runtime.LogError(Main.GetString("CE841_ERROR_NO_NODE_ADDRESSES_SPECIFIED"));
                    return;
                }


                // Splits on CRLF, CR or LF, so "123\r\n456" gives two rows; a trailing line break
                // adds an empty last row, which then fails the empty-line check below.
                string[] rows = Regex.Split(funcParameter, @"\r\n|\r|\n");


                // The 100-line cap counts raw lines, before any trimming or validation.
                if (rows.Count() > 100)
                {
                    _runtime.LogError(Main.GetString("CE841_WARNING_MAXCOUNT_NODE"));
                    return;
                }
                List<string> modulesAddress = new List<string>();
                int amount = rows.Length;
                Regex regex = new Regex(@"^\d+$", RegexOptions.Compiled);
                for (int i = 0; i < rows.Length; i++)
                {
                    int lineIndex = i + 1;
                    // Trimming lets surrounding spaces pass, so " 42 " is accepted and sent as
                    // "42".
                    string addr = (rows[i] ?? string.Empty).Trim();
                    if (string.IsNullOrEmpty(addr))
                    {
                        string message = string.Format(Main.GetString("CE841_WARNING_LINE_NODE_ADDRESS_EMPTY"), lineIndex);
                        _runtime.LogError(message);
                        throw new InvalidOperationException(message);
                    }
                    if (!regex.IsMatch(addr))
                    {
                        string message = string.Format(Main.GetString("CE841_WARNING_LINE_NODE_ADDRESS_INVALID"), lineIndex, addr);
                        _runtime.LogError(message);
                        throw new InvalidOperationException(message);
                    }
                    // Length is counted after trimming: "123456789012" (12 digits) passes, while a
                    // 13-digit address is rejected.
                    if (addr.Length > 12)
                    {
                        string message = string.Format(Main.GetString("CE841_WARNING_LINE_MODULE_ADDRESS_TOO_LONG"), lineIndex, addr);
                        _runtime.LogError(message);
                        throw new InvalidOperationException(message);
                    }
                    modulesAddress.Add(addr);
                }
                if (modulesAddress.Count == 0)
                {
                    _runtime.LogInfo(string.Format(Main.GetString("CE841_INFO_NO_VALID_ADDRESSES"), amount));
                    return;
                }
                // The whole validated list goes to the device in a single call.
                await session.Invoke(funcName, modulesAddress, cancellationToken);
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is logged as a warning and surfaced as a warning-level AtException
                // that keeps the original exception as its inner exception.
                string message = Main.GetString("Log_CcoCancellation");
                _runtime.LogWarning(message);
                throw new AtException(MessageType.Warning, message, ex);
            }
            catch (Exception ex)
            {
                // Other failures, including the validation exceptions thrown above, are logged
                // with their message and rethrown unchanged.
                _runtime.LogError(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Chooses the device state key for a Read: one specific symbol, matched case-insensitively
        /// with the invariant culture, reads the FROM_ONE key; any other symbol, including null or
        /// blank, reads FROM_ZERO.
        /// </summary>
        private string GetStateKey(string symbol)
        {
            if (string.IsNullOrWhiteSpace(symbol))
                return "ST_GET_SLAVE_NODE_INFO_FROM_ZERO";

            return symbol.Equals("CE841 (HPLC+HRF) V2", StringComparison.InvariantCultureIgnoreCase)
                ? "ST_GET_SLAVE_NODE_INFO_FROM_ONE"
                : "ST_GET_SLAVE_NODE_INFO_FROM_ZERO";
        }
        /// <summary>
        /// Handles the page's device actions: Read refreshes the whitelist display and Run executes
        /// the selected commands; other action types do nothing.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;
            switch (context.DeviceActionType)
            {

                case DeviceActionType.Read:
                    {
                        var response = await session.ReadState(GetStateKey(_deviceVersion.Symbol), cancellationToken);
                        // A null response leaves the caption and the table as they were.
                        if (response == null)
                            break;
                        // For example, a response containing "Total: 3" sets the caption to the
                        // localized label followed by " 3"; without a match the caption keeps its
                        // previous text.
                        var totalNode = Regex.Match(response, @"Total:\s*(\d+)");
                        if (totalNode.Success)
                        {
                            _totalNodes.Caption = Main.GetString("CE841_INFO_CHILD_NODES") + " " + totalNode.Groups[1].Value;
                        }
                        // Takes the fourth colon-separated segment of the response as a JSON array
                        // of numbers; for example, a fourth segment of [101,202] deserializes to
                        // two longs.
                        string nodesArray = response.Split(":")[3];

                        var nodes = JsonSerializer.Deserialize<long[]>(nodesArray);

                        // Keys are 1-based row numbers, so [101,202] becomes the rows (1, 101) and
                        // (2, 202).
                        var tableData = new Dictionary<long, long>();
                        for (long i = 0; i < nodes.Length; i++)
                        {
                            tableData.Add(i + 1, nodes[i]);
                        }
                        var dto = tableData.Select(data =>
                        new ResultsExchangeWhiteList
                        {
                            NumberAddress = data.Key.ToString(),
                            AddressesDevice = data.Value.ToString()
                        });
                        // Clearing right before refilling replaces the previous read's rows
                        // instead of appending to them.
                        _tableDatas.Clear();
                        foreach (var item in dto)
                        {
                            _tableDatas.Add(item);
                        }

                        break;
                    }
                case DeviceActionType.Run:
                    // Only commands in the Selected state run, one at a time in list order, and an
                    // exception from one stops the rest.
                    foreach (var command in Commands.Where(x => x.State == AtCommandState.Selected))
                    {
                        // Both commands read the same text area; they differ only in the device
                        // function name they pass.
                        Func<Task> func = command switch
                        {
                            Whitelist.Commands.AddNodeWhitelist => () => ExecuteNodeCommand(session, "FUNC_ADD_NODE", _inputAddNode?.Value?.ToString(), cancellationToken),
                            Whitelist.Commands.DeleteNodeWhitelist => () => ExecuteNodeCommand(session, "FUNC_REMOVE_NODE", _inputAddNode?.Value?.ToString(), cancellationToken),
                        };

                        await func();
                    }

                    break;
            }
        }

        /// <summary>
        /// Detaches the button click handlers set up in the constructor.
        /// </summary>
        public void Dispose()
        {
            _btnAddNode.Clicked -= _btnAddNodeClicked;
            _btnDeleteNode.Clicked -= _btnDeleteNodeClicked;
        }
    }
}
