/*
 * Maps the admin tools data to EF Core tables with one DbSet per entity and sets the relationships
 * in OnModelCreating. Device and library-settings links are optional foreign keys, and deletes
 * along every link configured here are applied by EF to tracked entities rather than by the
 * database. Further mapping for scenarios and scripts comes from separate configuration classes.
 * The options passed to the constructor choose the provider.
 */
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.Infrastructure.Configurations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Oblatia.AdminTools.Infrastructure.Storage;

public class AdminToolsDbContext(DbContextOptions<AdminToolsDbContext> options) : DbContext(options)
{
    /// <summary>
    /// Список устройств в конфигурации
    /// </summary>
    public DbSet<AdminToolsDevice> Devices { get; set; } = null!;

    /// <summary>
    /// Настройки библиотек устройств
    /// </summary>
    public DbSet<LibrarySettings> LibrarySettings { get; set; } = null!;

    public DbSet<RefLibrary> RefLibraries { get; set; } = null!;

    /// <summary>
    /// Информация о версии конфигурации
    /// </summary>
    public DbSet<AppMeta> AppMeta { get; set; } = null!;

    public DbSet<NetNode> NetNodes { get; set; } = null!;

    public DbSet<ApplicationTabState> ApplicationTabStates { get; set; } = null!;

    public DbSet<ApplicationRootState> ApplicationRootState { get; set; } = null!;

    public DbSet<KeyValueItem> KeyValueItems { get; set; } = null!;

    public DbSet<ScenarioEntity> Scenarios { get; set; } = null!;

    public DbSet<NotificationRecord> Notifications { get; set; } = null!;

    public DbSet<NotificationTypeRecord> NotificationTypes { get; set; } = null!;

    public DbSet<NotificationsPublisherRecord> NotificationPublishers { get; set; } = null!;

    public DbSet<FavoriteItem> FavoriteItems { get; set; } = null!;

    public DbSet<Script> Scripts { get; set; } = null!;

    public DbSet<Scenario> ScenarioScripts { get; set; } = null!;

    public DbSet<ScriptInScenario> ScriptInScenarios { get; set; } = null!;

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Deleting a net node removes its tracked devices; rows not loaded into the context are
        // left to whatever the database's own foreign key does.
        modelBuilder.Entity<AdminToolsDevice>()
            .HasOne(x => x.NetNode)
            .WithMany(x => x.Devices)
            .HasForeignKey(x => x.NetNodeId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.ClientCascade);

        modelBuilder.Entity<AdminToolsDevice>()
            .HasOne(x => x.UILibrary)
            .WithMany(x => x.Devices)
            .HasForeignKey(x => x.UILibraryId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.ClientCascade);

        // Channel and protocol settings use set-null: deleting a settings row clears the key on
        // tracked devices instead of deleting them.
        modelBuilder.Entity<AdminToolsDevice>()
            .HasOne(x => x.ChannelLibrarySettings)
            .WithMany(x => x.LinkSettingsChannels)
            .HasForeignKey(x => x.ChannelLibrarySettingsId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.ClientSetNull);

        modelBuilder.Entity<AdminToolsDevice>()
            .HasOne(x => x.ProtocolLibrarySettings)
            .WithMany(x => x.LinkSettingsProtocols)
            .HasForeignKey(x => x.ProtocolLibrarySettingsId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.ClientSetNull);

        // Unlike the channel and protocol links, device library settings cascade: deleting them
        // deletes the tracked devices that use them.
        modelBuilder.Entity<AdminToolsDevice>()
            .HasOne(x => x.DeviceLibrarySettings)
            .WithMany(x => x.LinkSettingsDevices)
            .HasForeignKey(x => x.DeviceLibrarySettingsId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.ClientCascade);

        // Deleting a reference library removes its tracked settings rows, which then cascade to
        // devices through the device-settings link but set null through the channel and protocol
        // ones.
        modelBuilder.Entity<LibrarySettings>()
            .HasOne(x => x.RefLibrary)
            .WithMany(x => x.Settings)
            .HasForeignKey(x => x.RefLibraryId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.ClientCascade);

        // No two items may share both Context and Key; the same key under another context is
        // allowed, and a duplicate pair fails at SaveChanges.
        modelBuilder.Entity<KeyValueItem>()
            .HasIndex(x => new {x.Context, x.Key})
            .IsUnique();

        modelBuilder.Entity<ScenarioEntity>().HasKey(x => x.Id);

        // Limits Name to 100 characters in the model.
        modelBuilder.Entity<ScenarioEntity>()
            .Property(x => x.Name)
            .HasMaxLength(100);

        // Scenario, script and link mappings live in these configuration classes.
        modelBuilder.ApplyConfiguration(new ScenarioConfiguration());
        modelBuilder.ApplyConfiguration(new ScriptConfiguration());
        modelBuilder.ApplyConfiguration(new ScriptInScenarioConfiguration());

        // Publishers, types and notifications form a chain: deleting a publisher removes its
        // tracked types, and each of those its tracked notifications.
        modelBuilder.Entity<NotificationRecord>()
            .HasOne(x => x.Type)
            .WithMany(x => x.Notifications)
            .HasForeignKey(x => x.TypeId)
            .OnDelete(DeleteBehavior.ClientCascade);

        modelBuilder.Entity<NotificationsPublisherRecord>()
            .HasMany(x => x.NotificationTypes)
            .WithOne(x => x.Publisher)
            .HasForeignKey(x => x.PublisherId)
            .OnDelete(DeleteBehavior.ClientCascade);

        modelBuilder.Entity<FavoriteItem>()
            .HasOne(x => x.Library)
            .WithMany(x => x.FavoriteItems)
            .HasForeignKey(x => x.LibraryId)
            .OnDelete(DeleteBehavior.ClientCascade);

        base.OnModelCreating(modelBuilder);
    }

    /// <summary>
    /// Adds no conventions of its own and only defers to the base.
    /// </summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        base.ConfigureConventions(configurationBuilder);
    }
}
