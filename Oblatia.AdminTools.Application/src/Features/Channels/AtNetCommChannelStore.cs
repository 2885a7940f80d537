using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Channels;

/// <summary>
/// The channels of the net by the Id of their stored settings; each wraps a channel library with
/// its settings.
/// </summary>
public sealed class AtNetCommChannelStore(IAdminToolsStorageFactory storageFactory, IAdminToolsLibraryStore libraryStore) : NetStorageInMemoryCacheBase<AtNetCommChannel>
{
    /// <summary>
    /// Raised with each channel added (from the Channels panel or the device form).
    /// </summary>
    public event Action<AtNetCommChannel>? Added;

    /// <summary>
    /// Raised with each channel deleted (one the device form made and did not keep).
    /// </summary>
    public event Action<AtNetCommChannel>? Deleted;

    /// <summary>
    /// Stores the settings of a new channel of the library (its defaults where the JSON has no
    /// value) and adds the channel.
    /// </summary>
    public async Task<AtNetCommChannel> Create(string librarySymbol, string? settingsJson)
    {
        var library = libraryStore.Channels[librarySymbol];
        var channel = new ApplicationLevelAtNetCommChanel(Guid.NewGuid(), library, settingsJson) { Caption = library.Name };
        using var storage = storageFactory.CreateAdminToolsStorage();
        storage.Settings.Add(new LibrarySettings
        {
            Id = channel.Id,
            Name = library.Name,
            Created = DateTime.Now,
            Settings = channel.SettingsWrapper.ToJson(),
            RefLibrary = StoredLibraries.FindOrAdd(storage, Core.Models.LibraryType.Channel, librarySymbol),
        });
        await storage.SaveChangesAsync();
        SetValue(channel.Id, channel);
        Added?.Invoke(channel);
        return channel;
    }

    /// <summary>
    /// Takes the values of the channel's settings editors and stores them; a value that fails its
    /// setting's check stores nothing.
    /// </summary>
    public async Task Save(AtNetCommChannel channel)
    {
        if (channel is not ApplicationLevelAtNetCommChanel stored) return;
        AtLibrarySettingsWrapper.ThrowIfInvalid(stored.SettingsWrapper);
        stored.SettingsWrapper.UpdateSettingsFromEditors();
        using var storage = storageFactory.CreateAdminToolsStorage();
        var settings = storage.Settings.Values.FirstOrDefault(x => x.Id == stored.Id);
        if (settings is null) return;
        settings.Settings = stored.SettingsWrapper.ToJson();
        await storage.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes the channel with its stored settings.
    /// </summary>
    public async Task Delete(AtNetCommChannel channel)
    {
        if (channel is not ApplicationLevelAtNetCommChanel stored) return;
        using var storage = storageFactory.CreateAdminToolsStorage();
        if (storage.Settings.Values.FirstOrDefault(x => x.Id == stored.Id) is { } settings) storage.Settings.Delete(settings);
        await storage.SaveChangesAsync();
        Remove(stored.Id);
        Deleted?.Invoke(channel);
    }

    internal void Load()
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        foreach (var settings in storage.Settings.GetValues<ILibrarySettingsWithBaseLibInfo>()
                     .Where(x => x.RefLibrary != null && x.RefLibrary.Type == Core.Models.LibraryType.Channel).ToList())
        {
            if (!libraryStore.Channels.TryGetValue(settings.RefLibrary!.Name, out var library)) continue;
            SetValue(settings.Id, new ApplicationLevelAtNetCommChanel(settings.Id, library, settings.Settings) { Caption = settings.Name });
        }
    }
}

public sealed class AtNetCommChannelStoreInitializer(AtNetCommChannelStore store) : IInitializer<AtNetCommChannelStore>
{
    public Task Init(CancellationToken cancellation)
    {
        store.Load();
        return Task.CompletedTask;
    }
}
