/*
 * Builds the four library stores the admin tools use, loading each kind of library from its
 * configured path. Channel, protocol and device libraries are wrapped so that failures in their
 * factories produce placeholder objects instead of exceptions.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Infrastructure.LibraryStore.Internal;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using System;


namespace Oblatia.AdminTools.Infrastructure.LibraryStore;

public class LibraryStoreDefault : IAdminToolsLibraryStore
{
    public readonly LibraryStoreConfig _config;

    public LibraryStoreDefault(LibraryStoreConfig config, Runtime runtime, IServiceProvider serviceProvider)
    {
        _config = config;

        // All four stores are loaded here in the constructor, once per instance.
        Channels = CreateLibraryStoreOf<IChannelLibrary>(_config.ChannelsLibsPath, runtime);
        Protocols = CreateLibraryStoreOf<IProtocolLibrary>(_config.ProtocolsLibsPath, runtime);
        Devices = CreateLibraryStoreOf<IDeviceLibrary>(_config.DevicesLibsPath, runtime);

        // Only the UI store gets the service provider; the other three pass the null default.
        DevicesLibraryUI = CreateLibraryStoreOf<AtLibraryUI>(_config.DevicesUILibsPath, runtime, serviceProvider);
    }


    public LibraryStore<IDeviceLibrary> Devices { get; }


    public LibraryStore<IChannelLibrary> Channels { get; }


    public LibraryStore<IProtocolLibrary> Protocols { get; }


    public LibraryStore<AtLibraryUI> DevicesLibraryUI { get; }


    private static LibraryStore<T> CreateLibraryStoreOf<T>(string path, Runtime runtime,
        IServiceProvider? serviceProvider = null)
        where T : class, ILibrary
    {
        // The raw loader result is not kept; only the store returned by Wrap with ToSafeLibrary is
        // exposed.
        var raw = new LibraryStore<T>(LibraryLoader.LoadDrivers<T>(path, runtime, serviceProvider, desearilizeIfNotFoundFile: true));
        return raw.Wrap(ToSafeLibrary);
    }


    private static T ToSafeLibrary<T>(T original) where T : class, ILibrary
    {
        // The first matching case wins, so a library implementing several of these interfaces gets
        // the channel wrapper. A library matching none of the three is returned unchanged.
        return original switch
        {
            IChannelLibrary channel => new SafeChannelLibraryWrapper(channel) as T,
            IProtocolLibrary protocol => new SafeProtocolLibraryWrapper(protocol) as T,
            IDeviceLibrary device => new SafeDeviceLibraryWrapper(device) as T,
            _ => original
        };
    }
}
