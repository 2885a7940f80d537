using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CE805M.Pages.State.ResultsOfExchangeMDI;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using static Oblatia.AdminTools.Libs.CE805M.Common.ValueConverter;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers
{
    /// <summary>
    /// Device exchange helpers. Every path lets OperationCanceledException through unchanged, so a
    /// cancelled page is never logged as a device error.
    /// </summary>
    public static class ExchangeHelpers
    {
        /// <summary>
        /// Reads the configured meter count, fetches exchange results for each index and saves the
        /// non-empty serial numbers as JSON. Any failure is logged and then rethrown.
        /// </summary>
        public static async Task PreparingSerialNubmersList(IDeviceSession session, CancellationToken cancellationToken, Runtime runtime, IStorageSerialNumbersSci storageSerialNumbersSci)
        {
            // получаем из состояния количество счетчиков в СКИ
            ushort[] indexDevice;
            try
            {

                // int.Parse throws on a non-numeric state value, and the catch below logs that as
                // a read error.
                var lastConfiguedMeter = int.Parse(await session.ReadState("ST_LAST_CONFIGURED_METER", cancellationToken));

                // Unlike GetRangeFromZeroToLastConfiguredMeter, a zero count is not special-cased
                // here and goes straight to the range creator.
                indexDevice = RangeArrayCreator.CreateRangeArrayLinq(lastConfiguedMeter);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                runtime.LogError(Main.GetString("Errors_ErrorReadingLastConfiguredMeter"));
                throw;
            }


            // считывание серийных номеров из сохраненного конфига
            try
            {
                // Items go into a list, not straight to the parser, because the parser needs the
                // whole array together with indexDevice.
                var intermediateResult = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();
                // получение SerialNumbers
                await SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
                {
                    // The enumeration runs inside CallWithSuspendSessionClose, so the whole
                    // streamed read sits within that wrapper's call.
                    await foreach (var item in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>?>>(
                        "DevicesExchangeResult", indexDevice, cancellationToken))
                    {
                        intermediateResult.Add(item);
                    }
                }, cancellationToken);

                // The JSON built here is deserialized again below, so its shape must match
                // ResultsExchangeSciParameter.
                var devices = Parsers.Parsers.CreateJsonFromArraysResultsExchangeMdi([.. intermediateResult], indexDevice);
                

                // If the JSON deserializes to null, GetDevicesWithSerialNumbers returns an empty
                // array and "[]" is saved.
                var devicesWithSerialNumbers = GetDevicesWithSerialNumbers(JsonSerializer.Deserialize<List<ResultsExchangeSciParameter>>(devices));
                string sciSnJson = JsonSerializer.Serialize(devicesWithSerialNumbers);
                storageSerialNumbersSci.SaveSnSCI(sciSnJson);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                runtime.LogError(Main.GetString("Errors_ErrorReadingSerialNumber"));
                throw;
            }


        }

        /// <summary>
        /// Serial number entry that is serialized and saved. Index is the position among non-empty
        /// devices, and IndexSCI is the position in the full result list.
        /// </summary>
        public class SimplifiedSciDevice
        {
            public int Index { get; set; }        // Нумерация с нуля (без пустых устройств)
            public int IndexSCI { get; set; }     // Оригинальный индекс из результата MDI_get
            public string Sci { get; set; }       // Имя устройства
            public string SerialNumber { get; set; } // Серийный номер
        }

        /// <summary>
        /// Drops null entries and entries with an empty serial. For inputs [A, null, C], the result
        /// is A with Index 0 and IndexSCI 0, then C with Index 1 and IndexSCI 2.
        /// </summary>
        public static SimplifiedSciDevice[] GetDevicesWithSerialNumbers(List<ResultsExchangeSciParameter> devices)
        {
            // A null list gives an empty array instead of an exception.
            if (devices == null)
                return [];


            // Создаем упрощенный массив с новой нумерацией (без пустых устройств)
            return devices
                // Вытаскиваем только устройства с адекватным серийным полем
                .Select((device, originalIndex) => new { Device = device, OriginalIndex = originalIndex })
                .Where(x => x.Device != null && !string.IsNullOrEmpty(x.Device.SerialNumber))
                .Select((x, newIndex) => new SimplifiedSciDevice
                {
                    Index = newIndex,
                    IndexSCI = x.OriginalIndex,
                    Sci = x.Device.Name,
                    SerialNumber = x.Device.SerialNumber
                }).ToArray();
        }

        /// <summary>
        /// Выбор типа обмена, через эту хэлпер происходить только вызовы команд в Setting и State (по умолчанию - пишет в девайс только при выполнении записи, иначе проводит синхронизацию, выполнение настройки доступа к серийным номерам, получение IP вызван из автомата конфигурации, не может иметь вид DeviceActionType.Default)
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения</typeparam>
        /// <param name="commands">Массив с обязательно двумя наименованиями команд для StateDevice и SettingDevice</param>
        /// <param name="tableParameter">Сам параметр на котором выполняется обмен</param>
        /// <param name="context">Контекс страницы</param>
        /// <param name="ct">CancellationToken</param>
        /// <returns>Возвращает значение</returns>

        public static async Task<T> TypeExchange<T>(string[] commands, Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
        {

            (string commandName, object[] parameters) = context.DeviceActionType == DeviceActionType.Write ?
                (commands[0], new object[] { CustomCast<T>(tableParameter.Values[0].Value, typeof(T) == typeof(string) ? (T)(object)string.Empty : default!), ct }) :
                (commands[1], new object[] { ct });

            // On Write, commands[0] is sent with the first value cast to T, falling back to empty
            // for string and default otherwise. On any other action, commands[1] is sent with only
            // the token.
            return await ExecuteAsync<T>(tableParameter, context, commandName, parameters);
        }

        /// <summary>
        /// Вызов с передачей на страницу результата выполнения и ошибки, иначе ошибка будет выведена в лог как PageInternalError, все ошибки переслаиваются
        /// </summary>
        /// <param name="parameter">Указывает на параметр для которого происходит выполнение метода</param>
        /// <param name="context">Контекс</param>
        /// <param name="method">Метод для выполнения</param>
        /// <param name="args">Аргументы</param>
        /// <returns>Возвращает метод</returns>
        public static async Task<T> ExecuteAsync<T>(this Parameter parameter, PageExchangeContext context, string method, params object[] args)
        {
            // A timeout is rethrown with a localized message and ExecState left unchanged. Every
            // other failure marks the parameter Error and rethrows the inner exception when one
            // exists.
            try
            {
                // Only the args are passed; any token must already be inside args.
                var result = await context.Session.Invoke<Task<T>>(method, args);
                parameter.ExecState = ParameterExecutionState.Result;
                return result;
            }
            catch (TimeoutException)
            {
                // The message tells "device not responding" apart from "no connection" based on
                // the channel state. A null channel counts as not connected.
                throw new TimeoutException(context.Session.Channel?.ConnectionState == ConnectionStates.Connected ?
                    Main.GetString("Error_DeviceNotResponding") :
                    Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception ex)
            {
                parameter.ExecState = ParameterExecutionState.Error;
                // Rethrowing the inner exception unwraps invocation wrappers, but it restarts the
                // stack trace.
                throw ex.InnerException ?? ex;
            }
        }

        /// <summary>
        /// Вызов с передачей на страницу результата выполнения и ошибки, иначе ошибка будет выведена в лог как PageInternalError
        /// </summary>
        public static async Task<T> ExecuteAsync<T>(this PageExchangeContext context, Group group, string method, params object[] args)
        {
            // Group version: only parameters in the Edited state get Result or Error. On a timeout
            // their state is not changed.
            try
            {
                var result = await context.Session.Invoke<Task<T>>(method, args);
                foreach (var parameter in group.Parameters)
                {
                    if (parameter.State == ParameterState.Edited)
                        parameter.ExecState = ParameterExecutionState.Result;
                }
                return result;
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(context.Session.Channel?.ConnectionState == ConnectionStates.Connected ?
                    Main.GetString("Error_DeviceNotResponding") :
                    Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception ex)
            {
                foreach (var parameter in group.Parameters)
                {
                    if (parameter.State == ParameterState.Edited)
                        parameter.ExecState = ParameterExecutionState.Error;
                }
                throw ex.InnerException ?? ex;
            }
        }

        /// <summary>
        /// Считывает все сконфигурированные счетчики в СКИ
        /// </summary>
        /// <param name="session">Сессия драйвера</param>
        /// <param name="runtime">Для вывод ошибки в логгер</param>
        /// <param name="cancellationToken"></param>
        /// <returns>Возвращает индексы из сконфигурированного СКИ</returns>
        /// <exception cref="OperationCanceledException"></exception>
        public static async Task<ushort[]> GetMeterIndexFromAllConfiguredDevices(IDeviceSession session, Runtime runtime, CancellationToken cancellationToken)
        {
            // Null is returned for a zero count, so it is checked here along with an empty array.
            var deviceIndexes = await GetRangeFromZeroToLastConfiguredMeter(session, runtime, cancellationToken);
            if (deviceIndexes == null || deviceIndexes.Length == 0)
            {
                runtime.LogWarning(Main.GetString("Error_NoConfiguredMeters"));
                return [];
            }

            // ReadAllMeterParameter never returns null in the shown code, so the null-forgiving
            // operator only silences the warning.
            var allParameters = (await ReadAllMeterParameter(session, deviceIndexes, cancellationToken))?.ToArray()!;

            // An index is kept unless the answer is null, or both type is None and status is
            // NotConfiguredSci.
            return [.. allParameters.Where(item => item.Answer != null &&
                    (item.Answer.Type != MeterType.None || item.Answer.State != MeterStatus.Absent)).
                Select(item => (ushort)item.IndexDevice)];
        }

        /// <summary>
        /// Возвращает индексы счетчиков от 0 до границы СКИ
        /// </summary>
        /// <param name="deviceSession">Сессия устройства</param>
        /// <param name="runtime">Для ошибок</param>
        /// <param name="cancellationToken">Токен</param>
        public static async Task<ushort[]> GetRangeFromZeroToLastConfiguredMeter(IDeviceSession deviceSession, Runtime runtime, CancellationToken cancellationToken)
        {
            // получаем из состояния количество счетчиков в СКИ 
            try
            {
                // A zero count returns null, not an empty array, so callers must check for null.
                var lastConfiguredMeter = int.Parse(await deviceSession.ReadState("ST_LAST_CONFIGURED_METER", cancellationToken));
                if (lastConfiguredMeter == 0)
                {
                    return default!;
                }
                return RangeArrayCreator.CreateRangeArrayLinq(lastConfiguredMeter);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(deviceSession.Channel?.ConnectionState == ConnectionStates.Connected ?
                    Main.GetString("Error_DeviceNotResponding") :
                    Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                runtime.LogError(Main.GetString("Errors_ErrorReadingLastConfiguredMeter"));
                throw;
            }
        }


        /// <summary>
        /// Считывает все параметры счетчика
        /// </summary>
        /// <param name="session">Сессия драйвера</param>
        /// <param name="indexDeviceToRead">Массив индексов счетчиков</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        public static async Task<List<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>?>
            ReadAllMeterParameter(IDeviceSession session, ushort[] indexDeviceToRead, CancellationToken cancellationToken)
        {
            // The results are collected eagerly so the list is complete before the session wrapper
            // returns.
            var result = new List<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>();
            await SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
            {
                await foreach (GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER> item in
                session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>>(
                    "ReadGroupParametersSCIAsyncEnum", indexDeviceToRead, cancellationToken))
                {
                    result.Add(item);
                }
            }, cancellationToken);
            return result;

        }
    }
}
