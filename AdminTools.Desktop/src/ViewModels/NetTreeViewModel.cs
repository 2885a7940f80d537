using System.Collections.ObjectModel;
using AdminTools.Common;
using AdminTools.Common.Overlay;
using AdminTools.Panels.NetTree;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.ViewModels;

/// <summary>
/// An entry of the net tree: an object (its devices below it) or a device.
/// </summary>
public partial class NetTreeItem(object source, string caption) : ObservableObject
{
    /// <summary>
    /// The AtNetObject or AtNetDevice this entry stands for; selection is matched on it by
    /// reference.
    /// </summary>
    public object Source { get; } = source;

    [ObservableProperty]
    private string _caption = caption;

    /// <summary>
    /// Items are made anew on each Refresh, so the tree shows expanded after every rebuild.
    /// </summary>
    [ObservableProperty]
    private bool _isExpanded = true;

    public ObservableCollection<NetTreeItem> Children { get; } = [];
}

/// <summary>
/// The net: its objects and their devices, and their adding, editing and deleting through the core.
/// </summary>
public partial class NetTreeViewModel(IAdminToolsCore core, IAdminToolsLibraryStore libraries, OverlayManager overlay, IExceptionHandler errors) : ObservableObject
{
    private AtNet? _net;

    public IAdminToolsCore Core { get; } = core;

    public IAdminToolsLibraryStore Libraries { get; } = libraries;

    public ObservableCollection<NetTreeItem> Items { get; } = [];

    [ObservableProperty]
    private NetTreeItem? _selectedItem;

    /// <summary>
    /// With a device selected, this gives the object that holds it, so a device can be added next
    /// to the selected one.
    /// </summary>
    public AtNetObject? SelectedObject => SelectedItem?.Source as AtNetObject ?? (SelectedDevice is { } d ? ObjectOf(d) : null);

    public AtNetDevice? SelectedDevice => SelectedItem?.Source as AtNetDevice;

    /// <summary>
    /// The two derived properties are not observable themselves, so their change is announced here.
    /// The root state gets null when an object or nothing is selected.
    /// </summary>
    partial void OnSelectedItemChanged(NetTreeItem? value)
    {
        OnPropertyChanged(nameof(SelectedObject));
        OnPropertyChanged(nameof(SelectedDevice));
        Core.RootState.SelectedDevice = SelectedDevice;
    }

    public async Task Load()
    {
        // A null result leaves the tree empty.
        _net = (await Core.Get<AtNet>()).Result;
        Refresh();
    }

    /// <summary>
    /// Builds the tree again from the net, keeping the selection.
    /// </summary>
    public void Refresh()
    {
        // The old items are discarded, so the selection is found again by its source. A source no
        // longer in the net leaves nothing selected.
        var selected = SelectedItem?.Source;
        Items.Clear();
        NetTreeItem? reselect = null;
        foreach (var netObject in _net?.Objects ?? [])
        {
            var item = new NetTreeItem(netObject, netObject.Caption);
            foreach (var device in netObject.NetDevices)
            {
                var child = new NetTreeItem(device, device.Caption ?? "");
                item.Children.Add(child);
                if (ReferenceEquals(device, selected)) reselect = child;
            }
            Items.Add(item);
            if (ReferenceEquals(netObject, selected)) reselect = item;
        }
        // Setting this runs OnSelectedItemChanged, which also updates the root state.
        SelectedItem = reselect;
    }

    /// <summary>
    /// Null when there is no net or no object lists the device.
    /// </summary>
    public AtNetObject? ObjectOf(AtNetDevice device) => _net?.Objects.FirstOrDefault(x => x.NetDevices.Contains(device));

    /// <summary>
    /// Returns null when the request fails, because Try hands the error on and gives default.
    /// </summary>
    public async Task<AtNetObject?> AddObject(string caption) => await Try(async () =>
    {
        var netObject = await Core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest(caption));
        Refresh();
        SelectedItem = Items.FirstOrDefault(x => ReferenceEquals(x.Source, netObject));
        return netObject;
    });

    public async Task RenameObject(AtNetObject netObject, string caption) => await Try(async () =>
    {
        // The caption is changed on the object itself before the request is sent.
        netObject.Caption = caption;
        await Core.Send(new UpdateNetObjectRequest(netObject));
        Refresh();
        return true;
    });

    /// <summary>
    /// Shown after a device is added or saved, so the selection follows it.
    /// </summary>
    public void Select(AtNetDevice device)
    {
        Refresh();
        // Only devices are searched, not objects.
        SelectedItem = Items.SelectMany(x => x.Children).FirstOrDefault(x => ReferenceEquals(x.Source, device));
    }

    [RelayCommand]
    private void AddObjectForm() => ShowForm(NetForms.ObjectForm(this, null));

    [RelayCommand]
    private void AddDeviceForm()
    {
        if (SelectedObject is { } netObject)
            ShowForm(NetForms.DeviceForm(new DeviceFormViewModel(this, netObject, null)));
    }

    [RelayCommand]
    private void EditForm()
    {
        // A selected device wins over an object. A device with no object opens no form.
        if (SelectedDevice is { } device && ObjectOf(device) is { } netObject)
            ShowForm(NetForms.DeviceForm(new DeviceFormViewModel(this, netObject, device)));
        else if (SelectedItem?.Source is AtNetObject obj)
            ShowForm(NetForms.ObjectForm(this, obj));
    }

    [RelayCommand]
    private async Task Delete()
    {
        // A failed delete is handled by Try; the selection is still cleared and the tree rebuilt.
        switch (SelectedItem?.Source)
        {
            case AtNetDevice device:
                await Try(async () => { await Core.Send(new DeleteNetDeviceRequest(device)); return true; });
                break;
            case AtNetObject netObject:
                await Try(async () => { await Core.Send(new DeleteNetObjectRequest(netObject)); return true; });
                break;
        }
        // Cleared before Refresh so the deleted entry is not selected again.
        SelectedItem = null;
        Refresh();
    }

    private void ShowForm(Avalonia.Controls.Control form)
    {
        overlay.SetOverlay(form, null);
        overlay.Show();
    }

    public void CloseForm() => overlay.Hide();

    /// <summary>
    /// An exception goes to the handler and default is returned: null for references, false for
    /// bool.
    /// </summary>
    public async Task<T?> Try<T>(Func<Task<T>> action)
    {
        try
        {
            return await action();
        }
        catch (Exception ex)
        {
            errors.HandleException(ex);
            return default;
        }
    }
}
