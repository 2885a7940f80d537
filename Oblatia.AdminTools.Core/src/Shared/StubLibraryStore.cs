using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Core.Shared;

/// <summary>
/// A library store that holds no libraries, for where no library may be loaded (the UI designer).
/// </summary>
public class StubLibraryStore : IAdminToolsLibraryStore
{
    public LibraryStore<IDeviceLibrary> Devices { get; } = new([]);

    public LibraryStore<IChannelLibrary> Channels { get; } = new([]);

    public LibraryStore<IProtocolLibrary> Protocols { get; } = new([]);

    public LibraryStore<AtLibraryUI> DevicesLibraryUI { get; } = new([]);
}
