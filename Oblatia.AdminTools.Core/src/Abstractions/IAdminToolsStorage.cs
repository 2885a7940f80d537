/*
 * Declares the disposable storage unit of work, with one generic CRUD repository per persisted
 * model, from app metadata and devices through notifications, favorites and scripts. Saving is
 * inherited from IUnitOfWork.
 */
using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IAdminToolsStorage : IUnitOfWork, IDisposable
{
    IGenericCrudRepository<AppMeta> AppMeta { get; }
    IGenericCrudRepository<AdminToolsDevice> Devices { get; }
    IGenericCrudRepository<LibrarySettings> Settings { get; }
    IGenericCrudRepository<RefLibrary> Libraries { get; }
    IGenericCrudRepository<NetNode> NetNodes { get; }
    IGenericCrudRepository<ApplicationRootState> ApplicationState { get; }
    IGenericCrudRepository<ApplicationTabState> TabSates { get; }
    IGenericCrudRepository<KeyValueItem> KeyValueItems { get; }
    /// <summary>
    /// Scenarios holds ScenarioEntity items, while ScriptScenarios further down holds Scenario
    /// items in a separate repository.
    /// </summary>
    IGenericCrudRepository<ScenarioEntity> Scenarios { get; }
    IGenericCrudRepository<NotificationRecord> Notifications { get; }
    IGenericCrudRepository<NotificationTypeRecord> NotificationTypes { get; }
    IGenericCrudRepository<NotificationsPublisherRecord> NotificationTypePublishers { get; }
    IGenericCrudRepository<FavoriteItem> FavoriteItems { get; }
    IGenericCrudRepository<Scenario> ScriptScenarios { get; }
    IGenericCrudRepository<Script> Scripts { get; }
    /// <summary>
    /// ScriptsInScenarios holds ScriptInScenario items, next to the Scripts and ScriptScenarios
    /// repositories.
    /// </summary>
    IGenericCrudRepository<ScriptInScenario> ScriptsInScenarios { get; }
}
