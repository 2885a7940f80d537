/*
 * Reads device states and provides helpers for reading measurements over DLMS. ReadState maps a
 * state name to a dedicated reader. Names in the first table produce objects that are serialized
 * to JSON, names in the second table produce values returned through ToString, and any other name
 * is routed by prefix or substring, falling back to ReadStateLocal. ReadStates calls ReadState for
 * each name and keeps only the values that succeed. The helpers check a requested integration
 * period against the device's profile period, decode a measurement status word, convert periods to
 * seconds, merge duplicate readings and give the starting status for that merge.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Gurux.Common;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants.LibConstants;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;
using static Gurux.DLMS.Enums.Standard;
using static Gurux.DLMS.GXCommon;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
    {
        #region [Common]

        /// <summary>
        /// Throws UnsupportedDataException when the requested integration period, converted to
        /// seconds, differs from the period the device reports. For example, 30 Minutes gives 1800,
        /// which passes only if the device reports 1800; a device reporting 3600 throws. A
        /// PeriodType not covered by GetPeriodValueSecods converts to 0, so it throws whenever the
        /// device reports a non-zero period.
        /// </summary>
        private async Task CheckProfileIntegrationInterval(Map.Process.MapObject.DlmsObject profileGeneric, PeriodType period, uint periodValue, CancellationToken ct)
        {
            // Если интервал интегрирования не указан - проверять не нужно
            if (periodValue == 0)
            {
                // Zero means no period was requested, so no device read is made at all.
                return;
            }
            // The symbol is fixed here, so on models where the manifest lacks it,
            // ReadProfilePeriod falls back to the capture period of the given profile object.
            uint profile = await ReadProfilePeriod("ST_PROFILE_AVERAGING_INTERVAL", profileGeneric, ct);

            uint proc = GetPeriodValueSecods(period, periodValue);
            if (profile != proc)
            {
                throw new UnsupportedDataException($"Запрошен период интегрирования {periodValue}{period} = {proc} сек, " +
                    $"в устройстве настроен {profile} сек.");
            }
        }

        /// <summary>
        /// Чтение периода интегрирования
        /// </summary>
        /// <remarks>
        /// В манифесте символы для разных моделей:
        /// CE303, CE301, СE200, СЕ30x - ST_PROFILE_AVERAGING_INTERVAL(0.0.9.8.2.255)
        /// CE307, CE208, CE108 - ST_PROFILE_INTERVAL_PERIOD_0(0.0.15.6.2.255), ST_PROFILE_INTERVAL_PERIOD_1(0.0.15.6.1.255)
        /// </remarks>
        /// <param name="profilePeriod">Символ в манифесте</param>
        /// <param name="profileGeneric">Объект Dlms класса Profile Generic</param>
        /// <param name="ct"></param>
        /// <returns>Значение в секундах</returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<uint> ReadProfilePeriod(string profilePeriod, Map.Process.MapObject.DlmsObject profileGeneric, CancellationToken ct)
        {
            // Kept outside the branches so the error message can name whichever object was
            // actually read.
            Map.Process.MapObject.DlmsObject callObject;
            object? value;
            // When the manifest defines the symbol, its own logical name, attribute index, class
            // and data type are used. Otherwise the period is taken from the profile object
            // itself.
            if (_mapPocess.GetDlmsBySymbolObject(profilePeriod, out Map.Process.MapObject mapObject))
            {
                callObject = mapObject.DlmsObjectInfo;
                value = await _dlms.ReadStateDlms(callObject.LogicalName, callObject.Index, callObject.ObjectClass, callObject.DataType, ct);
            }
            else
            {
                callObject = profileGeneric;
                // Attribute 4 of a Profile Generic object is its capture period in seconds, read
                // as UInt32.
                value = await _dlms.ReadStateDlms(callObject.LogicalName, 4, ObjectType.ProfileGeneric, DataType.UInt32, ct);
            }
            // The value is parsed from its string form, so any numeric type the read returns is
            // accepted as long as it fits in a uint. Null, negative or non-numeric values fall
            // through to the exception.
            if (value != null && uint.TryParse(value.ToString(), out uint state))
            {
                return state;
            }
            else
            {
                throw new UnsupportedDataException($"При запросе периода интегрирования {callObject.LogicalName} " +
                    $"получено некорректное значение {value}");
            }
        }

        /// <summary>
        /// Сериализация списка дескрипторов в строку
        /// </summary>
        /// <param name="measDescriptors">Список дескрипторов</param>
        /// <returns>Строка с дескрипторами</returns>
        private string GetMeasDescr(IEnumerable<MeasurementDescriptor> measDescriptors)
        {
            // Items whose ToString returns null become empty segments. An empty sequence yields an
            // empty string.
            return string.Join(';', measDescriptors.Select(s => s.ToString() ?? ""));
        }

        /// <summary>
        /// Расшифровка состояния измерения
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="state"></param>
        /// <param name="physType"></param>
        /// <returns></returns>
        private MeasurementStatus GetMeasState(string dataType, uint? state, string? physType = null)
        {
            // For current values on this one device type, the listed physical types are reported
            // as Unreliable before the status bits are examined.
            if (dataType == "DT_CURRENT" && _version.DeviceType == "CE401")
            {
                // A null physType never matches the enum names, so it goes on to the bit checks.
                if (Enum.GetValues<PhysTypesWithStatusUnreliableForCE401>().Select(s => s.ToString()).Contains(physType))
                {
                    return MeasurementStatus.Unreliable;
                }
            }

            // The value 1 (only bit 0 set) is the single code that means Normal. Every other value
            // is decoded bit by bit below.
            if (state == 1)
                return MeasurementStatus.Normal;

            // Bit 0 clear: bit 3 decides between Recovered and Erroneous. For example, 8 gives
            // Recovered and 0 gives Erroneous. A null state makes every comparison here false, so
            // it ends as Missed.
            if ((state & 1) == 0)
            {
                if ((state & 8) >> 3 == 1)
                    return MeasurementStatus.Recovered;

                return MeasurementStatus.Erroneous;
            }

            // Bit 0 is set along with other bits. Bit 2 or bit 5 means Unreliable, so 5 (bits 0
            // and 2) is Unreliable, while 9 (bits 0 and 3) matches neither and falls through to
            // Missed.
            if (((state & 4) >> 2 == 1) || ((state & 32) >> 5 == 1))
                return MeasurementStatus.Unreliable;

            return MeasurementStatus.Missed;
        }

        /// <summary>
        /// Получение периода интегрирования в секундах
        /// </summary>
        /// <param name="period"></param>
        /// <param name="periodValue"></param>
        /// <returns></returns>
        private uint GetPeriodValueSecods(PeriodType period, uint? periodValue)
        {
            // Null and unhandled PeriodType values both give 0, the same value callers treat as no
            // period.
            if (periodValue == null) return 0;

            var value = periodValue.Value;
            // Multiplication is in uint, so 2 Hours gives 2 * 3600 = 7200 seconds.
            return period switch
            {
                PeriodType.Seconds => value,
                PeriodType.Minutes => value * 60,
                PeriodType.Hours => value * 60 * 60,
                PeriodType.Days => value * 24 * 60 * 60,
                _ => 0
            };
        }

        /// <summary>
        /// Обработка дублируемых показаний
        /// </summary>
        /// <param name="meastType"></param>
        /// <param name="currentValue"></param>
        /// <param name="newVal"></param>
        /// <param name="newStatus"></param>
        /// <returns></returns>
        private (double Value, uint Status) HandlingDuplicateValues(string meastType, (double Value, uint Status) currentValue, double newVal, uint newStatus)
        {
            // Decides how a second reading for the same slot is combined with the one already
            // held, depending on the measurement type.
            switch (meastType)
            {
                case "DT_INTEGRAL":
                    // Cumulative readings keep the larger value and its status. On a tie the
                    // current pair is kept.
                    if (currentValue.Value < newVal)
                        return (newVal, newStatus);
                    else
                        return (currentValue.Value, currentValue.Status);

                case "DT_INTERVAL":
                    // Interval readings are summed and their status bits are OR-ed. For example,
                    // (1.5, 0) merged with (2.0, 4) gives (3.5, 4).
                    return (currentValue.Value + newVal, currentValue.Status | newStatus);

                default:
                    // Any other measurement type discards both readings and returns zero value and
                    // zero status.
                    return (0, 0);
            }
        }

        /// <summary>
        /// Начальное значение для статуса интервального значения
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private uint GetStartStatus(string dataType)
        {
            // Interval statuses start at 0 so that OR-ing in HandlingDuplicateValues adds only
            // bits that were really reported. Other types start at 1, which GetMeasState decodes
            // as Normal.
            if (dataType == "DT_INTERVAL")
                return 0;
            return 1;
        }

        #endregion [Common]

        #region [States]

        /// <inheritdoc />
        public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            // Results keep the order of stateNames. Names that fail or return null are left out
            // rather than failing the whole batch.
            var result = new List<KeyValuePair<string, string>>();

            foreach (var stateName in stateNames)
            {
                try
                {
                    var stateValue = await ReadState(stateName, cancellationToken);
                    if (stateValue != null)
                    {
                        result.Add(new(stateName, stateValue));
                    }
                    else
                    {
                        // A null value is logged and skipped, not thrown, so the remaining names
                        // are still read.
                        _runtime.LogError($"При чтении состояния {stateName} возникла ошибка: значение - null");
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown so it is not swallowed by the general handler
                    // below.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other failure is passed to the runtime handler and the loop moves on to
                    // the next name.
                    _runtime.HandleException(ex);
                }

                // Checked after each name, so a cancellation caught inside a reader that did not
                // throw still stops the batch.
                cancellationToken.ThrowIfCancellationRequested();
            }

            return result;
        }

        /// <inheritdoc />
        public override async Task<string?> ReadState(string stateName, CancellationToken cancellationToken = default)
        {
            // Only the arm that matches is awaited. The dynamic result lets JsonSerializer
            // serialize the runtime type of each reader's result rather than object.
            dynamic? estate = stateName switch
            {
                "ST_AC_ACTIVE_SHEDULE" => await ReadActivityCalendar(true, cancellationToken),

                "ST_AC_PASSIVE_SHEDULE" => await ReadActivityCalendar(false, cancellationToken),

                "ST_TARIFF_SCHEDULE" => await ReadFullActivityCalendar(cancellationToken),

                "ST_AC_ACTIVE_SHEDULE_EXTENDED" => await ReadActivityCalendarExtended(true, cancellationToken),

                "ST_AC_PASSIVE_SHEDULE_EXTENDED" => await ReadActivityCalendarExtended(false, cancellationToken),

                "ST_ACTIVE_SHEDULE_STATE" => await ReadActivityCalendarCurrent(cancellationToken),

                "ST_ALARM_REGISTER" => await ReadAlarmRegister(cancellationToken),

                "ST_THRESHOLDS" => await ReadThresholds(cancellationToken),

                "ST_LIMITERS" => await ReadLimiters(cancellationToken),

                "ST_BIG_LOADS_HOURS" => await ReadBigLoadHours(cancellationToken),

                "ST_MORNING_EVENING_MAX_HOURS" => await ReadMorningEveningMaxHours(cancellationToken),

                "ST_SPODES_SPECIFICATION_VERSION" => await ReadSpodesVersion(cancellationToken),

                "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM" => await ReadNonMetrologyChecksum(cancellationToken),

                "ST_LAST_LOG_ENTRY_DETAILS" => await ReadLastLogEntryDetails(cancellationToken),

                "ST_BILLING_PERIOD_END_TIME" => await ReadBillingPeriodEndTime(cancellationToken),

                "ST_MASTER_METER" => await ReadMasterMode(cancellationToken),

                "ST_PROFILE_CONFIGURATION" => await ReadProfileConfiguration(cancellationToken),

                "ST_DIO_SIGNALRELAY_CONTACTS_STATE" => await ReadRelaySignalContactState("ST_DIO_SIGNALRELAY_CONTACTS_STATE", cancellationToken),

                "ST_DISCRETE_OUTPUT" => await ReadRelaySignalContactState("ST_DISCRETE_OUTPUT", cancellationToken),

                "ST_INDICATION_SETUP_SPODES_AUTO" => await ReadIndicationSetupSpodes("ST_INDICATION_SETUP_SPODES_AUTO", cancellationToken),

                "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1" => await ReadIndicationSetupSpodes("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1", cancellationToken),

                "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2" => await ReadIndicationSetupSpodes("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2", cancellationToken),

                "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3" => await ReadIndicationSetupSpodes("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3", cancellationToken),

                "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4" => await ReadIndicationSetupSpodes("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4", cancellationToken),

                "ST_EVENTS_FILTER" => await ReadMonitorEventFilter(cancellationToken),

                "ST_ACTIVE_COM_PROFILE" => await ReadActiveComProfile(cancellationToken),

                "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER" => await ReadPushMessagesFilter(cancellationToken),

                "ST_SEALS_CURRENT_STATE" => await ReadSealsCurrentState(cancellationToken),

                "ST_WRITE_WITHOUT_BUTTON_BLOCK" => await ReadBlockWritingWithoutPressingDstpButton(cancellationToken),

                "DT_CURRENT" => await ReadFreezeFrame(cancellationToken),

                "ST_PHASES_LINKING" => await ReadPhaseLinkings(cancellationToken),

                "ST_SYNCHRONIZATION_BLOCK_STATUS" => await ReadHighVoltageDeviceState(cancellationToken),

                "ST_LOCATION_CONTROL" => await ReadLocationState(cancellationToken),

                "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS" => await ReadTwoElementMeteringSettings(cancellationToken),

                "ST_FREEZE_FRAME_SCHEDULE" => await ReadFreezeFrameCurrentMeasures("ST_FREEZE_FRAME_SCHEDULE", cancellationToken),

                "ST_INDICATION_BACKLIGHT_MODE" => await ReadIndicationBacklightMode(cancellationToken),

                "ST_INDICATION_DISPLAY_TIME" => await ReadIndicationDisplayTime(cancellationToken),

                "ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE"
                    => await ReadIndicationParametersInBatteryMode("ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE", cancellationToken),

                "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07"
                    => await ReadIndicationParametersInGroupsCEx07("ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07", cancellationToken),

                "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07"
                    => await ReadIndicationParametersInGroupsCEx07("ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07", cancellationToken),

                "ST_CURRENT_CONNECTION_INTERFACE_PORT" => await ReadCurrentConnectionInterface(cancellationToken),

                _ => null,
            };
            // A null result is treated as no match, so the name continues to the second table and
            // then the pattern routing below.
            if (estate is not null)
            {
                return JsonSerializer.Serialize(estate);
            }

            // Readers in this table return values whose ToString already produces the state text,
            // so they are not serialized to JSON.
            dynamic? stateComplex = stateName switch
            {
                "ST_DEVICE_MODEL" => await ReadDeviceModel(cancellationToken, false),

                "ST_DEVICE_MANUFACTURE_DATE" => await ReadDeviceManufactureDate(cancellationToken),

                "ST_DEVICE_TIME" => await ReadCurrentDeviceClockUtc(false, cancellationToken),

                "ST_CONFIGURATOR_SECURITY_LEVEL" => await ReadConfiguratorSecureLevel(cancellationToken),

                "ST_PROFILE_AVERAGING_INTERVAL" => await ReadProfileAveragingInterval(cancellationToken),

                "ST_EMERGENCY_TARIFF_NUMBER" => await ReadEmergencyTariffNumber(cancellationToken),

                "ST_PUSH_1_MESSAGE_OUTPUT_PORT" or "ST_PUSH_2_MESSAGE_OUTPUT_PORT" or "ST_PUSH_3_MESSAGE_OUTPUT_PORT"
                    => await ReadMessageOutputPort(stateName, cancellationToken),

                "ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST" or "ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST" or "ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST"
                    => await ReadPushInitiativeMessageObjects(stateName, cancellationToken),

                "ST_PUSH_1_EVENT_SOURCE" or "ST_PUSH_2_EVENT_SOURCE" or "ST_PUSH_3_EVENT_SOURCE"
                    => await ReadInitiativeMessagesOutputCause(stateName, cancellationToken),

                "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS" => await ReadEnergySettingsTransformationCoeff(cancellationToken),

                "ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER" => await ReadEnergySettingsDirectionNumber(cancellationToken),

                "ST_DEVICE_POINT_DATA" => await ReadDevicePointData(cancellationToken),

                "ST_DEVICE_TIME_OFFSET_AS_SERVER" => await ReadDeviceTimeOffsetAsServer(cancellationToken),

                "ST_SPECIAL_DAYS_TABLE" => await ReadSpecialDays(cancellationToken),

                "ST_SELF_DIAGNOSTIC_LOG" => await ReadSelfDiagnosticLog(cancellationToken),

                "ST_DIO_HW_SWITCH_POSITION_RELAY" => await ReadRelayBlockerStatus(cancellationToken, false),

                "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE" => await ReadSettingTimeSynchronizationMode(cancellationToken),

                "ST_DEVICE_TIME_STATUS" => await ReadClockStatus(cancellationToken),

                "ST_DEVICE_TIME_SOURCE" => await ReadClockSource(cancellationToken),

                "ST_NETWORK_QUALITY_STATUS" or "ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY" => await ReadNetworkQualityStatus(stateName, cancellationToken),

                "ST_FREEZE_FRAME_SCHEDULE_FLAG" => await ReadFreezeFrameFlag("ST_FREEZE_FRAME_SCHEDULE_FLAG", cancellationToken),

                "LIMITER_MONITOR_ACTIV_POWER" => await ReadPowerMonitor(cancellationToken),

                "ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08"
                    => await ReadIndicationParametersInGroup("ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08", IndicationInGroupDisplayFormat.Battery, cancellationToken),

                "ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08"
                    => await ReadIndicationParametersInGroup("ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08", IndicationInGroupDisplayFormat.AutoScroll, cancellationToken),

                "ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08"
                    => await ReadIndicationParametersInGroup("ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08", IndicationInGroupDisplayFormat.Button, cancellationToken),

                "ST_HF_OPENING_SENSOR_CURRENT_STATE" => await ReadHfOpeningSensorCurrentState("ST_HF_OPENING_SENSOR_CURRENT_STATE",cancellationToken),

                _ => null,
            };
            if (stateComplex is not null)
            {
                // ToString is resolved dynamically on the returned value's own type.
                return stateComplex.ToString();
            }

            // This is a case-insensitive prefix test, while every check after it is a
            // case-sensitive substring test anywhere in the name. The order matters: a name
            // containing both ST_DIO_ and a later pattern goes to ReadDio. Exact ST_DIO_ names in
            // the tables above are handled there first.
            if (Regex.Match(stateName, @"^ST_DIO_", RegexOptions.IgnoreCase).Success)
            {
                return await ReadDio(stateName, cancellationToken);
            }
            else if (stateName.Contains("ST_PORT_COM") || stateName.Contains("ST_PORT_OPTO_"))
            {
                return await ReadPort(stateName, cancellationToken);
            }
            else if (stateName.Contains("ST_ARBITRATOR") && !stateName.Contains("LAST_RESULT"))
            {
                // Names containing LAST_RESULT skip this branch and the ones below unless they
                // match them, ending in ReadStateLocal.
                var state = await ReadArbitrator(stateName, cancellationToken);
                return JsonSerializer.Serialize(state);
            }
            else if (stateName.Contains("_TELEMETRY_MODE"))
            {
                var telemetryModes = await ReadTelemetryMode(stateName, cancellationToken, false);
                return JsonSerializer.Serialize(telemetryModes);
            }
            else if (stateName.Contains("ST_DISPLAY_CONDITION"))
            {
                var status = await ReadDisplayCondition(stateName, cancellationToken);
                return status.ToString();
            }
            else if (stateName.Contains("ST_LIMITER_"))
            {
                var st = await ReadLimiter(stateName, cancellationToken);
                return JsonSerializer.Serialize(st);
            }
            else if (stateName.Contains("PHT_"))
            {
                // Any name containing PHT_ anywhere is read as a register, unless an earlier
                // branch already took it.
                var register = await ReadRegister(stateName, cancellationToken);
                return register.ToString();
            }
            // Fallback for every name no table or pattern above claimed.
            return await ReadStateLocal(stateName, cancellationToken);
        }

        #endregion [States]
    }
}
