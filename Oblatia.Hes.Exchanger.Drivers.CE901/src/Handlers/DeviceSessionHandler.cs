/*
 * Runs the IEC 61107 session sequence through the CommandExecutor and records what it learns in
 * the shared IecDeviceState. StartSessionAsync enters program mode and reads the identification
 * reply. It takes the device type from the text after '/' and loads the device-specific command
 * map, handing it to the executor and both handlers so they all send the same commands. It then
 * sends the mode switch and the BCC-framed password. TryDetectDeviceVersion runs only the first
 * two steps. EndSessionAsync leaves program mode and closes the channel; CompleteSessionBasic only
 * leaves program mode and turns any failure into false.
 */
using System;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.CE901.Constants;
using Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE901.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Handlers
{
    public class DeviceSessionHandler
    {
        private readonly Channel _channel;
        private readonly CommandExecutor _commandExecutor;
        private readonly DeviceConfiguration _deviceConfiguration;
        private readonly IecDeviceState _deviceState;
        private readonly Runtime _runtime;
        private readonly DeviceStateHandler _stateHandler;
        private readonly DeviceInitHandler _initHandler;
        /// <summary>
        /// Not readonly because StartSessionAsync replaces it with the device-specific map; later
        /// lookups here use the replacement.
        /// </summary>
        private DeviceCommandMap _commandMap;

        public DeviceSessionHandler(Channel channel,
                                    CommandExecutor executor,
                                    DeviceConfiguration config,
                                    IecDeviceState deviceState,
                                    DeviceCommandMap commandMap,
                                    Runtime runtime,
                                    DeviceStateHandler stateHandler,
                                    DeviceInitHandler initHandler)
        {
            _channel = channel;
            _commandExecutor = executor;
            _deviceConfiguration = config;
            _deviceState = deviceState;
            _commandMap = commandMap;
            _runtime = runtime;
            _stateHandler = stateHandler;
            _initHandler = initHandler;
        }

        // Начало общения с прибором по протоколу IEC 61107.
        public async Task<bool> StartSessionAsync(CancellationToken cancellationToken)
        {
            // Входим в программный режим.
            await _commandExecutor
                  .ExecuteWithRetryAsync(_commandMap.SessionCommands["EnterProgramMode"], cancellationToken)
                  .ConfigureAwait(false);

            // Идентификация устройства и загрузка карты команд протокола
            // Carga de identificación del dispositivo y mapeo de comandos de protocolo
            var deviceResponse = await _commandExecutor
                                 .ExecuteWithRetryAsync(_commandMap.SessionCommands["IdentificationRequest"], cancellationToken)
                                 .ConfigureAwait(false);

            // Определение по запросу идентификации типа приемника
            // Determinación por el tipo de receptor de solicitud de identificación
            var deviceType = ContentExtraction.ExtractMatch(deviceResponse, @"(?<=/)[^\r\n]+");
            
            // The pattern takes the first run of non-newline characters after a '/'; e.g. a reply
            // "/XYZ1\r\n" gives "XYZ1", and a reply with no '/' or nothing after it ends here.
            if (string.IsNullOrEmpty(deviceType))
            {
                var errorMessage = LocalizationHelper.Get("Error_DeviceTypeProcessing");
                _runtime.LogError(errorMessage);
                throw new InvalidOperationException(errorMessage);
            }

            _deviceState.DeviceType = deviceType;
            _deviceState.DeviceMap = DeviceConstants.MapIecPrefix + deviceType;

            // Загрузка карты команд специфичной для устройства
            var specificCommandMap = DeviceMapHandler.Load(_deviceConfiguration.ProtocolMapSymbol, _deviceState.DeviceMap, _runtime);
            // From here ModeSwitch, PasswordCheck and ExitProgramMode are looked up in the
            // device-specific map, so that map must define them or the indexer throws.
            _commandMap = specificCommandMap;
            _commandExecutor.UpdateCommandMap(specificCommandMap);
            _stateHandler.UpdateCommandMap(specificCommandMap);
            // The state handler also pushes the map to the executor it was given, so the executor
            // may be updated twice; the result is the same map.
            _initHandler.UpdateCommandMap(specificCommandMap);

            // Переключение режима карты команд
            await _commandExecutor.ExecuteWithRetryAsync(_commandMap.SessionCommands["ModeSwitch"], cancellationToken).ConfigureAwait(false);

            // Проверка пароля протокола
            var passwordValue = _deviceConfiguration.ProtocolConfig["IEC_PASSWORD"];
            // The "#{value}" placeholder is replaced by the configured password, e.g. a template
            // "P1(#{value})" with password "abc" becomes "P1(abc)".
            var passwordCommand = _commandMap.SessionCommands["PasswordCheck"].Replace("#{value}", passwordValue);
            await _commandExecutor.ExecuteCommandWithBccAsync(passwordCommand, cancellationToken).ConfigureAwait(false);
            
            // Any failure arrives as an exception, so a completed call only ever returns true.
            return true;
        }

        // Acquisiciones solamente el tipo de equipo y se realiza el Mapeo por este comando
        public async Task<string> TryDetectDeviceVersion(CancellationToken cancellationToken)
        {
            // Входим в программный режим.
            await _commandExecutor
                  .ExecuteWithRetryAsync(_commandMap.SessionCommands["EnterProgramMode"], cancellationToken)
                  .ConfigureAwait(false);

            // Идентификация устройства и загрузка карты команд протокола
            var deviceResponse = await _commandExecutor
                                 .ExecuteWithRetryAsync(_commandMap.SessionCommands["IdentificationRequest"], cancellationToken)
                                 .ConfigureAwait(false);

            // Определение по запросу идентификации типа приемника
            var deviceType = ContentExtraction.ExtractMatch(deviceResponse, @"(?<=/)[^\r\n]+");

            if (string.IsNullOrEmpty(deviceType))
            {
                var errorMessage = LocalizationHelper.Get("Error_DeviceTypeProcessing");
                _runtime.LogError(errorMessage);
                throw new InvalidOperationException(errorMessage);
            }
            // Only the map name is recorded; DeviceType keeps its previous value and the command
            // map is not swapped, so later commands still use the protocol map.
            _deviceState.DeviceMap = DeviceConstants.MapIecPrefix + deviceType;
            
            return (deviceType);
        }

        // Завершения общения с прибором по протоколу IEC 61107.
        public async Task EndSessionAsync()
        {
            // Выходим из программного режима.
            await _commandExecutor.ExecuteWithRetryAsync(_commandMap.SessionCommands["ExitProgramMode"]).ConfigureAwait(false);

            // Закрытие коммуникационного порта
            _channel.Close();
        }

        /// <summary>
        /// Unlike EndSessionAsync the channel is left open, and every exception, including a
        /// missing ExitProgramMode entry, is swallowed and reported as false.
        /// </summary>
        public async Task<bool> CompleteSessionBasic()
        {
            try
            {
                // Выходим из программного режима.
                await _commandExecutor.ExecuteWithRetryAsync(_commandMap.SessionCommands["ExitProgramMode"]).ConfigureAwait(false);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
