/*
 * Reads from a Channel with a time limit and passes each chunk to a DlmsReceiver, which keeps
 * partial data between calls and reports whether a reply frame is complete. Each Receive call
 * makes at most one read, so callers repeat it until it returns true. Timeouts, cancellation and
 * errors all end in false, and errors are passed to the runtime handler.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.Common;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Media;

internal class GuruxMediaWrapper
{
    /// <summary>
    /// Not locked within this class; callers take it through Synchronous.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly DlmsReceiver _receiver = new();

    private Channel _channel;
    private TimeSpan _dlmsWaitTime;
    private Runtime _runtime;

    public GuruxMediaWrapper(Channel channel, TimeSpan dlmsWaitTime, Runtime runtime)
    {
        _channel = channel;
        _dlmsWaitTime = dlmsWaitTime;
        _runtime = runtime;
    }

    public bool IsOpen => _channel.IsOpen;

    public object Synchronous => _syncRoot;

    public void Close() => _channel.Close();

    public void Open() => _channel.Open();

    public async Task<bool> Receive<T>(ReceiveParameters<T> args, CancellationToken cancellationToken = default)
    {
        try
        {
            using var timoutReadToken = new CancellationTokenSource(_dlmsWaitTime);
            // The read stops on whichever comes first, the wait time or the caller's token.
            using var stopReadToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timoutReadToken.Token);

            byte[] tempBuff = System.Buffers.ArrayPool<byte>.Shared.Rent(1024);

            try
            {
                while (!stopReadToken.IsCancellationRequested)
                {
                    var readN = await _channel.ReadAsync(tempBuff, stopReadToken.Token);// give token avaliable for external cancelation

                    // A zero-byte read ends the call with false and leaves the receiver untouched.
                    if (readN == 0) break;

                    // copy recived subset
                    byte[] recivedSubBuff = tempBuff[0..readN];

                    return _receiver.Receive(args, recivedSubBuff);
                }
            }
            catch (OperationCanceledException)
            { }// Ignore (no bytes)
            catch (Exception ex) { _runtime.HandleException(ex); }
            finally
            {
                // Returned in finally, so the pooled array goes back even when the read throws or
                // is cancelled.
                System.Buffers.ArrayPool<byte>.Shared.Return(tempBuff);
            }
        }
        catch (Exception ex) { _runtime.HandleException(ex); }

        return false;
    }

    public async Task Send(byte[] data, CancellationToken cancellationToken = default)
     => await _channel.WriteAsync(data, cancellationToken);

}
