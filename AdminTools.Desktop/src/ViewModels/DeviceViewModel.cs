using AdminTools.Common.Overlay;
using AdminTools.Dialogs;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.Dialogs;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.ViewModels;

/// <summary>
/// The device chosen in the net: the tree of its library, the page of the chosen node, its session
/// and the exchanges of the chosen node (read, write, a page command) run as jobs of the core.
/// </summary>
public partial class DeviceViewModel(AtNetDevice device, IAdminToolsCore core, IExceptionHandler errors, OverlayManager overlay) : ObservableObject
{
    public AtNetDevice Device { get; } = device;

    public IEnumerable<TreeNode> Nodes => Device.Data.TreeNodes;

    [ObservableProperty]
    private TreeNode? _selectedNode = device.SelectedNode;

    public Page? SelectedPage => SelectedNode?.PageObj;

    partial void OnSelectedNodeChanged(TreeNode? value)
    {
        Device.SelectedNode = value;
        // The page chosen is the node's selected element in the device's store (Excel "selected" saves it).
        if (value?.PageObj is not null)
            (Device as AtNetDeviceImpl)?.LibraryDevice.DeviceContext?.Store?.Save(value.Symbol + ".UI.SelectedElement", value.Symbol);
        OnPropertyChanged(nameof(SelectedPage));
    }

    [RelayCommand]
    private Task OpenSession() => Run(() => core.OpenSession(Device));

    [RelayCommand]
    private Task CloseSession() => Run(() => core.CloseSession(Device));

    [RelayCommand]
    private Task Read() => Exchange(DeviceActionType.Read);

    [RelayCommand]
    private Task Write() => Exchange(DeviceActionType.Write);

    /// <summary>The checked commands of the chosen node (a commands page's relay or other commands) are run.</summary>
    [RelayCommand]
    private Task Execute() => Exchange(DeviceActionType.Execute);

    /// <summary>
    /// The command is selected for execution and the page's node is exchanged with Execute, which
    /// runs the selected commands.
    /// </summary>
    public Task RunCommand(AtCommand command)
    {
        command.State = AtCommandState.SelectedExecution;
        return Exchange(DeviceActionType.Execute);
    }

    /// <summary>
    /// A node's own command (CE805M configuration: apply) runs as its library defines it: after the
    /// dialog the library registered for it, when that one always asks and the user confirms.
    /// </summary>
    public async Task RunNodeCommand(AtCommand command)
    {
        if (command.ConfirmationRequired && DialogsRegistry.GetDescriptorBySymbol(command.ConfirmationDialogSymbol ?? "") is ConfirmationDialogDescriptor { AskAlways: true } dialog
            && !await Dialog.Confirm(overlay, dialog.ToConfirmationDialog()))
            return;
        await RunCommand(command);
    }

    /// <summary>
    /// The chosen node (its page and the pages below it) is read or written through the core, as a
    /// job whose progress the jobs list shows.
    /// </summary>
    public Task Exchange(DeviceActionType action) => SelectedNode is { } node
        ? Run(() => core.RunExchangeCommon(action, node))
        : Task.CompletedTask;

    private async Task Run(Func<Task> action)
    {
        try
        {
            await action();
        }
        catch (Exception ex)
        {
            errors.HandleException(ex);
        }
    }
}
