/*
 * Query specification for notification types that eager-loads each type's Publisher navigation,
 * the one-level counterpart of the notification record specification.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;

namespace Oblatia.AdminTools.Infrastructure.Storage;

[EfSpecification]
internal sealed class EfNotificationTypeRecordSpecification : INotificationTypeRecordSpecification
{
   public IQueryable<NotificationTypeRecord> Apply(IQueryable<NotificationTypeRecord> source)
   {
      return source.Include(x => x.Publisher);
   }
}
