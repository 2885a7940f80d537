using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Издатель уведомлений
/// </summary>
public class NotificationsPublisherRecord
{
    /// <summary>
    /// Id записи.
    /// </summary>
    public Guid Id { get; set; }
    
    /// <summary>
    /// Символ, однозначно идентифицирующий <b>тип</b> издателя.
    /// </summary>
    public required string Symbol { get; set; }

    /// <summary>
    /// Типы уведомлений, которые публикует данный издатель.
    /// </summary>
    public virtual ICollection<NotificationTypeRecord> NotificationTypes { get; set; } = [];

}
