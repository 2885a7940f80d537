/*
 * Implements a serial-port channel on top of the core Channel type. The constructor captures the
 * port settings in a factory, Open creates and opens a SerialPort on demand, and Close disposes it
 * and clears the field so that the next Open builds a fresh one. Every read and write goes through
 * DoRead or DoWrite. These hand the current port to the chosen IOStrategy, report the transferred
 * bytes to the runtime, and register a cancellation callback that closes and reopens the port. The
 * synchronous Read and Write block on the same path with a 60-second cancellation limit.
 */
using System.IO.Ports;

using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.RS232;

namespace Oblatia.Hes.Exchanger.Drivers.Rs232;

/// <summary>
/// Выделенный поток ввода-вывода для RS-232
/// </summary>
public sealed class Rs232Channel : Channel
{
    /// <summary>
    /// Таймут на одну чиатемую байту
    /// </summary>
    private readonly int _oneByteReadTimout;

    /// <summary>
    /// Среда выполения
    /// </summary>
    private readonly Runtime _runtime;

    private readonly int _internalBufferAccTimeoutMS = 50;

    /// <summary>
    /// Serial порт
    /// </summary>
    private SerialPort? _serialPort;

    /// <summary>
    /// ФАбрика для создания последовательных портов
    /// </summary>
    private readonly Func<SerialPort> _portFactory;

    /// <summary>
    /// Порт по которому выоплняется подключение
    /// </summary>
    private readonly string _portName;

    private readonly int _writeTimeout = 50;

    /// <summary>
    /// Chosen once in the constructor. It holds no port of its own and is given _serialPort at the
    /// start of every DoRead and DoWrite.
    /// </summary>
    private readonly IOStrategy _ioStrategy;

    /// <summary>
    /// Создает
    /// </summary>
    /// <param name="portName">Имя последовательного порта</param>
    public Rs232Channel(
        string portName,
        int baudRate,
        Parity parity,
        int dataBits,
        StopBits stopBits,
        int readTimeOut,
        int writeTimeOut,
        Runtime runtime,
        byte? parityReplace,
        bool asyncStrategy = true)
        : base(runtime)
    {
        _portName = portName;
        _runtime = runtime;
        _oneByteReadTimout = readTimeOut;

        _writeTimeout = writeTimeOut;

        // The read timeout reaches only the sync strategy, where it becomes
        // SerialPort.ReadTimeout; the async strategy does not receive it.
        _ioStrategy = asyncStrategy ? IOStrategy.Async() : IOStrategy.Sync(_oneByteReadTimout);

        // The port is not created here. Open calls this factory whenever _serialPort is null, for
        // example the first time or after Close. A null parityReplace becomes 0, which turns
        // parity replacement off.
        _portFactory = () => new SerialPort(portName, baudRate, parity, dataBits, stopBits)
        {
            ParityReplace = parityReplace ?? 0
        };
    }

    /// <summary>
    /// Состояние канала
    /// </summary>
    public override bool IsOpen
    {
        // The open state is read live from the port, so a port closed outside the channel shows as
        // closed. The setter always throws.
        get => _serialPort is not null && _serialPort.IsOpen;
        protected set => throw new InvalidOperationException();
    }

    /// <summary>
    /// Разрешение записи
    /// </summary>
    public override bool AllowWrite => true;

    /// <summary>
    /// Разрешение чтения
    /// </summary>
    public override bool AllowRead => true;

    /// <summary>
    /// Поддержка асинхронного взаимодействия
    /// </summary>
    public override bool AllowAsyncOperation => true;

    /// <summary>
    /// Закрытие канала связи
    /// </summary>
    public override void Close ()
    {
        // Buffers are cleared first, while the port may still be open, because ClearBuffers does
        // nothing once the port is closed.
        ClearBuffers();

        _runtime.LogInfo(Messages.CloseCOMPortMessageTemplate(_portName));

        try
        {
            _serialPort?.Close();
        }
        catch
        {
            //ignore
        }
        try
        {
            _serialPort?.Dispose();
        }
        catch
        {
            // ignore
        }
        finally
        {
            // Nulling the field in finally makes the next Open create a new port even if Close or
            // Dispose threw.
            _serialPort = null;
        }
    }

  

    /// <summary>
    /// Открытие канала связи
    /// </summary>
    /// <returns>Успешность открытия</returns>
    public override bool Open (CancellationToken cancellationToken = default)
    {
        // Starts from the current state, so a port that is already open skips both branches and
        // returns true.
        var isOpen = IsOpen;

        if (_serialPort is null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                _serialPort = _portFactory();

                if (!_serialPort.IsOpen)
                {
                    _serialPort.Open();
                }

                isOpen = _serialPort.IsOpen;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"[{_portName}] >> Не удалось открыть последовательный порт; Ошибка: {ex.Message}, Тип ошибки: {ex.GetType()}");
            }
        }
        else if (_serialPort.IsOpen is false)
        {
            try
            {
                _serialPort.Open();
                isOpen = _serialPort.IsOpen;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"[{_portName}] >> Не удалось открыть последовательный порт; Ошибка: {ex.Message}, Тип ошибки: {ex.GetType()}");
            }
        }

        // Any failed open discards the port, so the next Open starts again from the factory.
        if (isOpen is false)
        {
            try
            {
                _serialPort?.Close();
            }
            catch
            {
                //ignore
            }
            try
            {
                _serialPort?.Dispose();
            }
            catch
            {
                // ignore
            }

            _serialPort = null;
        }

        ClearBuffers();

        if (isOpen)
        {
            _runtime.LogInfo(Messages.OpenCOMPortMessageTemplate(_portName));
        }

        return isOpen;
    }

    /// <summary>
    /// Синхронное чтение
    /// </summary>
    public override int Read (byte[] buffer, int offset, int length)
    {
        // Blocks on the async path. If the read is still running when the 60-second token fires,
        // ReopenPortInternal also runs.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        return DoRead(buffer, offset, length, cts.Token).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Асинхронное чтение
    /// </summary>
    public override async ValueTask<int> ReadAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken = default)
    {
        return await DoRead(buffer, offset, length, cancellationToken);
    }

    /// <summary>
    /// Синхронная запись
    /// </summary>
    public override int Write (byte[] buffer, int offset, int length)
    {
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        return DoWrite(buffer, offset, length, cts.Token).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Асинхронная запись
    /// </summary>
    public override async ValueTask<int> WriteAsync (byte[] buffer, int offset, int length, CancellationToken cancellationToken = default)
    {
        return await DoWrite(buffer, offset, length, cancellationToken);
    }

    /// <summary>
    /// Выполнение чтени
    /// </summary>
    /// <returns>Прочитанные в буффер данные</returns>
    private async Task<int> DoRead (byte[] buffer, int offset, int length, CancellationToken cancellationToken = default)
    {
        // Assigned on every call because Open replaces _serialPort and Close nulls it. A null port
        // makes the strategy throw.
        _ioStrategy.SerialPort = _serialPort;

        // When the token fires, the port is closed and reopened from the callback. Disposing the
        // registration in finally stops it from firing after this call has ended.
        var handler = cancellationToken.Register(ReopenPortInternal);

        try
        {
           var readed = await _ioStrategy.ReceiveAsync(buffer, offset, length, cancellationToken);

            // Only the bytes actually received are reported: offset 4 with 3 bytes read passes
            // buffer[4..7).
            ReadOnlyMemory<byte> m = buffer.AsMemory(offset, readed);
            LogIn(in m);

            return readed;
        }
        finally
        {
            await handler.DisposeAsync();
        }
    }

    /// <summary>
    /// Выполнение записи
    /// </summary>
    private async Task<int> DoWrite (byte[] buffer, int offset, int length, CancellationToken cancellationToken = default)
    {
        _ioStrategy.SerialPort = _serialPort;

        var handler = cancellationToken.Register(ReopenPortInternal);

        try
        {
            var sent = await _ioStrategy.SendAsync(buffer, offset, length, cancellationToken);

            ReadOnlyMemory<byte> m = buffer.AsMemory(offset, sent);
            LogOut(in m);

            return sent;
        }
        finally
        {
            await handler.DisposeAsync();
        }
    }

    #region private methods
    /// <summary>
    /// Runs on the thread that cancels the token. It clears buffers around a close/open cycle with
    /// a 25 ms gap, and swallows errors so that cancelling never throws from here.
    /// </summary>
    private void ReopenPortInternal ()
    {
        try
        {
            ClearBuffers();
            _serialPort?.Close();
            Thread.Sleep(25);
            _serialPort?.Open();
            ClearBuffers();
        }
        catch
        {
            //ignore
        }
    }

    private static void DoSafe (Action? action)
    {
        try
        {
            action?.Invoke();
        } catch
        {
            //ignore
        }
    }

    /// <summary>
    /// Проверка на открытость канала
    /// </summary>
    /// <exception cref="InvalidOperationException">Недоступна операция с закрытыть каналом</exception>
    private void ThrowIfNotOpen ()
    {
        if (IsOpen is false)
            throw new InvalidOperationException("Operation required open serial port!");
    }

    /// <summary>
    /// Логирование полученных данных
    /// </summary>
    /// <param name="data">полученные данные</param>
    private void LogIn (in ReadOnlyMemory<byte> data)
    {
         // ToArray copies the bytes, so the runtime gets its own array instead of a view of the
         // caller's buffer.
         _runtime.OnDataReceived(data.ToArray());
    }

    /// <summary>
    /// Логирование отправленных данных
    /// </summary>
    /// <param name="data">отправленные данные</param>
    private void LogOut (in ReadOnlyMemory<byte> data)
    {
         _runtime.OnDataSend(data.ToArray());
    }

    #endregion
    /// <summary>
    /// Удаление канала связи
    /// </summary>
    protected override void OnDisposing ()
    {
        try
        {
            _serialPort?.Dispose();
            base.OnDisposing();
        }
        catch
        {
            // ignore
        }
    }

    /// <summary>
    /// Does nothing without an open port. Both driver buffers are discarded, then any bytes
    /// BytesToRead still reports are read and dropped. Each step runs in DoSafe, so one failing
    /// step does not stop the others.
    /// </summary>
    private void ClearBuffers()
    {
        if (_serialPort is null || IsOpen is false)
            return;

        DoSafe(() => _serialPort.DiscardInBuffer());
        DoSafe(() => _serialPort.DiscardOutBuffer());

        DoSafe(() =>
        {
            // Drains bytes that arrive after the discard, sleeping 1 ms per byte. A ReadByte
            // result of -1 ends the loop.
            while (_serialPort.BytesToRead > 0)
            {
                var b = _serialPort.ReadByte();
                if (b == -1) break;
                Thread.Sleep(1);
            }
        });

    }
}
