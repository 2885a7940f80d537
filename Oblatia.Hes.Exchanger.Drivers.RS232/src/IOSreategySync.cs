/*
 * Implements a blocking I/O strategy that reads one byte per SerialPort.Read call, with
 * ReadTimeout set from the configured value, and writes the whole buffer in one Write after
 * discarding both driver buffers. A receive ends when length bytes have arrived, when the token is
 * cancelled, or after two empty reads in a row with a 50 ms sleep between them. An exception other
 * than a read timeout ends the call, and the count gathered so far is returned. A send that throws
 * returns 0.
 */
using System.IO.Ports;

namespace Oblatia.Hes.Exchanger.Drivers.RS232;

public class IOSreategySync : IOStrategy
{
    /// <summary>
    /// Pause after an empty read, which gives the driver time to collect more bytes before the
    /// second and final attempt.
    /// </summary>
    private const int _internalBufferAccTimeoutMS = 50;

    private int _readTimoutMS = 256;

    public IOSreategySync(int readTimeoutMS = 256)
    {
        _readTimoutMS = readTimeoutMS;
    }

    public override async Task<int> ReceiveAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken)
    {
         cancellationToken.ThrowIfCancellationRequested();

        ThrowIfNotOpen();


        var serial = SerialPort ?? throw new ArgumentNullException("SerialPort");

        serial.ReadTimeout = _readTimoutMS;

        int totalRead = 0;
        int idx = offset;
        // Set after one empty read. A second empty read while it is set ends the loop, and any
        // received byte clears it.
        bool requiredOut = false;

        try
        {
            while (totalRead < length && !cancellationToken.IsCancellationRequested)
            {
                bool byteReaded = false;
                try
                {
                    await Task.Yield();

                    // Each call blocks for up to ReadTimeout, and a timeout counts as an empty
                    // read.
                    byteReaded = serial.Read(buffer, idx, 1) > 0;
                }
                catch (TimeoutException)
                {
                    // ignore
                }

                if (byteReaded)
                {
                    idx += 1;
                    totalRead++;
                    requiredOut = false;
                }
                else
                {
                    if (requiredOut) { break; }

                    Thread.Sleep(_internalBufferAccTimeoutMS);
                    requiredOut = true;
                }
            }
        }
        catch
        {
            // проглотили
        }
        return totalRead;
    }

    public override async Task<int> SendAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        ThrowIfNotOpen();

        var serial = SerialPort ?? throw new InvalidOperationException("Serial port is null");
        int totalWrite = 0;

        try
        {
            serial.DiscardInBuffer();
            serial.DiscardOutBuffer();
            serial.Write(buffer, offset, length);
            totalWrite = length;
        }
        catch
        {
            //ignore
        }

        return totalWrite;
    }
}
