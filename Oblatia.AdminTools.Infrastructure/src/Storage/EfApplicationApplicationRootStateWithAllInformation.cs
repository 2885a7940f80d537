/*
 * Query specification for application root states that makes EF Core eager-load each state's
 * ActiveTab navigation in the same query when applied through GetValues.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;
namespace Oblatia.AdminTools.Infrastructure.Storage;

[EfSpecification]
internal class EfApplicationApplicationRootStateWithAllInformation : IApplicationRootStateWithAllInformation
{
   public IQueryable<ApplicationRootState> Apply(IQueryable<ApplicationRootState> source)
   {
      return source.Include(x => x.ActiveTab);
   }
}
