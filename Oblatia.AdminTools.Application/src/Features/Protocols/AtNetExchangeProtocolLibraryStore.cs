using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Protocols;

/// <summary>
/// The protocols of the net by the Id of their stored settings; each wraps a protocol library with
/// its settings.
/// </summary>
public sealed class AtNetExchangeProtocolLibraryStore(IAdminToolsStorageFactory storageFactory, IAdminToolsLibraryStore libraryStore) : NetStorageInMemoryCacheBase<AtNetExchangeProtocol>
{
    public async Task<AtNetExchangeProtocol> Create(string librarySymbol, string? settingsJson)
    {
        var library = libraryStore.Protocols[librarySymbol];
        // The protocol Id is also the Id of its settings record, which is how Save, Delete and
        // Load find it.
        var protocol = new ApplicationLevelAtLibraryExchangeProtocol(Guid.NewGuid(), library, settingsJson) { Caption = library.Name };
        using var storage = storageFactory.CreateAdminToolsStorage();
        storage.Settings.Add(new LibrarySettings
        {
            Id = protocol.Id,
            Name = library.Name,
            Created = DateTime.Now,
            Settings = protocol.SettingsWrapper.ToJson(),
            RefLibrary = StoredLibraries.FindOrAdd(storage, Core.Models.LibraryType.Protocol, librarySymbol),
        });
        // The protocol is cached only after the save succeeds.
        await storage.SaveChangesAsync();
        SetValue(protocol.Id, protocol);
        return protocol;
    }

    public async Task Save(AtNetExchangeProtocol protocol)
    {
        // Other protocol kinds have no stored settings and are ignored.
        if (protocol is not ApplicationLevelAtLibraryExchangeProtocol stored) return;
        // Editor values are taken into the settings before they are serialized.
        stored.SettingsWrapper.UpdateSettingsFromEditors();
        using var storage = storageFactory.CreateAdminToolsStorage();
        var settings = storage.Settings.Values.FirstOrDefault(x => x.Id == stored.Id);
        if (settings is null) return;
        settings.Settings = stored.SettingsWrapper.ToJson();
        await storage.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes the protocol with its stored settings.
    /// </summary>
    public async Task Delete(AtNetExchangeProtocol protocol)
    {
        if (protocol is not ApplicationLevelAtLibraryExchangeProtocol stored) return;
        using var storage = storageFactory.CreateAdminToolsStorage();
        // The protocol is removed from the cache even when no settings record exists.
        if (storage.Settings.Values.FirstOrDefault(x => x.Id == stored.Id) is { } settings) storage.Settings.Delete(settings);
        await storage.SaveChangesAsync();
        Remove(stored.Id);
    }

    internal void Load()
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        foreach (var settings in storage.Settings.GetValues<ILibrarySettingsWithBaseLibInfo>()
                     .Where(x => x.RefLibrary != null && x.RefLibrary.Type == Core.Models.LibraryType.Protocol).ToList())
        {
            // Settings whose library is not loaded are skipped, and their record stays in storage.
            if (!libraryStore.Protocols.TryGetValue(settings.RefLibrary!.Name, out var library)) continue;
            // The caption comes from the stored name, while Create uses the library's name.
            SetValue(settings.Id, new ApplicationLevelAtLibraryExchangeProtocol(settings.Id, library, settings.Settings) { Caption = settings.Name });
        }
    }
}

public sealed class AtNetExchangeProtocolLibraryStoreInitializer(AtNetExchangeProtocolLibraryStore store) : IInitializer<AtNetExchangeProtocolLibraryStore>
{
    public Task Init(CancellationToken cancellation)
    {
        store.Load();
        return Task.CompletedTask;
    }
}
