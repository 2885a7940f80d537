using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Тип уведомления в рамках издателя.
/// </summary>
public class NotificationTypeRecord
{
    /// <summary>
    /// Id записи.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Id родительского <b>типа</b> издателя.
    /// </summary>
    public Guid PublisherId { get; set; }

    /// <summary>
    /// Родительский <b>тип</b> издателя.
    /// </summary>
    public virtual required NotificationsPublisherRecord Publisher { get; set; }

    /// <summary>
    /// Символ, однозначно идентифицирующий <b>тип</b> уведомления.
    /// </summary>
    public required string Symbol { get; set; }

    /// <summary>
    /// Триггер, определяющий отображать ли уведомления данного типа
    /// </summary>
    public bool Enabled { get; set; } = true;

    /// <summary>
    /// Уведомления данного типа.
    /// </summary>
    public virtual ICollection<NotificationRecord> Notifications { get; set; } = [];
}
