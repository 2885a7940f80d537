/*
 * Defines the base for serial I/O strategies. The channel assigns SerialPort before each call, and
 * subclasses read and write through it after ThrowIfNotOpen checks that it is set and open. Async
 * and Sync create the two concrete strategies.
 */
using System.IO.Ports;

namespace Oblatia.Hes.Exchanger.Drivers.RS232;

public abstract class IOStrategy
{
    public abstract Task<int> ReceiveAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken);

    public abstract Task<int> SendAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken);

    public SerialPort? SerialPort { get; set; }

    protected void ThrowIfNotOpen ()
    {
        if (SerialPort is null || SerialPort.IsOpen is false) {
            throw new InvalidOperationException("The serial port is not open.");
        }
    }

    public static IOStrategy Async() => new IOSreategyAsync();

    public static IOStrategy Sync(int readTimeoutMS) => new IOSreategySync(readTimeoutMS);

    protected void ReopenPort()
    {
        try
        {
            SerialPort?.Close();
            Thread.Sleep(10);
            SerialPort?.Open();
        }
        catch
        {
            // ignore
        }
    }
}
