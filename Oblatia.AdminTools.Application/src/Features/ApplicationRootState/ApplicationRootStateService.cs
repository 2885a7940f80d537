using System.Globalization;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using RootStateEntity = Oblatia.AdminTools.Core.Models.ApplicationRootState;

namespace Oblatia.AdminTools.Application.Features.ApplicationRootState;

/// <summary>
/// The state of the running program (its culture, the selected device) and its one stored record.
/// </summary>
public sealed class ApplicationRootStateService(IAdminToolsStorageFactory storageFactory) : IApplicationRootStateProvider
{
    public AtApplicationState State { get; } = new();

    /// <summary>
    /// Writes the culture into the stored record, creating it on the first save.
    /// </summary>
    public async Task SaveRootState(CancellationToken cancellationToken = default)
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        var stored = storage.ApplicationState.Values.FirstOrDefault();
        if (stored is null)
        {
            stored = new RootStateEntity { Id = Guid.NewGuid() };
            storage.ApplicationState.Add(stored);
        }
        stored.Culture = State.CultureInfo.Name;
        await storage.SaveChangesAsync(cancellationToken);
    }

    internal void Load()
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        var stored = storage.ApplicationState.Values.FirstOrDefault();
        if (!string.IsNullOrEmpty(stored?.Culture))
            State.CultureInfo = CultureInfo.GetCultureInfo(stored.Culture);
    }
}

/// <summary>
/// Loads the stored state at start.
/// </summary>
public sealed class ApplicationRootStateInitializer(ApplicationRootStateService service) : IInitializer<IApplicationRootStateProvider>
{
    public Task Init(CancellationToken cancellation)
    {
        service.Load();
        return Task.CompletedTask;
    }
}
