using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE901.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CE901.Errors;
using Oblatia.Hes.Exchanger.Drivers.CE901.Handlers;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;
using Oblatia.Hes.Exchanger.Drivers.CE901.Validators;

namespace Oblatia.Hes.Exchanger.Drivers.CE901;

/// <summary>
///     Драйвер для работы с приборами учёта по протоколу МЭК 61107 (по ГОСТ 31364).
/// </summary>
public class IecDevice : Device
{
    private DeviceInitHandler _initHandler;
    private DeviceSessionHandler _sessionHandler;
    private DeviceStateHandler _stateHandler;

    public IecDevice(Runtime runtime) : base(runtime)
    {
        // The handlers for state and session are built later in Init, so every member other than
        // the exports must not be called before Init has finished.
        _initHandler = new DeviceInitHandler(runtime);
        // Exported functions are found by name through reflection, so renaming either method
        // without changing this table breaks the lookup.
        Exports = new Dictionary<string, Delegate>
        {
            { nameof(FUNC_LOGIN_TO_SESSION), ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_LOGIN_TO_SESSION)), this) },
            { nameof(FUNC_WRITE_APPLY), ExportUtils.CreateDelegate(GetType().GetMethod(nameof(FUNC_WRITE_APPLY)), this) }
        };
    }

    /*
     * Индификационная строка https://ru.wikipedia.org/wiki/%D0%98%D0%B4%D0%B5%D0%BD%D1%82%D0%B8%D1%84%D0%B8%D0%BA%D0%B0%D1%86%D0%B8%D0%BE%D0%BD%D0%BD%D0%B0%D1%8F_%D1%81%D1%82%D1%80%D0%BE%D0%BA%D0%B0
     */

    public override async Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
    {
        // Initialization must finish first, because the state and session handlers below take the
        // executor, command map and channel that it creates.
        await _initHandler.InitializeAsync(deviceConfiguration, protocols, channels);
        
        // Создаем состояние-хандлер после инициализации, так как нужны CommandExecutor и CommandMap
        _stateHandler = new DeviceStateHandler(
            _initHandler.CommandExecutor,
            _initHandler.DeviceState,
            _initHandler.CommandMap);

        // Создаем сессион-хандлер, так как нужны instance зависимости
        _sessionHandler = new DeviceSessionHandler(
            _initHandler.Channel,
            _initHandler.CommandExecutor,
            _initHandler.DeviceConfiguration,
            _initHandler.DeviceState,
            _initHandler.CommandMap,
            Runtime,
            _stateHandler,
            _initHandler);
    }

    /// <summary>
    ///     Запуск сессии
    /// </summary>
    /// <returns></returns>
    public override async Task<bool> StartSession(CancellationToken cancellationToken = default)
    {
        return await _sessionHandler.StartSessionAsync(cancellationToken);
    }

    /// <summary>
    ///     Конектит к прибору по протоколу
    /// </summary>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>
    ///     <c> ответ прибора </c> - если подключение было выполнено,
    /// </returns>
    /// <exception cref="Exception">Если что-то пошло не так.</exception>
    public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken)
    {
        // This always reports success without contacting the meter; the real handshake goes
        // through StartSession.
        return await Task.FromResult(true);
    }

    /// <summary>
    ///     Считывает выбранный параметр прибора учёта.
    /// </summary>
    /// <param name="stateName">Имя параметра.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Значение параметра.</returns>
    /// <exception cref="Exception">Если что-то пошло не так.</exception>
    public override async Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
    {
        return await _stateHandler.ReadStateAsync(stateName, cancellationToken);
    }

    /// <summary>
    ///     Вносит значение в параметр.
    /// </summary>
    /// <param name="stateName">Имя параметра.</param>
    /// <param name="value">Значение параметра.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns></returns>
    /// <exception cref="Exception">Если что-то пошло не так.</exception>
    public override async Task<bool> WriteState(string stateName, object value, CancellationToken cancellationToken = default)
    {
        return await _stateHandler.WriteStateAsync(stateName, value, cancellationToken);
    }

    /// <summary>
    ///     Заканчивает сессию
    /// </summary>
    /// <returns></returns>
    public override async Task CompleteSession()
    {
        await _sessionHandler.EndSessionAsync();
    }

    public override async Task<bool> CompleteSessionBasic(CancellationToken cancellationToken)
    {
        return await _sessionHandler.CompleteSessionBasic();
    }

    public override async Task<string> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
    {
        return await _sessionHandler.TryDetectDeviceVersion(cancellationToken);
    }

    /// <summary>
    /// Вход в режим программирования (Вход по паролю (уровни доступа 1 и 2))
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task FUNC_LOGIN_TO_SESSION(CancellationToken cancellationToken = default)
    {
        // Выполняется индивидуально для каждого драйвера
        await _initHandler.CommandExecutor.ExecuteWithRetryAsync(_initHandler.CommandMap.SessionCommands["EnterProgramMode"], cancellationToken).ConfigureAwait(false);
        // The identification request and the mode switch are sent in this order after entering
        // program mode, and each one is retried on its own before the next step.
        await _initHandler.CommandExecutor.ExecuteWithRetryAsync(_initHandler.CommandMap.SessionCommands["IdentificationRequest"], cancellationToken).ConfigureAwait(false);
        await _initHandler.CommandExecutor.ExecuteWithRetryAsync(_initHandler.CommandMap.SessionCommands["ModeSwitch"], cancellationToken).ConfigureAwait(false);
        // This throws if the protocol configuration has no IEC_PASSWORD entry.
        var password = _initHandler.DeviceConfiguration.ProtocolConfig["IEC_PASSWORD"];
        // The password is put into the command template before the BCC is appended, so the
        // checksum covers the password too.
        var passwordCheckCommand = _initHandler.CommandMap.SessionCommands["PasswordCheck"].Replace("#{value}", password);
        // Login only completes when the password reply passes validation; otherwise the retry loop
        // throws ResponseValidationException.
        await _initHandler.CommandExecutor.ExecuteCommandWithBccAsync(passwordCheckCommand, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Применение конфигурации (команда "W1" с паролем уровня 3)
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task FUNC_WRITE_APPLY(CancellationToken cancellationToken = default)
    {
        // The BCC is appended here because the WRITE_APPLY template from the map does not carry
        // one.
        await _initHandler.CommandExecutor.ExecuteCommandWithBccAsync(_initHandler.CommandMap.WriteCommands["WRITE_APPLY"], cancellationToken).ConfigureAwait(false);
    }
}
