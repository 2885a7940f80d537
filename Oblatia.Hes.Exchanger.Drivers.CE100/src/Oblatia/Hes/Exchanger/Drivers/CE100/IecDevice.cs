using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Request;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Session;
using System.Globalization;
using System.Text.Json;
using System.Collections.Immutable;

namespace Oblatia.Hes.Exchanger.Drivers.CE100;

/// <summary>
/// Устройство с поддержкой IEC 62056-21
/// </summary>
public class IecDevice : Device
{
    private Channel _channel;
    private Protocol _libProtocol;
    private string _protoMapSymbol;
    private DeviceConfiguration _deviceConfig;

    private Iec62056_21Protocol _protocol;
    private bool isOpenedSession = false;

    /// <summary>
    /// Реализует работу с устройством по протоколу IEC 62056-21
    /// </summary>
    /// <param name="runtime"></param>
    public IecDevice(Runtime runtime) : base(runtime)
    {
        // The export is found by reflection using the method's name. Renaming the method without
        // keeping the key and the lookup in step breaks the export.
        Exports = new Dictionary<string, Delegate> {
            { "FUNC_SET_ADDRESS_IEC62056_21", ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_SET_ADDRESS_IEC62056_21)), this) }
        };
    }

    /// <summary>
    /// Установка адреса доступа к устройству
    /// </summary>
    /// <param name="ADDRESS_IEC62056_21"></param>
    /// <returns></returns>
    public async Task FUNC_SET_ADDRESS_IEC62056_21(string ADDRESS_IEC62056_21)
    {
        _runtime.LogDebug("Запись адреса для FUNC_SET_ADDRESS_IEC62056_21");

        // The state name written is the method name, so the OBIS map must hold an entry under this
        // exact name.
        await WriteState(nameof(FUNC_SET_ADDRESS_IEC62056_21), ADDRESS_IEC62056_21);
    }
    /// <summary>
    /// Закрытие сессии
    /// </summary>
    /// <returns></returns>
    public override async Task CompleteSession()
    {
        var end_session = new byte[] { 0x01, 0x42, 0x30, 0x03, 0x71 };
        await _channel.WriteAsync(end_session, 0, end_session.Length).ConfigureAwait(false);
        // After this, requests are built again with the device address.
        isOpenedSession = false;
        await Task.CompletedTask;
    }
    /// <summary>
    /// Инициализация объекта обмена.
    /// Выполняется только в том случае, когда библиотека загружена и регистрирует описание устройства
    /// </summary>
    /// <param name="deviceConfiguration"></param>
    /// <param name="protocols"></param>
    /// <param name="channels"></param>
    /// <returns></returns>
    public override async Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
    {
        var channelLibrary = channels[deviceConfiguration.ChannelSymbol];
        if(channelLibrary == null)
        {
            _runtime.LogError("Неопределен канал связи");
            throw new NullReferenceException();
        }
        _channel = channelLibrary.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);
        _runtime.LogTrace("_channel:\r\n " + System.Text.Json.JsonSerializer.Serialize(deviceConfiguration.ChannelConfig));

        var protocolLibrary = protocols[deviceConfiguration.ProtocolSymbol];
        if (protocolLibrary == null)
        {
            _runtime.LogInfo("Отсутствует протокол обмена");
        }
        _libProtocol = protocolLibrary.GetProtocolFactory().CreateProtocol(deviceConfiguration.ProtocolConfig);
        if(_libProtocol== null)
        {
            _runtime.LogError("Неопределен протокол обмена");
            throw new NullReferenceException();
        }
        _runtime.LogTrace("ProtocolSymbol:\r\n " + JsonSerializer.Serialize(deviceConfiguration.ProtocolSymbol));
        _runtime.LogTrace("ProtocolConfig:\r\n " + System.Text.Json.JsonSerializer.Serialize(deviceConfiguration.ProtocolConfig));

        _protoMapSymbol = deviceConfiguration.ProtocolMapSymbol;

        _runtime.LogTrace("protoMapSymbol: " + _protoMapSymbol);
        _deviceConfig = deviceConfiguration;

        await Task.CompletedTask;
    }
    /// <summary>
    /// Inside an open session a request is built without the address. Outside a session the
    /// configured device address is put into the package. StartSession and CompleteSession switch
    /// between the two forms.
    /// </summary>
    private Memory<byte> GetPackageBytes(RequestBuilder builder)
    {
        if (isOpenedSession)
        {
            return builder.CreatePackageSession();
        }
        else
        {
            return builder.CreatePackageWithoutSession(ExtDeviceConfiguration.GetDeviceAddress(_deviceConfig));
        }
    }
    /// <summary>
    /// Чтения измерений устройства за указанный период (архивных)
    /// </summary>
    /// <param name="measurementDescriptor">Дискриптор измерения для опроса</param>
    /// <param name="dtStart">Дата начала периода чтения</param>
    /// <param name="dtEnd">Дата конца периода чтения </param>
    /// <param name="cancellationToken"> Объект отмены операции чтения измерений</param>
    /// <returns>Измерение или null если измерение отсутствует</returns>
    async public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        Runtime.LogTrace("Пытаемся читать измерения");
        Runtime.LogTrace("measureDescriptor:\r\n " + System.Text.Json.JsonSerializer.Serialize(measurementDescriptor));
        Runtime.LogTrace($"dtStart:\r\n {dtStart}");
        Runtime.LogTrace($"dtEnd:\r\n {dtEnd}");

        // dtStart and dtEnd are only logged. The meter is read once for its current value.
        string obis = VietnamMap.GetMeasObisIec(measurementDescriptor);
        var cmdR1Iec = new R1(obis);
        var builder = new RequestBuilder().SetCommand(cmdR1Iec);

        _channel.Open();

        var responceAnswer = await SendAndReceiveAsync(GetPackageBytes(builder), cancellationToken);

        var packageResponce = new IecRequestAnswer(responceAnswer.ToArray(), cmdR1Iec);

        var value = SystemSI.ToSIConvert(packageResponce);

        // The converted value must be a number in invariant format, such as "230.5". Otherwise
        // Parse throws and no measurement is returned.
        double f = double.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        var measurement = new Measurement(f, MeasurementStatus.Valid);

        // The timestamp is the time the reading was taken in UTC, not a time reported by the
        // meter.
        var readTime = new TimestampData<Measurement>(DateTime.UtcNow, measurement);
        var result = new TimestampSequence<Measurement> { readTime };
        return await Task.FromResult(result);
    }

    /// <summary>
    /// Чтения измерений устройства за указанный период по списку
    /// </summary>
    /// <param name="measurementDescriptor">Дискриптор(и) измерения для опроса. Принимает один или несколько значений в массиве</param>
    /// <param name="cancellationToken"> Объект отмены операции чтения измерений</param>
    /// <param name="dtStart">Дата начала периода чтения</param>
    /// <param name="dtEnd">Дата конца периода чтения </param>
    /// <returns> Возвращаемые значение массив пар (ключи и значение - коллекция измерений в формгте time-value) </returns>
    async public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        Runtime.LogTrace("Пытаемся читать измерения");

        var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
        // Descriptors are read one after another on the same channel, in the order given. A
        // failure in one read stops the whole batch.
        foreach (var meas in measurementDescriptor)
        {
            var mesTemp = await ReadMeasurements(meas, dtStart, dtEnd, cancellationToken);
            var kvp = new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(meas, mesTemp);
            result.Add(kvp);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Чтение состояния устройства по его идентификатору
    /// </summary>
    /// <param name="stateName">Идентификатор состояния, которое нужно считать (имя состояния)</param>
    /// <returns>Строка состояния</returns>
    async public override Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
    {
        string obis = VietnamMap.GetStateObisIec(stateName);
        // A state with no OBIS code in the map is rejected with the state name as the message.
        if (obis == null)
        {
            throw new NotImplementedException(stateName);
        }
        var iecCmd = new R1(obis);
        var builder = new RequestBuilder().SetCommand(iecCmd);

        _channel.Open();

        var responce = await SendAndReceiveAsync(GetPackageBytes(builder), cancellationToken);

        var packageResponse = new IecRequestAnswer(responce.ToArray(), iecCmd);

        return packageResponse.Value;
    }
    /// <summary>
    /// Чтение состояния устройства по его идентификатору
    /// </summary>
    /// <param name="stateNames">Идентификатор состояния, которое нужно считать (имя состояния)</param>
    /// <returns>Строка состояния</returns>
    async public override Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
    {
        //   * Возвращаемое значение - результат в виде таблицы, где ключи и значения
        //   * это имена и значения ответа: запрошенные в stateNames и полученные
        //   * из устройства.
        //   * В возвращаемый список должны попадать только те имена состояний, которые обработаны.
        var result = new List<KeyValuePair<string, string>>();

        foreach (var state in stateNames)
        {
            // States with no OBIS code are skipped without an error, so the result can be shorter
            // than the list that was asked for.
            if (VietnamMap.GetStateObisIec(state) != null)
            {
                result.Add(new KeyValuePair<string, string>(state, await ReadState(state, cancellationToken)));
            }
        }
        return result;
    }
    async public override Task<bool> StartSessionBasic(CancellationToken cancellationToken)
    {
        // Reports success without any exchange with the device.
        return await Task.FromResult(true);
        
    }
    /// <summary>
    /// The pair of StartSessionBasic: the session stays open for the next exchange.
    /// </summary>
    public override Task<bool> CompleteSessionBasic(CancellationToken cancellationToken) => Task.FromResult(true);
    /// <summary>
    /// Проверка пароля и установка соединения соединения с устройством
    /// </summary>
    /// <param name="cancellationToken">Объект отмены операции</param>
    /// <returns></returns>
    async public override Task<bool> StartSession(CancellationToken cancellationToken)
    {
        _channel.Open();

        var step1 = new Req1_AddressDevice(ExtDeviceConfiguration.GetDeviceAddress(_deviceConfig), ExtDeviceConfiguration.GetDevicePassword(_deviceConfig), ExtDeviceConfiguration.GetIsUseHashPassword(_deviceConfig));

        var result1 = await SendAndReceiveAsync(step1.package, cancellationToken);

        // A failed parse still goes on if it produced a next step. The session stops only when no
        // next step is given.
        if (!step1.ParseAnswer(result1, out var step2))
        {
            if (step2 == null)
            {
                return false;
            }
        }

        var result2 = await SendAndReceiveAsync(step2.package, cancellationToken);
        if (!step2.ParseAnswer(result2, out var step3))
        {
            if (step3 == null)
            {
                return false;
            }
        }

        var result3 = await SendAndReceiveAsync(step3.package, cancellationToken);

        // A failure at the third step is logged as a wrong password. isOpenedSession becomes true
        // only after all three steps succeed.
        if (!step3.ParseAnswer(result3, out var step4))
        {
            _runtime.LogError(LocalizationHelper.Get("Error_OpenSession_IncorrectPassword"));
            return false;
        }
        isOpenedSession = true;
        return true;
    }

    /// <summary>
    /// Определение карты протокола
    /// </summary>
    /// <param name="deviceConfiguration">Конфигурация устройства для определения модели и версии устройства</param>
    /// <param name="protocols">Методы подключения с помощью протоколов к устройству</param>
    /// <param name="channels">Методы подключения к различным каналам связи по определенным протоколам</param>
    /// <param name="cancellationToken">Объект отмены операции</param>
    /// <returns></returns>
    public override Task<string> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
    {
        // The same map is returned whatever configuration is passed in.
        return Task.FromResult("PROTO_MAP_IEC62056_21_CE100_V1");
    }

    async public override Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
    {
        try
        {
            string obis = VietnamMap.GetStateObisIec(name);
            var tmpValue = value.ToString();
            var icmCmd = new W1(obis, tmpValue);
            var builder = new RequestBuilder().SetCommand(icmCmd);

            // The channel is opened only when it is closed. The read methods call Open
            // unconditionally.
            if (!_channel.IsOpen)
            {
                _channel.Open();
            }
            var responce = await SendAndReceiveAsync(GetPackageBytes(builder), cancellationToken);

            // The reply is parsed only to be logged. True is returned once any reply has arrived.
            var packageResponce = new IecRequestAnswer(responce.ToArray(), icmCmd);

            _runtime.LogInfo(packageResponce.ToString());

            return true;
        }
        catch (KeyNotFoundException)
        {
            _runtime.LogError("Ошибка. Отсутствует реализация для " + name);
            throw;
        }
    }
    public override async Task WriteState(IEnumerable<(string, string)> states, CancellationToken cancellationToken = default)
    {
        // Writes run in the given order. The first one that throws stops the ones after it.
        foreach (var (state, value) in states)
        {
            //   * Запись состояния устройства по его идентификатору
            await WriteState(state, value, cancellationToken);
        }
    }

    /// <summary>
    /// Sends one request and waits for one reply. The caller's token cancels the write and each
    /// read. The timeout from the device configuration covers the whole exchange, including the
    /// delays between reads. A cancellation is reported as a user cancellation if the caller's
    /// token fired, and otherwise as a device timeout.
    /// </summary>
    private async Task<Memory<byte>> SendAndReceiveAsync(
        Memory<byte> cmd,
        CancellationToken userToken = default)
    {
        using var timeoutCts = new CancellationTokenSource(
            ExtDeviceConfiguration.GetTimeoutAnswer(_deviceConfig));

        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
            timeoutCts.Token,
            userToken);

        try
        {
            var arrayCmd = cmd.ToArray();
            await _channel.WriteAsync(arrayCmd, 0, cmd.Length, userToken)
                .ConfigureAwait(false);

            // A reply is read, in as many reads as it comes in, into a fixed 100-byte buffer until
            // its end has come, so any bytes past 100 are not part of the result. The buffer is new
            // on every call, so unused bytes stay zero.
            var responseBuffer = new byte[100];
            var countLenRead = 0;

            do
            {
                userToken.ThrowIfCancellationRequested();

                // The pause runs before every read, including the first, so each exchange costs at
                // least 200 ms. Only the timeout can cancel the pause. The caller's token is
                // checked at the top of each pass.
                await Task.Delay(200, timeoutCts.Token).ConfigureAwait(false);

                countLenRead += await _channel.ReadAsync(responseBuffer, countLenRead, responseBuffer.Length - countLenRead, linkedCts.Token)
                    .ConfigureAwait(false);
            }
            while (countLenRead < responseBuffer.Length && !IsReplyEnd(responseBuffer[..countLenRead]));


            // If three zero bytes in a row are never found, the result stays empty. For example, a
            // 100-byte reply with no zero padding comes back as zero bytes.
            Memory<byte> responseMemory = new(Array.Empty<byte>());
            for (int i = 0; i < responseBuffer.Length; i++)
            {
                // The first run of three zero bytes marks the end of the reply. Everything before
                // it is returned. With 17 bytes received, the result is bytes 0 to 16.
                if (responseBuffer[i] == 0 && i + 1 < responseBuffer.Length
                                           && i + 2 < responseBuffer.Length &&
                                           responseBuffer[i + 1] == 0
                                           && responseBuffer[i + 2] == 0)
                {
                    responseMemory = responseBuffer[..i];
                    break;
                }
            }

            return responseMemory;
        }
        catch (OperationCanceledException)
        {
            // The caller's token is checked first, so a cancellation by the caller is never
            // reported as a timeout, even if the timeout has also expired.
            if (userToken.IsCancellationRequested)
                throw new UserOperationCanceledException("Операция отменена пользователем");

            throw new DeviceResponseTimeOutException(
                $"Устройство не ответило за {ExtDeviceConfiguration.GetTimeoutAnswer(_deviceConfig).TotalSeconds}секунд");
        }
    }

    /// <summary>
    /// A reply ends with ETX and its BCC, or with CR LF after the identification "/...", or is a
    /// lone ACK or NAK.
    /// </summary>
    private static bool IsReplyEnd(byte[] reply) =>
        reply is [(byte)PackageSymbol.ACK or (byte)PackageSymbol.NAK]
        || reply.Length > 1 && (reply[^2] == (byte)PackageSymbol.ETX || reply.IsForwardSlashFirst() && reply.IsCRPrelast() && reply.IsLFLast());
}
