/*
 * Query specification for library settings that eager-loads each setting's RefLibrary navigation
 * in the same EF Core query when applied through GetValues.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;

namespace Oblatia.AdminTools.Infrastructure.Storage;

[EfSpecification]
internal class EfLibrarySettingsWithBaseLibInfo : ILibrarySettingsWithBaseLibInfo
{
   public IQueryable<LibrarySettings> Apply(IQueryable<LibrarySettings> source)
   {
      return source.Include(x => x.RefLibrary);
   }
}
