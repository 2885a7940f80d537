/*
 * Wraps one AdminToolsDbContext as a unit of work and exposes a repository per entity type over
 * it. Every repository is built with a back-reference to this storage and reads Context on each
 * call. All of them therefore stage changes in the same context, and a single SaveChanges or
 * SaveChangesAsync commits them together. Each repository property and both save methods throw
 * ObjectDisposedException once Dispose has run. Whether Dispose also disposes the context depends
 * on which constructor created the storage.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.Infrastructure.Storage.Repositories;
namespace Oblatia.AdminTools.Infrastructure.Storage;

public sealed class EfAdminToolsStorage : IAdminToolsStorage
{
   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   [ActivatorUtilitiesConstructor]
   public EfAdminToolsStorage(DbContextOptions<AdminToolsDbContext> options, EfSpecificationsRegistry registry) :
      this(new AdminToolsDbContext(options), registry, true)
   {
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public EfAdminToolsStorage(AdminToolsDbContext dbContext, EfSpecificationsRegistry registry,
      bool ownDbContext = false, bool readonlyStorage = false)
   {
      // A read-only storage tracks nothing it reads, so its queries never turn into writes.
      if (readonlyStorage)
         dbContext.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;
      // Context is public so that repositories, which hold only this storage, can reach their
      // DbSets through it.
      Context = dbContext;
      // Decides whether Dispose disposes Context. It is true only from the DI constructor, which
      // creates the context itself; a caller passing in its own context keeps ownership by default
      // and must dispose it.
      _ownDbContext = ownDbContext;
      // Each repository gets this storage rather than the context, so it shares this unit of work
      // and sees the same Context; the registry lets its GetValues resolve query specifications.
      _devices = new EfGenericRepository<AdminToolsDevice>(this, registry);
      _settings = new EfGenericRepository<LibrarySettings>(this, registry);
      _libraries = new EfGenericRepository<RefLibrary>(this, registry);
      _meta = new EfGenericRepository<AppMeta>(this, registry);
      _netNodes = new EfGenericRepository<NetNode>(this, registry);
      _tabStates = new EfGenericRepository<ApplicationTabState>(this, registry);
      _appStates = new EfGenericRepository<ApplicationRootState>(this, registry);
      _keyValueItems = new EfGenericRepository<KeyValueItem>(this, registry);
      _scenarioEntities = new EfGenericRepository<ScenarioEntity>(this, registry);
      _scenarios = new EfGenericRepository<Scenario>(this, registry);
      // Scripts uses ScriptRepository instead of the generic type; the target-typed news below
      // build EfGenericRepository for their declared field types.
      _scripts = new(this, registry);
      _scriptInScenarios = new(this, registry);
      _notifications = new(this, registry);
      _notificationTypes = new(this, registry);
      _notificationPublishers = new(this, registry);
      _favoriteItems = new(this, registry);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public AdminToolsDbContext Context { get; }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IGenericCrudRepository<AppMeta> AppMeta
   {
      get
      {
         // Every repository getter checks disposal first, so reaching a repository through a
         // disposed storage throws ObjectDisposedException instead of returning it.
         ThrowIfDisposed();
         return _meta;
      }
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IGenericCrudRepository<NetNode> NetNodes
   {
      get
      {
         ThrowIfDisposed();
         return _netNodes;
      }
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IGenericCrudRepository<AdminToolsDevice> Devices
   {
      get
      {
         ThrowIfDisposed();
         return _devices;
      }
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IGenericCrudRepository<LibrarySettings> Settings
   {
      get
      {
         ThrowIfDisposed();
         return _settings;
      }
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IGenericCrudRepository<RefLibrary> Libraries
   {
      get
      {
         ThrowIfDisposed();
         return _libraries;
      }
   }

   public IGenericCrudRepository<ApplicationRootState> ApplicationState
   {
      get
      {
         ThrowIfDisposed();
         return _appStates;
      }
   }

   public IGenericCrudRepository<ApplicationTabState> TabSates
   {
      get
      {
         ThrowIfDisposed();
         return _tabStates;
      }
   }

   public IGenericCrudRepository<KeyValueItem> KeyValueItems
   {
      get
      {
         ThrowIfDisposed();
         return _keyValueItems;
      }
   }

   public IGenericCrudRepository<ScenarioEntity> Scenarios
   {
      get
      {
         ThrowIfDisposed();
         return _scenarioEntities;
      }
   }


   public IGenericCrudRepository<Scenario> ScriptScenarios
   {
      get
      {
         ThrowIfDisposed();
         return _scenarios;
      }
   }


   public IGenericCrudRepository<Script> Scripts
   {
      get
      {
         ThrowIfDisposed();
         return _scripts;
      }
   }


   public IGenericCrudRepository<ScriptInScenario> ScriptsInScenarios
   {
      get
      {
         ThrowIfDisposed();
         return _scriptInScenarios;
      }
   }


   public IGenericCrudRepository<NotificationRecord> Notifications
   {
      get
      {
         ThrowIfDisposed();
         return _notifications;
      }
   }

   public IGenericCrudRepository<NotificationTypeRecord> NotificationTypes
   {
      get
      {
         ThrowIfDisposed();
         return _notificationTypes;
      }
   }

   public IGenericCrudRepository<NotificationsPublisherRecord> NotificationTypePublishers
   {
      get
      {
         ThrowIfDisposed();
         return _notificationPublishers;
      }
   }

   public IGenericCrudRepository<FavoriteItem> FavoriteItems
   {
      get
      {
         ThrowIfDisposed();
         return _favoriteItems;
      }
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public Task SaveChangesAsync(CancellationToken cancellationToken = default)
   {
      // Commits every change staged through any of this storage's repositories in one call on the
      // shared context.
      ThrowIfDisposed();
      return Context.SaveChangesAsync(cancellationToken);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void SaveChanges()
   {
      ThrowIfDisposed();
      // Synchronous counterpart of SaveChangesAsync; it blocks until the context has written all
      // pending changes.
      Context.SaveChanges();
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void Dispose()
   {
      // Dispose can be called repeatedly; a second call returns here without touching the context
      // again.
      if (_disposed)
         return;
      // A context passed in by the caller is left open, so the caller can keep using it after this
      // storage is gone.
      if (_ownDbContext)
         Context.Dispose();
      _disposed = true;
   }

   private void ThrowIfDisposed()
   {
      if (_disposed)
         throw new ObjectDisposedException(nameof(EfAdminToolsStorage));
   }

   private readonly EfGenericRepository<ApplicationRootState> _appStates;
   private readonly EfGenericRepository<AdminToolsDevice> _devices;
   private readonly EfGenericRepository<FavoriteItem> _favoriteItems;
   private readonly EfGenericRepository<KeyValueItem> _keyValueItems;
   private readonly EfGenericRepository<RefLibrary> _libraries;
   private readonly EfGenericRepository<AppMeta> _meta;
   private readonly EfGenericRepository<NetNode> _netNodes;
   private readonly EfGenericRepository<NotificationsPublisherRecord> _notificationPublishers;
   private readonly EfGenericRepository<NotificationRecord> _notifications;
   private readonly EfGenericRepository<NotificationTypeRecord> _notificationTypes;
   private readonly bool _ownDbContext;
   private readonly EfGenericRepository<ScenarioEntity> _scenarioEntities;
   private readonly EfGenericRepository<LibrarySettings> _settings;
   private readonly EfGenericRepository<ApplicationTabState> _tabStates;
   private readonly EfGenericRepository<Scenario> _scenarios;
   private readonly ScriptRepository _scripts;
   private readonly EfGenericRepository<ScriptInScenario> _scriptInScenarios;
   /// <summary>
   /// Set only by Dispose; once true, the repository getters and both save methods refuse to run.
   /// </summary>
   private bool _disposed;
}
