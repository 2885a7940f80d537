using System;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Запись об уведомлении, подлежащая или подлежавшая передаче на UI.
/// </summary>
/// <remarks>
/// Уведомления об установке статуса бывают двух видов:
/// - эфимерная: <see cref="LongTermStorage"/> == <c>false</c>: для поддержки UI облака: показ тосты и последующее удаление
/// - постоянная: <see cref="LongTermStorage"/> == <c>true</c>: для десктопа: сохраняется в БД до момента отметки о прочтении
/// </remarks>
public class NotificationRecord
{
    /// <summary>
    /// Id записи.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// <c>true</c> - запись является постоянной на диске и
    /// подлежит удалению только после её прочтения;
    /// <c>false</c> - запись является эфимеорной в памяти и
    /// после получения на UI должна быть автоматически удалена.
    /// </summary>
    public bool LongTermStorage { get; set; }

    /// <summary>
    /// Когда уведомление было сгенерированo (дата в UTC).
    /// </summary>
    public DateTime ReceivedAt { get; set; }

    /// <summary>
    /// Когда уведомление должно быть удалено (дата в UTC), полезно для чистки БД.
    /// </summary>
    public DateTime? ExpiredAt { get; set; }

    /// <summary>
    /// Тип источника уведомления.
    /// </summary>
    /// <remarks>
    /// Не полиморфный тип, не IsType.FullName, приемлим IsType.Name, он же <c>Type.Name</c>.
    /// В <c>JSON</c> это будет в виде: <c>"SourceType": "NetworkDeviceExpert"</c>. 
    /// </remarks>
    public string? SourceType { get; set; }

    /// <summary>
    /// Наименование инстанции источника.
    /// </summary>
    /// <remarks>
    /// Это может быть Name экземпляра <c>AdminToolsDevice</c> или <c>DeviceAttributes</c>,
    /// в любом случае это то что выдаёт <c>ToString()</c> объекта-источника
    /// </remarks>
    public string? SourceId { get; set; }

    /// <summary>
    /// Запись была прочитана и подлежит удалению.
    /// </summary>
    public bool IsReaded { get; set; }

    /// <summary>
    /// Сериализованное в строку c помощью <c>System.Text.Json</c> уведомление,
    /// представляющее собой экземпляр класса, полученного <c>INotificationService.Publish(*экземпляр*)</c>
    /// </summary>
    /// <remarks>
    /// Поля:
    /// - <c>PublisherSymbol</c>: символ издателя;
    /// - <c>TypeSymbol</c>: символ типа;
    /// - <c>Text</c>:
    /// - <c>Extra</c>: json с дополнительными полями в зависимости от <c>TypeSymbol</c>
    /// </remarks>
    public string? Serialized { get; set; }

    /// <summary>
    /// Id типа уведомления.
    /// </summary>
    public Guid TypeId { get; set; }

    /// <summary>
    /// Тип уведомления.
    /// </summary>
    public virtual required NotificationTypeRecord Type { get; set; }
}
