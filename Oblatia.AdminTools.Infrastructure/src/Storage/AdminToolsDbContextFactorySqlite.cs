/*
 * Gives EF Core design-time tools such as migrations a SQLite context, with app.db resolved
 * relative to the tools' working directory.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace Oblatia.AdminTools.Infrastructure.Storage;

/// <summary>
/// Фабрика контекста для миграций.
/// </summary>
public class AdminToolsDbContextFactorySqlite : IDesignTimeDbContextFactory<AdminToolsDbContext>
{
    public AdminToolsDbContext CreateDbContext(string[] args)
    {
        var optionsBuilder = new DbContextOptionsBuilder<AdminToolsDbContext>();
        optionsBuilder.UseSqlite("Data Source=app.db;");
        return new AdminToolsDbContext(optionsBuilder.Options);
    }
}
