using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace AdminTools.ViewModels;

/// <summary>
/// A choice of library in the device form: its symbol and name.
/// </summary>
public record LibraryChoice(string Symbol, string Name)
{
    public override string ToString() => $"{Name} ({Symbol})";
}

/// <summary>
/// The form of a device: caption and serial number, its device library and version (chosen when it
/// is added), the channel and protocol it talks through with their settings. Choosing a channel or
/// protocol library makes a new channel or protocol of it; Save stores the device and the values of
/// the settings editors. One made that the device does not keep (another choice, Cancel) is deleted.
/// </summary>
public partial class DeviceFormViewModel : ObservableObject
{
    private readonly NetTreeViewModel _net;
    private readonly AtNetObject _netObject;
    private readonly bool _loading;
    // The channels and protocols made here that no stored device holds yet.
    private readonly List<object> _made = [];

    public DeviceFormViewModel(NetTreeViewModel net, AtNetObject netObject, AtNetDevice? device)
    {
        _net = net;
        _netObject = netObject;
        Device = device;
        Libraries = net.Libraries.DevicesLibraryUI.Select(x => x.Value).OrderBy(x => x.Name).ToList();
        _loading = true;
        if (device is AtNetDeviceImpl impl)
        {
            Caption = impl.Caption ?? "";
            SerialNumber = impl.SerialNumber ?? "";
            SelectedLibrary = impl.Library;
            SelectedVersion = impl.Version;
            FillSession(impl.Data.Session);
            Channel = impl.Channel;
            Protocol = impl.Protocol;
            SelectedChannelLibrary = ChannelLibraries.FirstOrDefault(x => x.Symbol == impl.Channel?.Data?.DirectoryLibFs.Symbol);
            SelectedProtocolLibrary = ProtocolLibraries.FirstOrDefault(x => x.Symbol == impl.Protocol?.Data?.DirectoryLibFs.Symbol);
        }
        else
        {
            Caption = Common.Strings.NewDevice;
            SelectedLibrary = Libraries.FirstOrDefault();
        }
        _loading = false;
    }

    public NetTreeViewModel Net => _net;

    public AtNetDevice? Device { get; private set; }

    public bool IsNew => Device is null;

    [ObservableProperty]
    private string _caption = "";

    [ObservableProperty]
    private string _serialNumber = "";

    public List<AtLibraryUI> Libraries { get; }

    [ObservableProperty]
    private AtLibraryUI? _selectedLibrary;

    [ObservableProperty]
    private List<DeviceVersion> _versions = [];

    [ObservableProperty]
    private DeviceVersion? _selectedVersion;

    // The device's session settings (kept with the device, read by its library when it opens a session).
    [ObservableProperty]
    private string _sessionAddress = "";

    [ObservableProperty]
    private string _sessionUserName = "";

    [ObservableProperty]
    private string _sessionPassword = "";

    [ObservableProperty]
    private int _sessionTimeout;

    [ObservableProperty]
    private List<LibraryChoice> _channelLibraries = [];

    [ObservableProperty]
    private LibraryChoice? _selectedChannelLibrary;

    [ObservableProperty]
    private List<LibraryChoice> _protocolLibraries = [];

    [ObservableProperty]
    private LibraryChoice? _selectedProtocolLibrary;

    [ObservableProperty]
    private AtNetCommChannel? _channel;

    [ObservableProperty]
    private AtNetExchangeProtocol? _protocol;

    public ObservableCollection<SettingsPage> ChannelPages { get; } = [];

    public ObservableCollection<SettingsPage> ProtocolPages { get; } = [];

    /// <summary>
    /// The channels and protocols offered are those the device library names (all when it names none).
    /// </summary>
    partial void OnSelectedLibraryChanged(AtLibraryUI? value)
    {
        Versions = value?.DeviceLibraryFs.DevVersions ?? [];
        SelectedVersion = Versions.FirstOrDefault();
        var fs = value?.DeviceLibraryFs;
        ChannelLibraries = _net.Libraries.Channels.Where(x => fs is null || fs.CommChannelsIds.Count == 0 || fs.CommChannelsIds.Contains(x.Key))
            .Select(x => new LibraryChoice(x.Key, x.Value.Name)).ToList();
        ProtocolLibraries = _net.Libraries.Protocols.Where(x => fs is null || fs.ExchProtocolsIds.Count == 0 || fs.ExchProtocolsIds.Contains(x.Key))
            .Select(x => new LibraryChoice(x.Key, x.Value.Name)).ToList();
    }

    partial void OnSelectedVersionChanged(DeviceVersion? value)
    {
        if (IsNew && value is not null && SelectedLibrary is { } library)
            FillSession(library.GetDefaultSessionData(value));
    }

    private void FillSession(DeviceSessionData? session)
    {
        SessionAddress = session?.DestinationAddr ?? "";
        SessionUserName = session?.UserName ?? "";
        SessionPassword = session?.Password ?? "";
        SessionTimeout = session?.Timeout ?? 0;
    }

    partial void OnSelectedChannelLibraryChanged(LibraryChoice? value)
    {
        if (_loading || value is null || value.Symbol == Channel?.Data?.DirectoryLibFs.Symbol) return;
        _ = Make(async () => { await Drop(Channel); _made.Add(Channel = await _net.Core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest(value.Symbol))); });
    }

    partial void OnSelectedProtocolLibraryChanged(LibraryChoice? value)
    {
        if (_loading || value is null || value.Symbol == Protocol?.Data?.DirectoryLibFs.Symbol) return;
        _ = Make(async () => { await Drop(Protocol); _made.Add(Protocol = await _net.Core.Send<AddNetProtocolRequest, AtNetExchangeProtocol>(new AddNetProtocolRequest(value.Symbol))); });
    }

    partial void OnChannelChanged(AtNetCommChannel? value) => Fill(ChannelPages, value?.Data?.SettingsPages);

    partial void OnProtocolChanged(AtNetExchangeProtocol? value) => Fill(ProtocolPages, value?.Data?.SettingsPages);

    private static void Fill(ObservableCollection<SettingsPage> target, IEnumerable<SettingsPage>? pages)
    {
        target.Clear();
        foreach (var page in pages ?? []) target.Add(page);
    }

    private Task Make(Func<Task> make) => _net.Try(async () => { await make(); return true; });

    /// <summary>
    /// Deletes a channel or protocol made here that no stored device holds.
    /// </summary>
    private async Task Drop(object? made)
    {
        if (made is null || !_made.Remove(made)) return;
        if (made is AtNetCommChannel channel) await _net.Core.Send(new DeleteNetChannelRequest(channel));
        else await _net.Core.Send(new DeleteNetProtocolRequest((AtNetExchangeProtocol)made));
    }

    /// <summary>
    /// Adds the device (a new one) and stores it with its channel and protocol and their settings.
    /// </summary>
    public async Task<bool> Save()
    {
        var saved = await _net.Try(async () =>
        {
            if (Device is null)
            {
                if (SelectedLibrary is null || SelectedVersion is null) return false;
                Device = await _net.Core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(_netObject, Caption,
                    SelectedLibrary.Symbol, SelectedVersion.Symbol, Channel, Protocol, SerialNumber));
                _made.Clear();
                var impl = Device as AtNetDeviceImpl;
                Channel ??= impl?.Channel;
                Protocol ??= impl?.Protocol;
            }
            var stored = (Device.Caption, Device.SerialNumber, Device.Data.Session);
            Device.Caption = Caption;
            Device.SerialNumber = SerialNumber;
            var session = Device.Data.Session = new DeviceSessionData();
            session.DestinationAddr = SessionAddress;
            session.UserName = SessionUserName;
            session.Password = SessionPassword;
            session.Timeout = SessionTimeout;
            // A refused save leaves the device as stored.
            try { await _net.Core.Send(new UpdateNetDeviceRequest(Device, Channel, Protocol)); }
            catch { (Device.Caption, Device.SerialNumber, Device.Data.Session) = stored; throw; }
            _made.Clear();
            return true;
        });
        if (saved && Device is not null) _net.Select(Device);
        return saved;
    }

    /// <summary>
    /// Drops the edits: the channels and protocols made here are deleted, the device's channel and protocol
    /// settings editors take the stored values again.
    /// </summary>
    public Task Cancel() => Make(async () =>
    {
        foreach (var made in _made.ToList()) await Drop(made);
        if (Device is not null) await _net.Core.Send(new CancelNetDeviceEditRequest(Device));
    });
}
