/*
 * Builds storages on demand from one shared set of context options and specification registry.
 * Each CreateAdminToolsStorage call returns a new EfAdminToolsStorage that creates and owns its
 * own AdminToolsDbContext, so the caller disposes the result when done.
 */
using Microsoft.EntityFrameworkCore;
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Infrastructure.Storage;

public class EfAdminToolsStorageFactory : IAdminToolsStorageFactory
{
   public EfAdminToolsStorageFactory(DbContextOptions<AdminToolsDbContext> options, EfSpecificationsRegistry registry)
   {
      _options = options;
      _registry = registry;
   }

   private readonly DbContextOptions<AdminToolsDbContext> _options;
   private readonly EfSpecificationsRegistry _registry;

   public IAdminToolsStorage CreateAdminToolsStorage()
   {
      return new EfAdminToolsStorage(_options, _registry);
   }
}
