/*
 * Query specification for notification records that eager-loads each record's Type and, through
 * ThenInclude, that type's Publisher, so both levels arrive with the records in one query.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;

namespace Oblatia.AdminTools.Infrastructure.Storage;

[EfSpecification]
internal sealed class EfNotificationRecordSpecification : INotificationRecordSpecification
{
   public IQueryable<NotificationRecord> Apply(IQueryable<NotificationRecord> source)
   {
      return source.Include(x => x.Type).ThenInclude(x => x.Publisher);
   }
}
