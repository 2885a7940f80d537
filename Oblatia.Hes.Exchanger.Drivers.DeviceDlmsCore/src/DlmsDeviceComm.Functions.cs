/*
 * Carries out write and method commands on a DLMS meter: limiters, thresholds, the passive tariff
 * calendar and its activation, special days, clock shift and time, and relays, plus port and relay
 * checks. Symbolic names go either to WriteState or to the map, which resolves the DLMS object
 * that is then called through the DLMS client. Multi-step writes run in sequence and stop at the
 * first one that returns false, returning that result. Commands that need the device model read it
 * on first use and keep it in _deviceModel.
 */
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        #region Override
        /// <summary>
        /// Validates the whole limiter set against the device model before any write, so an invalid
        /// set changes nothing on the meter. Limiters are written in list order. Returns true for
        /// an empty list, and false as soon as one write fails, with earlier limiters already
        /// written.
        /// </summary>
        public async Task<bool> FUNC_SET_LIMITERS(LimiterDTO limiters, CancellationToken cancellationToken = default)
        {
            if (_deviceModel == null)
                await ReadDeviceModel(cancellationToken);
            //перед отправлением значений лимитов на устройство проверим заполнение лимитеров
            ValidationHelpers.ValidateLimiters(limiters, _deviceModel);
            bool writeResult = true;
            foreach (Limiter limiter in limiters.limiters)
            {
                string str = string.Empty; //сюда записываем типы лимитеров, чтобы при записи на счетчик примешивать из к итоговому имени расширения лимитов.
                // The switch writes the threshold where the type has one and picks the suffix used
                // to build the per-type symbol names below. Magnetic and unbalance limiters have
                // no threshold write, so writeResult keeps its earlier value, which is true here
                // because the loop stops after any failure.
                switch (limiter.LimiterType)
                {
                    case LimiterType.Temperature:
                        writeResult = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_TEMPERATURE", cancellationToken);
                        str = "TEMPERATURE";
                        break;
                    case LimiterType.MagneticInfluence:
                        str = "MAGNETIC";
                        break;
                    case LimiterType.CurrentOverload:
                        writeResult = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_MAX_CURRENT_VALUE", cancellationToken);
                        str = "CURRENT";
                        break;
                    case LimiterType.ActivePowerOverload:
                        writeResult = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_ACTIV_POWER_VALUE", cancellationToken);
                        str = "ACTIV_POWER";
                        break;
                    case LimiterType.VoltageOverload:
                        writeResult = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_MAX_VOLTAGE_VALUE", cancellationToken);
                        str = "VOLTAGE";
                        break;
                    case LimiterType.Unbalance:
                        str = "UNBALANS";
                        break;
                    default:
                        _runtime.LogMessage(CeLogLevel.Always, $"Unsupported limiter type: {limiter.LimiterType}", "FUNC_SET_LIMITERS");
                        // Unknown types are logged and skipped without failing the command.
                        continue;
                }
                if (!string.IsNullOrEmpty(str)) //если все норм то запишем эти поля
                {
                    // Each optional field is written only when it is set and only while all
                    // previous writes succeeded, so a failing threshold write skips all three. The
                    // action is written as a pair of over and under actions, and only when
                    // ActionUnder has a value.
                    if (writeResult)
                        if (limiter.MinOverThresholdDuration.HasValue)
                            writeResult = await WriteState($"LIMITER_MIN_OVER_TIME_{str}", limiter.MinOverThresholdDuration, cancellationToken);
                    if (writeResult)
                        if (limiter.MinUnderThresholdDuration.HasValue)
                            writeResult = await WriteState($"LIMITER_MIN_UNDER_TIME_{str}", limiter.MinUnderThresholdDuration, cancellationToken);
                    if (writeResult)
                        if (limiter.ActionUnder.HasValue)
                            writeResult = await WriteState($"LIMITER_ACTION_{str}", Tuple.Create(limiter.ActionOver, limiter.ActionUnder.Value), cancellationToken);
                    // The monitored value is written only for active-power limiters, and only when
                    // the meter's SPODES version equals the description of Version_40, compared
                    // case-insensitively.
                    if (writeResult && limiter.LimiterType == LimiterType.ActivePowerOverload && string.Compare(_version.Spodes, EnumExtensions.GetDescription<SupportedSpodesVersions>(SupportedSpodesVersions.Version_40), true) == 0)
                    {
                        writeResult = await WriteLimiterMonitor($"LIMITER_MONITOR_{str}", limiter.MonitoredValue, cancellationToken);
                    }
                }
                if (!writeResult) break; //прерываем выполнение, если хоть один из лимитеров не записался
            }
            return writeResult;
        }
        /// <summary>
        /// Each threshold's ObjectType is used directly as the symbol to write. Returns true for an
        /// empty list and stops at the first failure, keeping the earlier writes.
        /// </summary>
        public async Task<bool> FUNC_SET_THRESHOLDS(ThresholdsDTO thresholds, CancellationToken cancellationToken = default)
        {
            bool writeResult = true;
            foreach (Threshold th in thresholds.Thresholds)
            {
                writeResult = await WriteThresholdValue(th.Value, th.ObjectType, cancellationToken);
                if (!writeResult) break;//прерываем выполнение, если хоть один из порогов не записался
            }
            return writeResult;
        }
        public async Task<bool> FUNC_SET_TARIFF_SCHEDULE(TariffsScheduleDTO schedule, CancellationToken cancellationToken = default)
        {
            #region [PassiveCalendar]
            var dayProfiles = schedule.TariffsDaysProfiles;
            // The passive calendar is written as day profiles, then week profiles, then seasons,
            // because seasons refer to week profiles by name. A failure stops the later parts from
            // being written.
            bool writeResult = await WriteState("ST_AC_PASSIVE_DAY_PROFILE_TABLE", dayProfiles, cancellationToken);
            if (!writeResult) return writeResult;
            // Each week profile takes its season's index as its name, and the season at the same
            // index refers to that name. Both lists must keep the same order.
            var weekProfiles = schedule.TariffsSeasons.Select((ts, index) => new TariffsWeekProfile(index.ToString(), ts.TariffsWeekGraphics));
            writeResult = await WriteState("ST_AC_PASSIVE_WEEK_PROFILE_TABLE", weekProfiles, cancellationToken);
            if (!writeResult) return writeResult;
            // For example, seasons Winter and Summer at positions 0 and 1 produce week profiles
            // "0" and "1", and the seasons point at those names.
            var seasons = schedule.TariffsSeasons.Select((ts, index) => new TariffsSeason(ts.Name, ts.StartDT, index.ToString()));
            writeResult = await WriteState("ST_AC_PASSIVE_SEASON_PROFILE", seasons, cancellationToken);
            if (!writeResult) return writeResult;
            #endregion
            // The result of the activation-time write is ignored; the command returns the result
            // of the season write.
            if (schedule.ActivationTime != null)  //если есть запись в активацию календаря
                await WriteState("ST_AC_TIME", schedule.ActivationTime, cancellationToken); //записываем время активации календаря
            return writeResult;
        }
        public async Task<bool> FUNC_ACTIVATE_TARIFF_SCHEDULE(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            string symbol = "METHOD_AC_ACTIVATE_CALENDAR";
            // Cancellation is honored only before the call, since the token is not passed to
            // DlmsMethod. The mapped object's Value is sent as the method argument.
            if (!_mapPocess.GetDlmsBySymbolObject(symbol, out MapObject? dlmsObject))
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbol));
            MapObject.DlmsObject d = dlmsObject.DlmsObjectInfo;
            return await _dlms.DlmsMethod(d.LogicalName, d.Index, d.ObjectClass, d.Value, d.DataType);
        }
        /// <summary>
        /// A single write, with no cancellation token.
        /// </summary>
        public async Task<bool> FUNC_SET_SPECIAL_DAYS_TABLE(SpecialDaysDTO days)
        {
            return await WriteState("ST_SPECIAL_DAYS_TABLE", days);
        }        
        public async Task METHOD_CLOCK_SHIFT_TIME(CancellationToken cancellationToken = default)
        {
            // deviceTime is the shift to apply. A shift beyond 900 in either direction, such as
            // -1200, is refused with an error instead of being sent, while 30 is sent as is.
            int deviceTime = await CalcTimeShift(cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            if (Math.Abs(deviceTime) > 900)
            {
                string answer = string.Format(GetLocalizedString("Log_TimeSynchronizationMaxRealError"), 900, deviceTime);
                _runtime.LogError(answer);
                throw new CommandCantBeExecutedException(answer);  //если требуется сдвиг, то что-то еще не то считали прибор или сервер
            }
            // A zero shift returns before the map lookup, so a meter without the shift method
            // still succeeds when no correction is needed.
            if (deviceTime != 0)
            {
                if (_mapPocess.GetDlmsBySymbolObject("METHOD_CLOCK_SHIFT_TIME", out MapObject? dlmsObject))
                {                    
                    MapObject.DlmsObject d = dlmsObject.DlmsObjectInfo;
                    await _dlms.DlmsMethod(d.LogicalName, d.Index, d.ObjectClass, deviceTime, d.DataType);
                }
                else
                {
                    throw new CommandCantBeExecutedException(string.Format(GetLocalizedString("Log_UnsupportedObject"), "METHOD_CLOCK_SHIFT_TIME"));
                }
            }

        }
        public async Task FuncSetTime(string name, DateTime value, CancellationToken cancellationToken = default)
        {
            // DateTimeOffset takes its offset from value.Kind: a UTC value gets offset zero, and a
            // local or unspecified one gets the host's local offset.
            await WriteState(name, new DateTimeOffset(value), cancellationToken);
        }
        /// <summary>
        /// Both the operation and the relay type must be mapped. The relay must then pass CheckDio,
        /// whose message is logged and thrown on failure. The relay type's name selects
        /// signal-relay or load-relay handling.
        /// </summary>
        public async Task<bool> FuncRelay(string relayOperation, string relayType)
        {
            bool methodFound = _mapPocess.GetDlmsBySymbolObject(relayOperation, out MapObject? dlmsObjectMethod);
            bool argumentFound = _mapPocess.GetDlmsBySymbolObject(relayType, out MapObject? methodArg);
            if (methodFound && argumentFound)
            {
                var outputEnabled = await CheckDio(relayType); //проверяем код реле и статус у объекта ST_DIO_SIGNAL_RELAY
                if (!outputEnabled.Item1)
                {
                    _runtime.LogError(outputEnabled.Item2);
                    throw new CommandCantBeExecutedException(outputEnabled.Item2);
                }
                if (relayType.Contains(@"ST_DIO_SIGNALRELAY"))
                    return await SignalRelayControl(relayType, relayOperation, dlmsObjectMethod, methodArg);
                else
                    return await LoadRelayControl(relayType, relayOperation, dlmsObjectMethod, methodArg);
            }
            else
            {
                throw new CommandCantBeExecutedException(string.Format(GetLocalizedString("Log_UnsupportedObject"), relayOperation + " " + relayType), false);
            }
        }
        public async Task<bool> KeepAlive(CancellationToken ct)
        {
            return await _dlms.KeepAlive(ct);
        }

        /// <summary>
        /// Reads and caches the device model if needed and throws when it still cannot be obtained.
        /// Port names come from ToString of each available port.
        /// </summary>
        public async Task<string[]> GetAvailablePorts(CancellationToken ct)
        {
            if (_deviceModel == null)
                await ReadDeviceModel(ct);
            if (_deviceModel != null)
            {
                return _deviceModel.AvailablePorts.Select(s => s.ToString()).ToArray();
            }
            else
                throw new CommandCantBeExecutedException(GetLocalizedString("Log_DeviceModelReadError"));
        }

        public async Task<bool> CheckPort(string port, CancellationToken ct)
        {
            if (_deviceModel == null)
                await ReadDeviceModel(ct);
            if (_deviceModel != null)
            {
                // The match against the port names is exact and case-sensitive. A missing port
                // logs a warning and returns false rather than throwing.
                bool result = _deviceModel.AvailablePorts.Select(s => s.ToString()).Contains(port);
                if (!result)
                    _runtime.LogWarning(string.Format(GetLocalizedString("Log_InterfaceAbsent"), port));
                return result;
            }
            else
                throw new CommandCantBeExecutedException(GetLocalizedString("Log_DeviceModelReadError"));
        }

        /// <summary>
        /// Uses the same relay check as FuncRelay, but a failure is logged as a warning and returns
        /// false instead of throwing.
        /// </summary>
        public async Task<bool> CheckRelay(string relay, CancellationToken ct)
        {
            var result = await CheckDio(relay);
            if (!result.Item1)
            {
                _runtime.LogWarning(result.Item2);
                return false;
            }
            return true;
        }


        #endregion        
    }
}
