/*
 * Drives a concentrator device over a channel: every request goes through the CommandExecutor's
 * SendAndReceiveWithRetryAsync, and the DeviceFunctionManager handles the exported functions. Init
 * must run before any session, read, write, detection or function call, because the channel and
 * both services are null until then. StartSession opens the channel and probes for the master node
 * address. ReadState and WriteState look up a state name in CcoDeviceCommands, build a command and
 * send it, and CompleteSession closes the channel. The session, read, write and detection methods
 * all treat a null response as a device timeout, log through the runtime and rewrap cancellation
 * with a localized message.
 */
using System.Runtime.CompilerServices;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Extensions;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Handlers;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.BaseResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CE841.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE841.Functions;
using Oblatia.Hes.Exchanger.Drivers.CE841.Services;

namespace Oblatia.Hes.Exchanger.Drivers.CE841;

public class CcoDevice : Device
{
    private readonly Runtime _runtime;
    private Channel _channel = null!;
    private DeviceConfiguration _deviceConfig = null!;
    /// <summary>
    /// Created once in the constructor and handed to the CommandExecutor built in Init, so every
    /// request goes through this one handler.
    /// </summary>
    private CcoProtocolHandler _protocolHandler;
    /// <summary>
    /// Holds the name-to-factory tables that ReadState and WriteState consult; an unknown name
    /// fails before anything is sent.
    /// </summary>
    private readonly CcoDeviceCommands _commands;

    // Сервисы
    private CommandExecutor _commandExecutor = null!;
    /// <summary>
    /// Built in Init on top of _commandExecutor, so the FUNC_ exports go through the same channel
    /// and send path as state reads.
    /// </summary>
    private DeviceFunctionManager _deviceFunctionManager = null!;

    public CcoDevice(Runtime runtime) : base(runtime)
    {
        _commands = new CcoDeviceCommands();
        _protocolHandler = new CcoProtocolHandler();
        _runtime = runtime;

        // Each export key maps to a delegate bound to this instance, found by reflection on the
        // public method of the same name; nameof keeps the reflection lookup in step with a
        // rename, but the string key the host calls by does not change with it.
        Exports = new Dictionary<string, Delegate>
        {
            { "FUNC_PING_ECHO", ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_PING_ECHO))!, this) },
            { "FUNC_FORWARD_DATA", ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_FORWARD_DATA))!, this) },
            { "FUNC_ADD_NODE", ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_ADD_NODE))!, this) },
            { "FUNC_REMOVE_NODE", ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_REMOVE_NODE))!, this) }
        };
    }

    public override async Task Init(DeviceConfiguration deviceConfiguration,
        LibraryStoreBase<IProtocolLibrary> protocols,
        LibraryStoreBase<IChannelLibrary> channels)
    {
        // Resolves the channel library by ChannelSymbol and builds the channel from ChannelConfig;
        // StartSession opens it later if it is not already open.
        _deviceConfig = deviceConfiguration;
        var channelLib = channels[deviceConfiguration.ChannelSymbol];
        _channel = channelLib.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);

        // Инициализация сервисов
        _commandExecutor = new CommandExecutor(_channel, _protocolHandler, _deviceConfig, _runtime);
        // The function manager wraps the executor, so the executor has to be created first.
        _deviceFunctionManager = new DeviceFunctionManager(_commandExecutor, _runtime, _deviceConfig);
    }

    public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken)
    {
        return await Task.FromResult(true);
    }

    /// <summary>
    /// The pair of StartSessionBasic: the channel stays open for the next page of the session.
    /// </summary>
    public override Task<bool> CompleteSessionBasic(CancellationToken cancellationToken) => Task.FromResult(true);

    public override async Task<bool> StartSession(CancellationToken cancellationToken)
    {
        try
        {
            // Open is called only when the channel reports closed, so a repeated StartSession
            // reuses a channel that is already open.
            if (!_channel.IsOpen)
            {
                _channel.Open(default);
            }

            // The master node address request is the link check: the session counts as started
            // only if it returns successfully.
            var command = new GetMasterNodeAddressCommand();

            var response = await _commandExecutor.SendAndReceiveWithRetryAsync(command, cancellationToken)
                .ConfigureAwait(false);
            // A null response is treated as a timeout here: it is logged and reported as false
            // rather than thrown.
            if (response == null)
            {
                var error = LocalizationHelper.Get("Error_DeviceTimeout");
                _runtime.LogError(error);
                return false;
            }

            if (!response.IsSuccess)
            {
                _runtime.LogError(response.Error ?? "");
                return false;
            }

            // A successful reply that carries any other data type still yields false.
            if (response.Data is MasterNodeAddressResponse) return true;
            return false;
        }
        catch (OperationCanceledException ex)
        {
            // Cancellation and I/O failures reach the caller, rewrapped with a localized message
            // and the original as inner exception; any other exception is logged and ends as
            // false.
            var error = LocalizationHelper.Get("Error_Cancel");
            _runtime.LogWarning(error);
            throw new OperationCanceledException($"{error}", ex);
        }
        catch (IOException ex)
        {
            var error = LocalizationHelper.Get("Error_DeviceTimeout");
            _runtime.LogError(error);
            throw new IOException($"{error}", ex);
        }
        catch (Exception ex)
        {
            var error = LocalizationHelper.Get("Error_StartSession");
            _runtime.LogError(error);
            return false;
        }
    }

    public override async Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
    {
        // The lookup sits before the try block, so an unknown state name throws ArgumentException
        // without being logged.
        if (!_commands.DeviceReadCommands.TryGetValue(stateName, out var commandFactory))
        {
            throw new ArgumentException($"{LocalizationHelper.Get("Error_State")} {stateName}");
        }

        var command = commandFactory();

        try
        {
            // Проверяем, является ли команда пагинируемой
            if (command is IPagedCommand pagedCommand)
            {
                // Сбрасываем команду в начальное состояние
                pagedCommand.Reset();

                // Only the latest page's response is held here; the full result is read back from
                // the paged command through GetFullResponse.
                CommandResponse? response = null;

                // The same command object is sent on each pass. With three pages: send, not
                // complete, NextPage, 500 ms wait, send, NextPage, wait, send, complete, which
                // gives three requests and two waits. The loop ends only on IsComplete or an
                // exception.
                while (true)
                {
                    response = await _commandExecutor.SendAndReceiveWithRetryAsync(command, cancellationToken)
                        .ConfigureAwait(false);

                    // One failed page aborts the whole read with an IOException; nothing partial
                    // is returned.
                    if (response == null)
                        throw new IOException(LocalizationHelper.Get("Error_DeviceTimeout"));

                    if (!response.IsSuccess)
                        throw new IOException(response.Error ?? "");

                    // Проверяем, все ли страницы получены
                    if (pagedCommand.IsComplete)
                        break;

                    // Переходим к следующей странице
                    pagedCommand.NextPage();

                    // The wait honours the token; cancelling during it raises
                    // TaskCanceledException, which the OperationCanceledException handler below
                    // catches.
                    await Task.Delay(500, cancellationToken).ConfigureAwait(false);
                }

                // Возвращаем полные данные (объединение всех страниц)
                return pagedCommand.GetFullResponse()
                    ?.ToString();
            }
            else
            {
                // Обычная непагинируемая команда
                var response = await _commandExecutor
                    .SendAndReceiveWithRetryAsync(command, cancellationToken).ConfigureAwait(false);

                // Same rules as a single page: a null or unsuccessful response becomes an
                // IOException, and null Data gives a null result.
                if (response == null)
                    throw new IOException(LocalizationHelper.Get("Error_DeviceTimeout"));

                if (!response.IsSuccess)
                    throw new IOException(response.Error ?? "");

                return response.Data?.ToString();
            }
        }
        catch (OperationCanceledException ex)
        {
            // The IOExceptions thrown above reach the next handler, which logs their own message
            // and rethrows them unchanged.
            var error = LocalizationHelper.Get("Error_Cancel");
            _runtime.LogWarning(error);
            throw new OperationCanceledException(error, ex);
        }
        catch (IOException ex)
        {
            _runtime.LogError(ex.Message);
            throw;
        }
        catch (Exception ex)
        {
            // Other failures are logged with a generic message and rethrown as is, so the caller
            // sees the original exception.
            var error = LocalizationHelper.Get("Error_Unexpected");
            _runtime.LogError(error);
            throw;
        }
    }

    public override async Task<bool> WriteState(string name, object value,
        CancellationToken cancellationToken = default)
    {
        // The lookup sits outside the try block, as in ReadState, so an unknown name throws
        // ArgumentException unlogged.
        if (!_commands.DeviceWriteCommands.TryGetValue(name, out var commandFactory))
        {
            throw new ArgumentException($"{LocalizationHelper.Get("Error_State")} {name}");
        }

        // The write factory receives the raw value, so turning it into the command's format is
        // left to the factory.
        var command = commandFactory(value);

        try
        {
            var response = await _commandExecutor.SendAndReceiveWithRetryAsync(command, cancellationToken)
                .ConfigureAwait(false);

            // Unlike ReadState, a timeout or an unsuccessful reply comes back as false, not as an
            // exception.
            if (response == null)
            {
                var error = LocalizationHelper.Get("Error_DeviceTimeout");
                _runtime.LogError(error);
                return false;
            }

            if (!response.IsSuccess)
            {
                _runtime.LogError(response.Error ?? "");
                return false;
            }

            return true;
        }
        catch (OperationCanceledException ex)
        {
            var error = LocalizationHelper.Get("Error_Cancel");
            _runtime.LogWarning(error);
            throw new OperationCanceledException($"{error}", ex);
        }
        catch (IOException ex)
        {
            // Any IOException from the executor is reported as a device timeout, whatever its own
            // message says.
            var error = LocalizationHelper.Get("Error_DeviceTimeout");
            _runtime.LogError(error);
            throw new IOException($"{error}", ex);
        }
        catch (Exception ex)
        {
            var error = LocalizationHelper.Get("Error_Unexpected");
            _runtime.LogError(error);
            throw;
        }
    }

    public override async Task CompleteSession()
    {
        // Close happens only when the channel is open, so calling this twice or after a failed
        // StartSession does not close it again.
        if (_channel.IsOpen)
        {
            _channel.Close();
        }
    }

    public override async Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration,
        LibraryStoreBase<IProtocolLibrary> protocols,
        LibraryStoreBase<IChannelLibrary> channels,
        CancellationToken cancellationToken = default)
    {
        try
        {
            // Detection asks the device for its version through the executor built in Init, so
            // Init must have run first.
            var command = new GetDeviceVersionCommand();
            var response = await _commandExecutor.SendAndReceiveWithRetryAsync(command, cancellationToken)
                .ConfigureAwait(false);

            if (response == null)
            {
                var error = LocalizationHelper.Get("Error_DeviceTimeout");
                _runtime.LogError(error);
                return null;
            }

            if (!response.IsSuccess)
            {
                _runtime.LogError(response.Error ?? "");
                return null;
            }

            // Only a DeviceVersionResponse yields a map string, its ToString text, after the
            // communication mode is logged; every other outcome returns null.
            if (response.Data is DeviceVersionResponse version)
            {
                _runtime.LogInfo(string.Format(LocalizationHelper.Get("Version_Success"),
                    version.CommunicationMode.ToLocalizedString()));
                return version.ToString();
            }

            return null;
        }
        catch (OperationCanceledException ex)
        {
            var error = LocalizationHelper.Get("Error_Cancel");
            _runtime.LogWarning(error);
            throw new OperationCanceledException($"{error}", ex);
        }
        catch (IOException ex)
        {
            var error = LocalizationHelper.Get("Error_DeviceTimeout");
            _runtime.LogError(error);
            throw new IOException($"{error}", ex);
        }
        catch (Exception ex)
        {
            var error = LocalizationHelper.Get("Error_Unexpected");
            _runtime.LogError(error);
            throw;
        }
    }

    public override Task<TimestampSequence<Event>> ReadEvents(string eventType,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Measurement>> ReadMeasurement(
        MeasurementDescriptor measurementDescriptor,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
        ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor,
            CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
        int index = 0, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
        DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
        ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd,
            CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task WriteState(IEnumerable<(string name, string value)> states,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The exported functions pass straight through to the DeviceFunctionManager, with no logging
    /// or exception wrapping of their own; the Exports delegates are bound to these methods.
    /// </summary>
    public async Task<bool> FUNC_PING_ECHO(string slaveAddress, long payloadLength,
        CancellationToken cancellationToken = default)
    {
        return await _deviceFunctionManager.ExecutePingEchoAsync(slaveAddress, payloadLength, cancellationToken)
            .ConfigureAwait(false);
    }

    public async Task<string> FUNC_FORWARD_DATA(string slaveAddress, long? payloadLength, string payloadHex,
        CancellationToken cancellationToken = default)
    {
        return await _deviceFunctionManager
            .ExecuteForwardDataAsync(slaveAddress, payloadLength, payloadHex, cancellationToken)
            .ConfigureAwait(false);
    }

    public async Task FUNC_ADD_NODE(IEnumerable<string?> nodeAddresses,
        CancellationToken cancellationToken = default)
    {
        await _deviceFunctionManager.ExecuteAddNodeAsync(nodeAddresses, cancellationToken)
            .ConfigureAwait(false);
    }

    public async Task FUNC_REMOVE_NODE(IEnumerable<string?> nodeAddresses,
        CancellationToken cancellationToken = default)
    {
        await _deviceFunctionManager.ExecuteRemoveNodeAsync(nodeAddresses, cancellationToken)
            .ConfigureAwait(false);
    }
}
