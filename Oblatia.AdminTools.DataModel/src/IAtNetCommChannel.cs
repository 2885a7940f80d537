namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Communication channel of the net tree through which device sessions and plugins talk.
/// </summary>
public interface IAtNetCommChannel
{
    ConnectionStates ConnectionState { get; }

    ActionResult Connect(CancellationToken cancellation = default);
    ActionResult Disconnect();

    /// <summary>
    /// Returns the number of bytes read; 0 when nothing came.
    /// </summary>
    ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default);
    ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default);

    ValueTask<int> ReadAsync(byte[] buffer, CancellationToken cancellation = default) => ReadAsync(buffer, 0, buffer.Length, cancellation);

    /// <summary>
    /// The timeout is in milliseconds; when it passes, the read is cancelled.
    /// </summary>
    async ValueTask<int> ReadAsync(byte[] buffer, int timeout)
    {
        using var cts = new CancellationTokenSource(timeout);
        return await ReadAsync(buffer, 0, buffer.Length, cts.Token);
    }

    async ValueTask<int> WriteAsync(byte[] buffer, int timeout)
    {
        using var cts = new CancellationTokenSource(timeout);
        return await WriteAsync(buffer, 0, buffer.Length, cts.Token);
    }
}
