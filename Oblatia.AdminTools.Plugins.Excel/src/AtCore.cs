using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Application.Features.Channels;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Features.Protocols;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// The core as the export and import call it: the shell's core, and the host's libraries and the
/// net's channels and protocols. A channel or protocol given to a device is bound when the device
/// is updated.
/// </summary>
public class AtCore(IAdminToolsCore core, IServiceProvider? services = null)
{
  /// <summary>
  /// The pending channel and protocol per device. The dictionary is static, so it is shared by
  /// every AtCore. An entry stays until AtNetDeviceUpdate sends it. All access locks the
  /// dictionary.
  /// </summary>
  private static readonly Dictionary<AtNetDevice, (AtNetCommChannel? Channel, AtNetExchangeProtocol? Protocol)> Links = [];

  /// <summary>
  /// With no service provider, every lookup built on this yields an empty list or null.
  /// </summary>
  private IAdminToolsLibraryStore? Libraries => services?.GetService<IAdminToolsLibraryStore>();

  public AtApplicationState ApplicationState => core.RootState;

  public async Task<AtNet> GetAtNet() => (await core.Get<AtNet>()).Result;

  public List<DeviceLibraryFs> GetAllDeviceLibraryFs() =>
    Libraries?.DevicesLibraryUI.Select(x => x.Value.DeviceLibraryFs).ToList() ?? [];

  public List<DirectoryLibraryFs> GetDirectoryLibraryFs(LibraryType type) => type switch
  {
    LibraryType.CommChannel => Libraries?.Channels.Select(x => x.Value.ToAtDirectoryLibraryFs()).ToList() ?? [],
    LibraryType.Protocol => Libraries?.Protocols.Select(x => x.Value.ToAtDirectoryLibraryFs()).ToList() ?? [],
    _ => []
  };

  public Task<AtNetObject> AddAtNetObject(string caption) => core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest(caption));

  public async Task<AtNetDevice?> AddAtNetDeviceToAtNetObject(AtNetObject netObject, DeviceLibraryFs library, string caption, DeviceVersion? version, string? serialNumber)
  {
    // The library is matched by reference, so an equal copy of DeviceLibraryFs finds nothing and
    // the method returns null.
    var uiLibrary = Libraries?.DevicesLibraryUI.FirstOrDefault(x => ReferenceEquals(x.Value.DeviceLibraryFs, library)).Value;
    // With no version given, the library's first version is used. If there is no UI library or no
    // version at all, the result is null.
    if (uiLibrary == null || (version ?? library.DevVersions.FirstOrDefault()) is not { } deviceVersion)
      return null;
    return await core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, caption, uiLibrary.Symbol, deviceVersion.Symbol, SerialNumber: serialNumber));
  }

  public List<AtNetCommChannel> AtNetCommChannelsGet() => services?.GetService<AtNetCommChannelStore>()?.Values.ToList() ?? [];

  public List<AtNetExchangeProtocol> AtNetProtocolsGet() => services?.GetService<AtNetExchangeProtocolLibraryStore>()?.Values.ToList() ?? [];

  /// <summary>
  /// Blocks on the send until the channel exists, then sets the caption on it.
  /// </summary>
  public AtNetCommChannel? AtNetCommChannelCreate(DirectoryLibraryFs library, string caption) =>
    Named(core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest(library.Symbol)).GetAwaiter().GetResult(), caption);

  public AtNetExchangeProtocol? AtNetExchangeProtocolCreate(DirectoryLibraryFs library, string caption) =>
    Named(core.Send<AddNetProtocolRequest, AtNetExchangeProtocol>(new AddNetProtocolRequest(library.Symbol)).GetAwaiter().GetResult(), caption);

  /// <summary>Stores the device with the channel and protocol given to it.</summary>
  public Task AtNetDeviceUpdate(AtNetDevice device)
  {
    // The links are read before the entry is dropped, so a pending pair is the one sent. With
    // nothing pending, the device's own channel and protocol are sent.
    var (channel, protocol) = LinksOf(device);
    lock (Links) Links.Remove(device);
    return core.Send(new UpdateNetDeviceRequest(device, channel, protocol));
  }

  public Task AtNetCommChannelSaveChanges(AtNetCommChannel? channel) =>
    channel == null ? Task.CompletedTask : services?.GetService<AtNetCommChannelStore>()?.Save(channel) ?? Task.CompletedTask;

  /// <summary>The protocol's settings are stored with the devices that use it.</summary>
  public async Task AtNetExchangeProtocolSaveChanges(AtNetExchangeProtocol? protocol)
  {
    // Each device whose Protocol equals this one is stored again. A null protocol matches devices
    // that have none.
    foreach (var device in (await GetAtNet()).Objects.SelectMany(x => x.NetDevices).Where(x => x.Protocol == protocol))
      await AtNetDeviceUpdate(device);
  }

  internal static (AtNetCommChannel? Channel, AtNetExchangeProtocol? Protocol) LinksOf(AtNetDevice device)
  {
    lock (Links)
      return Links.TryGetValue(device, out var links) ? links : ((device as AtNetDeviceImpl)?.Channel, (device as AtNetDeviceImpl)?.Protocol);
  }

  internal static void Link(AtNetDevice device, (AtNetCommChannel?, AtNetExchangeProtocol?) links)
  {
    // Overwrites any pending pair for this device.
    lock (Links) Links[device] = links;
  }

  private static T Named<T>(T element, string caption) where T : NetDirectoryLib
  {
    element.Caption = caption;
    return element;
  }
}

/// <summary>The tree, store, channel and protocol of a net device as the export and import reach them.</summary>
public static class AtNetDeviceLinks
{
  extension(AtNetDevice device)
  {
    public AtNetCommChannel? CommChannel
    {
      get => AtCore.LinksOf(device).Channel;
      // Setting one link keeps the other as it currently reads, whether pending or the device's
      // own.
      set => AtCore.Link(device, (value, AtCore.LinksOf(device).Protocol));
    }

    public AtNetExchangeProtocol? Protocol
    {
      get => AtCore.LinksOf(device).Protocol;
      set => AtCore.Link(device, (AtCore.LinksOf(device).Channel, value));
    }

    public IEnumerable<TreeNode> TreeNodes => device.Data.TreeNodes;

    /// <summary>The device's own key-value store.</summary>
    public IKeyValueStore? GetStore() => (device as AtNetDeviceImpl)?.LibraryDevice.DeviceContext?.Store;
  }
}
