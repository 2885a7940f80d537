/*
 * Wraps an IAtNetCommChannel for text and byte exchange with a module, and every read and write
 * first connects the channel if it is not Ready. Strings are ASCII-encoded, and each write is
 * followed by a blocking pause. GetString gathers bytes with the high bit cleared until more than
 * ten arrive or the read ends. Failures come back in ExchangeResult fields or RESIVE_RESULTS
 * codes, which RecognizeResult turns into exceptions.
 */
using System.Text;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods;

public class SerialInterface
{
    /// <summary>
    /// Size of the receive buffers used by every read.
    /// </summary>
    private const int READ_BUFFER_LENGTH = 2048;
    private IAtNetCommChannel _Channel { get; set; }
    /// <summary>
    /// Stays 9600 unless the constructor reads another value from the channel's settings.
    /// </summary>
    public int BaudRate = 9600;

    /// <summary>
    /// Конструктор интерфейса,открытие и закрытия каналов передачи
    /// </summary>
    public SerialInterface(IAtNetCommChannel _channel)
    {
        _Channel = _channel;

        try
        {
            // Works only when the channel is a NetDirectoryLib that holds the rate as the first
            // value of the second parameter in the first group of its first settings page. Any
            // failure on the way, including a non-numeric value, keeps 9600.
            BaudRate=Convert.ToInt32(((Page)((NetDirectoryLib)_Channel).Data.SettingsPages[0]).Groups[0].Parameters[1].Values[0].Value.ToString());
        }
        catch (Exception)
        {
            
        }
    }

    /// <summary>
    /// Отправка данных в порт
    /// </summary>
    public async Task SendString(string data)
    {
        ExchangeResult result = new ExchangeResult();
        byte[] buffer = Encoding.ASCII.GetBytes(data);
        await Write(buffer, 0, buffer.Length, result, CancellationToken.None);
        if (!result.Result)
            throw new Exception(result.Error);
        // Blocks for about 1 ms per character on top of the pause in Write.
        Thread.Sleep(data.Length);
    }

    /// <summary>
    /// Чтение одного байта из порта
    /// </summary>
    public async Task<RESIVE_RESULTS> ReadByte(ExchangeResult result, CancellationToken token)
    {
        // When the caller's own token is cancelled, the OperationCanceledException misses the
        // timeout filter and is returned as ERROR with its message.
        try
        {
            byte[] receivingByte = new byte[READ_BUFFER_LENGTH];
            OpenChannel();
            // As in GetString, a read waits at most 1 second: a channel gives 0 bytes (or is
            // cancelled by that wait) when nothing came, which is a timeout here.
            using var timeout = CancellationTokenSource.CreateLinkedTokenSource(token);
            timeout.CancelAfter(TimeSpan.FromSeconds(1));
            var lenReaded = await _Channel.ReadAsync(receivingByte, 0, 1, timeout.Token);
            if (lenReaded != 1)
                throw new TimeoutException();
            result.Result = true;
            result.ReadedByte = receivingByte[0];
            return RESIVE_RESULTS.OK;
        }
        catch (Exception ex) when (ex is TimeoutException || ex is OperationCanceledException && !token.IsCancellationRequested)
        {
            result.Result = false;
            return RESIVE_RESULTS.TIME_OUT;
        }
        catch (Exception ex)
        {
            result.Result = false;
            result.Error = ex.Message;
            return RESIVE_RESULTS.ERROR;
        }
    }

    /// <summary>
    /// проверка полученного результата
    /// </summary>
    public void RecognizeResult(RESIVE_RESULTS res, string error)
    {
        // Turns each failure code into an exception with the matching resource text, and
        // METER_ERROR also appends the given error. OK and any code not listed return without
        // throwing.
        switch (res)
        {
            case RESIVE_RESULTS.ERROR:
                {
                    throw new Exception(error);
                }
            case RESIVE_RESULTS.INVALID_PASSWORD:
                {
                    throw new Exception(Resources.INVALID_PASSWORD);
                }

            case RESIVE_RESULTS.INVALID_BCC:
                {
                    throw new Exception(Resources.INVALID_BCC);
                }

            case RESIVE_RESULTS.TIME_OUT:
                {
                    throw new Exception(Resources.TIME_OUT);
                }

            case RESIVE_RESULTS.ERR_RECOVER:
                {
                    throw new Exception(Resources.ERR_RECOVER);
                }
            case RESIVE_RESULTS.METER_ERROR:
                {
                    throw new Exception(Resources.METER_ERROR + " " + error);
                }

            case RESIVE_RESULTS.NAK:
                {
                    throw new Exception(Resources.NAK);
                }
            case RESIVE_RESULTS.STOP:
                {
                    throw new Exception(Resources.STOP);
                }

            case RESIVE_RESULTS.WAITE:
                {
                    throw new Exception(Resources.WAITE);
                }
            // Both codes share the METER_WITHOUT_DIRECT_MODE message.
            case RESIVE_RESULTS.METER_WITHOUT_DIRECT_MODE:
            case RESIVE_RESULTS.METER_WITHOUT_GSM:
                {
                    throw new Exception(Resources.METER_WITHOUT_DIRECT_MODE);
                }

        }
    }

    /// <summary>
    /// Writes only if the channel is already Ready; otherwise, or when the write fails, Result
    /// stays false. Write pauses 100 ms for the four bytes and a further second follows on success,
    /// about 1.1 s in all.
    /// </summary>
    public async Task<ExchangeResult> SendDirectCloseComm()
    {
        ExchangeResult res = new ExchangeResult();

        if (IsOpen())
        {
            try
            {
                await Write(new byte[4] { 0x21, 0x21, 0x21, 0x21 }, 0, 4, res, CancellationToken.None); //close comm(AT !!!!)
                if (res.Result)
                {
                    Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        return res;
    }

    /// <summary>
    /// Считать строки из порта
    /// </summary>
    public async Task<ExchangeResult> GetString(List<byte> getBytes, CancellationToken token)
    {
        // Reads in rounds of at most one second each, with a zero-length read counting as a
        // timeout, and returns once more than ten masked bytes are gathered. A timeout, a
        // cancellation or any other exception returns the bytes so far with Result true, or Result
        // false when there are none. For example, reads of 7 and then 5 bytes return all 12
        // together.
        ExchangeResult result = new ExchangeResult();
        List<byte> bytes = new List<byte>(READ_BUFFER_LENGTH);
        byte[] receiveBuffer = new byte[READ_BUFFER_LENGTH];
        while (true)
        {
            try
            {
                if (token.IsCancellationRequested == true)
                {
                    if (bytes.Count > 0)
                    {
                        // When cancelled, text already gathered is still returned as a success.
                        result.GetString = Encoding.ASCII.GetString(bytes.ToArray());
                        result.Result = true;
                        return result;
                    }

                    result.Result = false;
                    return result;
                }

                OpenChannel();
                // Seconds each read may wait; the linked source also ends the read when the
                // caller's token is cancelled.
                int timeoutToken = 1;
                using (var myTimeoutToken = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutToken)))
                using (var cancellation = CancellationTokenSource.CreateLinkedTokenSource(token, myTimeoutToken.Token))
                {
                    var lenReaded = await _Channel.ReadAsync(receiveBuffer, cancellation.Token);
                    if (lenReaded is 0)
                    {
                        throw new TimeoutException();
                    }

                    if (lenReaded > 0)
                    {
                        for (int i = 0; i < lenReaded; i++)
                        {
                            // getBytes is the caller's list and receives the raw bytes across
                            // calls. bytes is local and holds them with bit 7 cleared, so 0xC1
                            // becomes 0x41.
                            getBytes.Add(receiveBuffer[i]);
                            //Корректировка попавшего мусора
                            bytes.Add((byte)((int)receiveBuffer[i] & 0x7f));
                        }
                        if (bytes.Count > 10)
                        {
                            result.GetString = Encoding.ASCII.GetString(bytes.ToArray());
                            result.Result = true;
                            return result;
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (bytes.Count > 0)
                {
                    result.GetString = Encoding.ASCII.GetString(bytes.ToArray());
                    result.Result = true;
                    return result;
                }
                result.Result = false;
                return result;
            }
        }
    }

    /// <summary>
    /// Gathers bytes the same way as the token overload, but the wait is handed to ReadAsync as
    /// timeout. Only a TimeoutException ends it with the bytes so far; other exceptions reach the
    /// caller, and a zero-length read simply reads again.
    /// </summary>
    public async Task<ExchangeResult> GetString(List<byte> getBytes, int timeout)
    {
        ExchangeResult result = new ExchangeResult();
        List<byte> bytes = new List<byte>(READ_BUFFER_LENGTH);
        byte[] receiveBuffer = new byte[READ_BUFFER_LENGTH];
        while (true)
        {
            try
            {
                OpenChannel();
                var lenReaded = await _Channel.ReadAsync(receiveBuffer, timeout);
                if (lenReaded > 0)
                {
                    for (int i = 0; i < lenReaded; i++)
                    {
                        getBytes.Add(receiveBuffer[i]);
                        //Корректировка попавшего мусора
                        bytes.Add((byte)(receiveBuffer[i] & 0x7f));
                    }
                    if (bytes.Count > 10)
                    {
                        result.GetString = Encoding.ASCII.GetString(bytes.ToArray());
                        result.Result = true;
                        return result;
                    }
                }
            }
            catch (TimeoutException)
            {
                if (bytes.Count > 0)
                {
                    result.GetString = Encoding.ASCII.GetString(bytes.ToArray());
                    result.Result = true;
                    return result;
                }
                result.Result = false;
                return result;
            }
        }
    }

    /// <summary>
    /// Отправка буффера данных
    /// </summary>
    public async Task SendByteBuff(Byte[] data)
    {
        // Throws the write error text if Write fails, then pauses one millisecond per byte on top
        // of Write's own pause.
        ExchangeResult res = new ExchangeResult();
        await Write(data, 0, data.Length, res, CancellationToken.None);
        if (!res.Result)
            throw new Exception(res.Error);
        Thread.Sleep(data.Length);
    }

    /// <summary>
    /// Reports through result instead of throwing: any exception sets Result false and Error to its
    /// message. After a write it blocks for count milliseconds, at least 100, so 4 bytes pause 100
    /// ms and 250 bytes pause 250 ms.
    /// </summary>
    public async Task Write(byte[] buffer, int offset, int count, ExchangeResult result, CancellationToken token)
    {
        try
        {
            // The port is opened first if it is closed.
            OpenChannel();
            if (IsOpen())
            {
                OpenChannel();
                await _Channel.WriteAsync(buffer, offset, count, token);
            }
            int time = count;
            if (time < 100)
                time = 100;

            Thread.Sleep(time);
            result.Result = true;
        }
        catch (Exception ex)
        {
            result.Error = ex.Message;
            result.Result = false;
        }
    }

    /// <summary>
    /// Connects only when the channel is not Ready, so calling it before every read and write does
    /// not reconnect a Ready channel.
    /// </summary>
    public void OpenChannel()
    {
        if (!IsOpen())
        {
            _Channel.Connect(CancellationToken.None);
        }
    }

    /// <summary>
    /// Закрытие порта
    /// </summary>
    public void CloseChannel()
    {
        if (_Channel != null && IsOpen())
        {
            _Channel.Disconnect();
        }
    }

    /// <summary>
    /// Проверка открытости порта
    /// </summary>
    public bool IsOpen()
    {
        if (_Channel != null)
        {
            // Only the Ready state counts as open; any other state makes OpenChannel connect
            // again.
            return _Channel.ConnectionState == ConnectionStates.Ready;
        }
        return false;
    }
}
