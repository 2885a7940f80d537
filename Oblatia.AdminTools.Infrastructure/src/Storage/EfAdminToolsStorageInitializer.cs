using Microsoft.EntityFrameworkCore;
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Infrastructure.Storage;

/// <summary>
/// Runs first at start (the storage factory's slot of the core's init order): makes the database
/// and its tables from the model when the database is new; an existing database is kept as it is.
/// </summary>
public sealed class EfAdminToolsStorageInitializer(DbContextOptions<AdminToolsDbContext> options) : IInitializer<IAdminToolsStorageFactory>
{
    public async Task Init(CancellationToken cancellation)
    {
        await using var context = new AdminToolsDbContext(options);
        await context.Database.EnsureCreatedAsync(cancellation);
    }
}
