using Oblatia.Hes.Exchanger.Drivers.CE901.Constants;
using Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE901.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;
using Oblatia.Hes.Exchanger.Drivers.CE901.Errors;
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Handlers
{
    using Dictionaries;

    /// <summary>
    /// Reads and writes named meter parameters through the current command map.
    /// </summary>
    public class DeviceStateHandler
    {
        private CommandExecutor _commandExecutor;
        private readonly IecDeviceState _deviceState;
        private DeviceCommandMap _commandMap;
 
        public DeviceStateHandler(CommandExecutor executor, IecDeviceState deviceState, DeviceCommandMap commandMap)
        {
            _commandExecutor = executor;
            _deviceState = deviceState;
            _commandMap = commandMap;
        }

        /// <summary>
        /// Also pushes the map to the executor, so both keep using the same commands.
        /// </summary>
        public void UpdateCommandMap(DeviceCommandMap newMap)
        {
            _commandMap = newMap;
            _commandExecutor.UpdateCommandMap(newMap);
        }
        /// <summary>
        /// Считывает состояние прибора параметра по команде протокола из карты команд по имени параметра
        /// </summary>
        /// <param name="stateName">имя параметра.</param>
        /// <returns>Значение считанного состояния</returns>
        /// <exception cref="ResponseValidationException">В случае, если ответ прибора не соответствует формату.</exception>
        public async Task<string> ReadStateAsync(string stateName, CancellationToken cancellationToken)
        {
            // The model comes from the stored identification, so no meter round trip is made.
            if (stateName == "ST_DEVICE_MODEL")
            {
                return _deviceState.DeviceType;
            }
            // The returned value is the content inside brackets in the meter reply.
            if (_commandMap.ReadCommands.TryGetValue(stateName, out string? value))
            {
                // Считывание состояния прибора и возврат значения.
                return ContentExtraction.ExtractBracketsContent(await _commandExecutor.ExecuteCommandWithBccAsync(value, cancellationToken)
                                          .ConfigureAwait(false));
            }
            // An unknown parameter name returns null and nothing is sent to the meter.
            return null;
        }

        /// <summary>
        /// Записывает состояние прибора по команде протокола из карты команд по имени параметра и устанавливает.
        /// </summary>
        /// <param name="stateName">name параметра.</param>
        /// <returns>Записывает значение состояния</returns>
        /// <exception cref="ResponseValidationException">В случае, если ответ прибора не соответствует формату.</exception>
        public async Task<bool> WriteStateAsync(string stateName, object value, CancellationToken cancellationToken)
        {
            // An unknown name returns false with nothing sent; a known name replaces #{value} with
            // value.ToString().
            if (_commandMap.WriteCommands.TryGetValue(stateName, out string? writeCommand))
            {
                // Установка состояния прибора
                var command = writeCommand.Replace("#{value}", value.ToString());
                await _commandExecutor.ExecuteCommandWithBccAsync(command, cancellationToken).ConfigureAwait(false);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
