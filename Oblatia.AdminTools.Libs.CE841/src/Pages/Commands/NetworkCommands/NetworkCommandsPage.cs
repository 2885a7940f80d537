/*
 * Builds a CE841 page with Clear, Rebuild and Ping buttons above a status caption, and runs the
 * matching device commands. A button click only sends a RunCommandRequest for the command at a
 * fixed position in Commands. The actual work happens later in Exchange: on an execute action, it
 * writes one device state symbol per selected command through the session and puts the localized
 * success or error text into the status caption. Which buttons appear depends on the device
 * version symbol passed in. Dispose detaches the click handlers installed by the constructor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE841.Common;
using Oblatia.AdminTools.Libs.CE841.Pages.Commands.NetworkCommands.Commands;
using Oblatia.AdminTools.Libs.CE841.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.NetworkCommands;

[AtLibraryKey("CE841_LIB_NODE_NETWORK_COMMANDS_PAGE")]
[AtNode("CE841_LIB_NODE_COMMANDS/CE841_NETWORK_COMMANDS")]
// ReSharper disable once UnusedType.Global
public class NetworkCommandsPage : Page
{
    private readonly DeviceVersion _deviceVersion;

    private CommonDataPageZone<IDrawableWidget> _toolbar;
    /// <summary>
    /// Nothing in this class adds to these two collections; they are only handed to CommonPageData,
    /// giving the page a table with no columns or rows of its own.
    /// </summary>
    private readonly ObservableCollection<Parameter> _tableDatas;
    private readonly List<AtDataColumn> _columns;

    private AtStackPanel _panelStateOfCommand;
    /// <summary>
    /// Status line whose caption ExecuteAtCommand overwrites with the outcome of the latest
    /// command.
    /// </summary>
    private ParameterValueWithCaption _stateOfCommand;

    private readonly AtPushButton _btnClear;
    private readonly AtPushButton _btnRebuild;
    private readonly AtPushButton _btnPingTest;

    /// <summary>
    /// The handlers are kept in fields so that Dispose can remove exactly the delegates that were
    /// subscribed.
    /// </summary>
    private readonly EventHandler _btnRebuildClicked;
    private readonly EventHandler _btnClearClicked;
    private readonly EventHandler _btnPingTestClicked;

    private Runtime _runtime;

    /// <summary>
    /// Страница управления
    /// </summary>
    /// <param name="runtime"></param>
    public NetworkCommandsPage(Runtime runtime, DeviceVersion deviceVersion)
    {
        _deviceVersion = deviceVersion;
        _tableDatas = new ObservableCollection<Parameter>();
        _columns = new List<AtDataColumn>();
        _toolbar = new CommonDataPageZone<IDrawableWidget>();

        _btnClear = new AtPushButton
        {
            IsEnabled = true,
            Caption = Main.GetString("CE841_BTN_CLEAR"),
            Icon = ResourcesIcons.Ico_ClearCommand
        };
        _btnClear.SetProperty<BackgroundColor, Color>(ColorConstants.WhiteColor);
        _btnClear.SetProperty<ForegroundColor, Color>(ColorConstants.PrimaryBlueColor);
        _btnClear.SetProperty<Height, double>(33);

        // Indexes Commands by position, so the collection built below must keep ClearCommand at 0,
        // RebuildCommand at 1 and PingTestCommand at 2; Commands is read at click time, after the
        // constructor has set it.
        _btnClearClicked = (s, e) => Main.Send(new RunCommandRequest(Commands[0]));
        _btnClear.Clicked += _btnClearClicked;

        _btnRebuild = new AtPushButton
        {
            IsEnabled = true,
            Caption = Main.GetString("CE841_BTN_REBUILD"),
            Icon = ResourcesIcons.Ico_RebuildCommand
        };
        _btnRebuild.SetProperty<BackgroundColor, Color>(ColorConstants.WhiteColor);
        _btnRebuild.SetProperty<ForegroundColor, Color>(ColorConstants.PrimaryBlueColor);
        _btnRebuild.SetProperty<Height, double>(33);
        _btnRebuildClicked = (s, e) => Main.Send(new RunCommandRequest(Commands[1]));
        _btnRebuild.Clicked += _btnRebuildClicked;

        _btnPingTest = new AtPushButton
        {
            IsEnabled = true,
            Caption = Main.GetString("CE841_BTN_PING"),
            Icon = ResourcesIcons.Ico_PingTestCommand
        };
        _btnPingTest.SetProperty<BackgroundColor, Color>(ColorConstants.WhiteColor);
        _btnPingTest.SetProperty<ForegroundColor, Color>(ColorConstants.PrimaryBlueColor);
        _btnPingTest.SetProperty<Height, double>(33);
        _btnPingTestClicked = (s, e) => Main.Send(new RunCommandRequest(Commands[2]));
        _btnPingTest.Clicked += _btnPingTestClicked;

        _panelStateOfCommand = new AtStackPanel {Orientation = PanelOrientation.Horizontal};
        _stateOfCommand = new ParameterValueWithCaption();
        _stateOfCommand.SetProperty<Margin, Space>(new Space(left: 0, top: 10, right: 0, bottom: 0));
        _panelStateOfCommand.Children.Add(_stateOfCommand);

        var toolbarStack = new AtStackPanel {Orientation = PanelOrientation.Horizontal};
        _runtime = runtime;
        toolbarStack.Children.Add(_btnClear);
        _btnClear.SetProperty<Margin, Space>(new Space(left: 0, top: 0, right: 10, bottom: 0));
        // Symbols are compared exactly and case-sensitively: Rebuild appears only for "CE841
        // (G3-PLC+RF)", Ping only for "CE841 (HPLC+HRF)", and any other symbol leaves Clear as the
        // only button.
        if (deviceVersion.Symbol.Equals("CE841 (G3-PLC+RF)"))
        {
            toolbarStack.Children.Add(_btnRebuild);
        }

        if (deviceVersion.Symbol.Equals("CE841 (HPLC+HRF)"))
        {
            toolbarStack.Children.Add(_btnPingTest);
        }


        // The toolbar zone shows the button row first, then the status caption row.
        _toolbar.Values.Add(toolbarStack);
        _toolbar.Values.Add(_panelStateOfCommand);

        Commands = new ObservableCollection<AtCommand>
        {
            new ClearCommand(),
            new RebuildCommand(),
            new PingTestCommand()
        };

        Data = new CommonPageData(_toolbar, _columns, _tableDatas);
    }

    public override async Task Exchange(
        PageExchangeContext context,
        CancellationToken cancellationToken)
    {
        var session = context.Session;

        // Commands run only on an execute action; other action types do nothing here.
        if (context.DeviceActionType == DeviceActionType.Execute)
        {
            // Commands selected for execution run one after another, in collection order.
            var commands = Commands.Where(x => x.State == AtCommandState.Selected);

            foreach (var command in commands)
            {
                // Each arm maps a command type to the state symbol to write and to the resource
                // keys for its success and error captions; a command of any other type has no arm
                // and makes the switch expression throw.
                Func<Task> action = command switch
                {
                    RebuildCommand => () =>
                        ExecuteAtCommand(session, "ST_START_NETWORK_REBUILDING", "CE841_REBUILCOMMAND_SUCCESS",
                            "CE841_REBUILCOMMAND_ERROR", null, cancellationToken),
                    ClearCommand => () =>
                        ExecuteAtCommand(session, "ST_PARAMETER_INITIALIZATION", "CE841_CLEARCOMMAND_SUCCESS",
                            "CE841_CLEARCOMMAND_ERROR", null, cancellationToken),
                    PingTestCommand => () =>
                        ExecuteAtCommand(session, "ST_PING_TEST", "CE841_PINGCOMMAND_SUCCESS",
                            "CE841_PINGCOMMAND_ERROR", null, cancellationToken)
                };
                // Awaited before the next command starts, so an exception stops the remaining
                // selected commands.
                await action();
            }
        }
    }

    /// <summary>
    /// Every caller in this page passes null for value.
    /// </summary>
    private async Task ExecuteAtCommand(
        IDeviceSession session,
        string writeStateSymbol,
        string successResourceKey,
        string errorResourceKey,
        string? value = null,
        CancellationToken cancellationToken = default)
    {
        try
        {
            // The boolean from WriteState decides the outcome: true logs at info level and shows
            // the success text, false logs an error and shows the error text.
            var isCompleted = await session.WriteState(writeStateSymbol, value, cancellationToken);
            if (isCompleted)
            {
                var message = Main.GetString(successResourceKey);
                _runtime.LogInfo(message);
                _stateOfCommand.Caption = message;
            }
            else
            {
                var message = Main.GetString(errorResourceKey);
                _runtime.LogError(message);
                _stateOfCommand.Caption = message;
            }
        }
        catch (OperationCanceledException oce)
        {
            var message = Main.GetString("Log_CcoCancellation");
            _runtime.LogWarning(message);
            throw new AtException(MessageType.Warning, message, oce);
        }
        catch (Exception ex)
        {
            _runtime.LogError(ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Unsubscribing the stored delegates removes the buttons' references to this page.
    /// </summary>
    public void Dispose()
    {
        _btnClear.Clicked -= _btnClearClicked;
        _btnRebuild.Clicked -= _btnRebuildClicked;
        _btnPingTest.Clicked -= _btnPingTestClicked;
    }
}
