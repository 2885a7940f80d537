/*
 * Implements the asynchronous I/O strategy. Each send and receive is moved onto a thread-pool task
 * with Task.Run and then works on the SerialPort set on the base class, which must be open. A send
 * wraps the stream's BeginWrite/EndWrite callback pair in a TaskCompletionSource and reports the
 * full requested length once the write completes. A receive polls every 5 ms until at least one
 * byte is buffered, then reads no more than is already available, so it can return fewer bytes
 * than requested.
 */
using System.IO.Ports;

namespace Oblatia.Hes.Exchanger.Drivers.RS232;

public class IOSreategyAsync: IOStrategy
{
    private readonly byte[] _readBuffer = new byte[10240];

    public async override Task<int> SendAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken)
    {
        // With a token that is already cancelled, Task.Run returns a cancelled task without ever
        // running RunSendAsync.
        return await Task.Run(async () => await RunSendAsync(buffer, offset, length, cancellationToken), cancellationToken);
    }

    private async Task<int> RunSendAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
            ThrowIfNotOpen();

            var serial = SerialPort ?? throw new InvalidOperationException("Serial port is null");

            // RunContinuationsAsynchronously stops the code after await tcs.Task from running
            // inline on the I/O callback thread that completes it.
            var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            serial.BaseStream.BeginWrite(buffer, offset, length, ar =>
            {
                try
                {
                    // Cancellation is seen only when the write callback runs, so a token cancelled
                    // during the write turns the finished write into a cancelled task.
                    cancellationToken.ThrowIfCancellationRequested();
                    serial.BaseStream.EndWrite(ar);
                    tcs.TrySetResult();
                }
                catch (OperationCanceledException)
                {
                    tcs.TrySetCanceled(cancellationToken);
                }
                catch (Exception ex)
                {
                    tcs.TrySetException(ex);
                }
            }, null);

            await tcs.Task;

            // EndWrite reports no byte count, so the requested length is returned as the sent
            // count.
            return length;
    }

    public async override Task<int> ReceiveAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken)
    {
        return await Task.Run(async () => await RunReceiveAsync(buffer, offset, length, cancellationToken), cancellationToken);
    }

    private async Task<int> RunReceiveAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfNotOpen();

        var serial = SerialPort ?? throw new InvalidOperationException("Serial port is null");

        // Task.Delay throws if the token is cancelled mid-wait, so the return-0 path below is
        // reached only when the loop condition sees the cancellation.
        while (serial.BytesToRead < 1 && !cancellationToken.IsCancellationRequested)
        {
            await Task.Delay(5, cancellationToken);
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return 0;
        }

        // The read is capped at what is already buffered: with length 100 and 12 bytes waiting,
        // minToRead is 12.
        var minToRead = Math.Min(length, serial.BytesToRead);

        return await serial.BaseStream.ReadAsync(buffer.AsMemory(offset, minToRead), cancellationToken);
    }
}
