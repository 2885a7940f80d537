using System.IO.Pipelines;
using Oblatia.Hes.DALNOVO.Network.Features;

namespace Oblatia.Hes.DALNOVO.Network.Abstractions;

/// <summary>
/// Отдельное соединения
/// </summary>
public interface IConnection : IAsyncDisposable
{
    /// <summary>
    ///  Уникальный идентификатор подключения
    /// </summary>
    string Id { get; set; }

    /// <summary>
    /// Идентификатор сервиса к которому относится подключения (для диагностики)
    /// Должен устанавливаться в <see cref="ConnectionHandlerDelegate">ConnectionHandlerDelegate</see> самим сервисом
    /// </summary>
    string ServiceId { get; set; }

    bool IsConnected { get; }

    /// <summary>
    /// Запуск соединения. В нем происходит выделение необходимых ресурсов для работы 
    /// с соединением (например, для сетевой части необходимо выделить семафоры, pipe и буферы).
    /// <remarks>ВАЖНО! Данный метод должен вызываеться до вызова его вы слоях выше по иерархии (т.е. перед вызовом сервисной логики)</remarks>
    /// </summary>
    ValueTask StartAsync();

    /// <summary>
    /// Заверешние работы с соединением. Необходимо оповестить все компоненты формирующие данное 
    /// соединение о том что соединение должно быть разорвано, что делает компоненты активными для их освобождения (io-процесса и т.д.)
    /// </summary>
    /// <param name="reason"></param>
    void Complete(Exception? reason = default);

    /// <summary>
    /// Receives the current time from the caller instead of reading a clock itself, so one time
    /// value can be applied to many connections.
    /// </summary>
    void OnIdle(DateTimeOffset now);

    /// <summary>
    /// May be null, so code must check it before reading or writing through it.
    /// </summary>
    IDuplexPipe? Transport { get; set; }

    ItemStore Items { get;  }

    /// <summary>
    /// Read-only view of the connection's features, looked up by type.
    /// </summary>
    IFeatureAccessor Features { get; }

    /// <summary>
    /// Holds the reason given to Complete; null while the connection is running or when it was
    /// completed without a reason.
    /// </summary>
    Exception? CompleteReason { get; }
}
