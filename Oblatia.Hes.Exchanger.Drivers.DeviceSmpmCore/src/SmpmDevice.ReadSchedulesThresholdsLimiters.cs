using Oblatia.Cloud.Primitives;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Properties;
using STPointID = Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.DevicePacketTypes;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

public partial class SmpmDevice : Device, ISmpmDevice
{
    #region Sezon

    /// <summary>
    /// Any failure while reading or converting the special-days table is logged and rethrown as
    /// UnsupportedDataException with the flag set to true. Callers therefore see one exception type
    /// for this point whatever went wrong.
    /// </summary>
    private async Task<SpecialDaysDTO> ReadSpecialTable(CancellationToken ct)
    {
        try
        {
            var specialDaysTable = await ReadSpecialDays(ct);
            return _smpm.GetSpecialDaysDto(specialDaysTable);
        }
        catch (Exception e)
        {
#pragma warning disable CA2254 // Шаблон должен быть статическим
            _runtime.LogError(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_SPECIAL_DAYS_TABLE));
#pragma warning restore CA2254 // Шаблон должен быть статическим
            throw new UnsupportedDataException(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_SPECIAL_DAYS_TABLE), true);
        }
    }

#if SMPM_OLDER_PIECES
    /// <summary>
    /// The table can arrive split over several packets, so it is collected as a list through the
    /// multipacket read rather than a single-packet read.
    /// </summary>
    private async Task<List<SpecialDaysTable>> ReadSpecialDaysTable(CancellationToken ct = default) =>
        await _smpm.GetMultipacket<SpecialDaysTable>(ct);
#endif

    #endregion

    #region CalendarActivity

    /// <summary>
    /// Builds the tariff calendar from four separate states: day profiles, week profiles, season
    /// profiles and activation time. If any part is missing, the method returns null rather than a
    /// partial schedule. The isActive flag selects the active or passive tables.
    /// </summary>
    private async Task<TariffsScheduleExtendedDTO?> ReadActivityCalendarExtended(bool isActive, CancellationToken cancellationToken = default)
    {
        var dayProfileName = isActive ? STPointID.ST_AC_ACTIVE_DAY_PROFILE_TABLE : STPointID.ST_AC_PASSIVE_DAY_PROFILE_TABLE;
        var weekProfileName = isActive ? STPointID.ST_AC_ACTIVE_WEEK_PROFILE_TABLE : STPointID.ST_AC_PASSIVE_WEEK_PROFILE_TABLE;
        var seasonProfileName = isActive ? STPointID.ST_AC_ACTIVE_SEASON_PROFILE : STPointID.ST_AC_PASSIVE_SEASON_PROFILE;
        // The activation time point is the same for the active and the passive calendar.
        var activationTimeName = STPointID.ST_AC_TIME;

        // The reads run in sequence and stop at the first missing part, so later states are not
        // requested once an earlier one yields null.
        var dayProfileString = await ReadState(dayProfileName, cancellationToken);
        var dayProfile = JsonSerializer.Deserialize<IEnumerable<TariffsDaysProfile>>(dayProfileString);

        // Deserialize returns null when the stored JSON is the literal null. A malformed string
        // throws instead of reaching this check.
        if (dayProfile == null) return null;

        var weekProfileString = await ReadState(weekProfileName, cancellationToken);
        var weekProfile = JsonSerializer.Deserialize<IEnumerable<TariffsWeekProfile>>(weekProfileString);

        if (weekProfile == null) return null;

        var seasonProfileString = await ReadState(seasonProfileName, cancellationToken);
        var seasonProfile = JsonSerializer.Deserialize<IEnumerable<TariffsSeason>>(seasonProfileString);

        if (seasonProfile == null) return null;

        var activationTimeString = await ReadState(activationTimeName, cancellationToken);
        if (activationTimeString == null) return null;
        // DateTime.Parse uses the current culture, so the stored text must be in a format that
        // culture accepts. The time of day is dropped. For example, "2024-03-01 00:00:00" becomes
        // 2024-03-01.
        var activationTime = DateTime.Parse(activationTimeString).ToDateOnly();

        return new TariffsScheduleExtendedDTO(activationTime, seasonProfile, weekProfile, dayProfile);
    }


    /// <summary>
    /// Merges each season with its week table, so callers get no separate week profile list.
    /// </summary>
    [Obsolete("Если необходимо недельное расписание отдельно, использовать ReadActivityCalendarExtended")]
    private async Task<TariffsScheduleDTO?> ReadActivityCalendar(bool isActive, CancellationToken cancellationToken = default)
    {
        var dayProfileName = isActive ? STPointID.ST_AC_ACTIVE_DAY_PROFILE_TABLE : STPointID.ST_AC_PASSIVE_DAY_PROFILE_TABLE;
        var weekProfileName = isActive ? STPointID.ST_AC_ACTIVE_WEEK_PROFILE_TABLE : STPointID.ST_AC_PASSIVE_WEEK_PROFILE_TABLE;
        var seasonProfileName = isActive ? STPointID.ST_AC_ACTIVE_SEASON_PROFILE : STPointID.ST_AC_PASSIVE_SEASON_PROFILE;
        var activationTimeName = STPointID.ST_AC_TIME;

        var dayProfileString = await ReadState(dayProfileName, cancellationToken);
        var dayProfile = JsonSerializer.Deserialize<IEnumerable<TariffsDaysProfile>>(dayProfileString);

        if (dayProfile == null) return null;

        var weekProfileString = await ReadState(weekProfileName, cancellationToken);
        var weekProfile = JsonSerializer.Deserialize<IEnumerable<TariffsWeekProfile>>(weekProfileString);

        if (weekProfile == null) return null;

        var seasonProfileString = await ReadState(seasonProfileName, cancellationToken);
        var seasonProfile = JsonSerializer.Deserialize<IEnumerable<TariffsSeason>>(seasonProfileString);

        if (seasonProfile == null) return null;

        var activationTimeString = await ReadState(activationTimeName, cancellationToken);
        if (activationTimeString == null) return null;
        var activationTime = DateTime.Parse(activationTimeString).ToDateOnly();

        // One shared empty map is used for every season whose week name matches no week profile,
        // so such seasons carry no weekday-to-day-profile mapping.
        var emptyWeekProfile = new Dictionary<DayOfWeek, int>();
        // When several week profiles share a name, the first one wins. Select is deferred, so the
        // week lookup runs only when tariffSeasons is enumerated.
        var tariffSeasons = seasonProfile.Select((sp, index) => new TariffsSeasonUnion(sp.Name, sp.StartDT, weekProfile.FirstOrDefault(wp => wp.Name == sp.WeekName)?.TariffsWeekGraphics ?? emptyWeekProfile));

        return new TariffsScheduleDTO(activationTime, tariffSeasons, dayProfile);
    }

    #endregion

    #region Profile Configuration

#if SMPM_OLDER_PIECES
    private async Task<ProfileAveragingInterval?> ReadProfileAveragingInterval(CancellationToken ct)
    {
        try
        {
            var meterCaptury = await _smpm.SmpmGetOnePacket<SmpmUl16STMeterCaptury>(ct: ct);

            // Device codes other than the three known intervals map to Undef instead of failing.
            // Only a read error reaches the catch block.
            return meterCaptury.AveragingInterval switch
            {
                MiscMeterCapturyAveragingInterval.new_60min => ProfileAveragingInterval.Min_60,
                MiscMeterCapturyAveragingInterval.new_30min => ProfileAveragingInterval.Min_30,
                MiscMeterCapturyAveragingInterval.new_15min => ProfileAveragingInterval.Min_15,
                _ => ProfileAveragingInterval.Undef
            };
        }
        catch
        {
            _runtime.LogError(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_DP_AI_30_15_60));
            throw new UnsupportedDataException(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_DP_AI_30_15_60), true);
        }
    }
#endif

    #endregion

    #region Billing Period

#if SMPM_OLDER_PIECES
    private async Task<BillingPeriodEndTimeDTO> ReadBillingPeriodEndTime(CancellationToken ct)
    {
        // No catch is used here, so packet or conversion errors reach the caller unchanged rather
        // than as UnsupportedDataException.
        var meterState = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterState>(ct: ct);
        var endTime = _smpm.GetBillingPeriodEndTime(meterState);
        return endTime;
    }
#endif

    #endregion

    #region Metering device control

    /// <summary>
    /// Состояние реле
    /// </summary>
    private async Task<string> ReadRelaySwitchPosition(CancellationToken ct)
    {
        try
        {
            // This packet is requested with DateTime.Now as its time argument, unlike the billing
            // period read, which takes the default.
            var meterState = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterState>(DateTime.Now, ct);
            var state = _smpm.GetRelaySwitchPosition(meterState);
            // The relay position is returned as the enum name text, not as a number.
            return state.ToString();
        }
        catch
        {
            _runtime.LogError(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_DIO_HW_SWITCH_POSITION_RELAY));
            throw new UnsupportedDataException(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_DIO_HW_SWITCH_POSITION_RELAY), true);
        }
    }

    #endregion

    #region Other

    /// <summary>
    /// A string containing a string literal specifying
    /// the version of SMPM of the physical device.
    /// </summary>
    private async Task<string> ReadSmpmVersion(CancellationToken ct)
    {
        try
        {
            var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);
            return _smpm.GetSmpmVersion(meterInfo);
        }
        catch (Exception e)
        {
#pragma warning disable CA2254 // Шаблон должен быть статическим
            _runtime.LogError(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_SMPM_SPECIFICATION_VERSION));
#pragma warning restore CA2254 // Шаблон должен быть статическим
            throw new UnsupportedDataException(Resources.FMT_UNSUPPORTED_DATA_STATE(STPointID.ST_SMPM_SPECIFICATION_VERSION), true);
        }
    }

    #endregion

    #region Limiters and Thresholds

#if SMPM_OLDER_PIECES
    private async Task<uint?> ReadAgreedVoltagePowerSupply(CancellationToken ct)
    {
        return null;
    }
#endif

    #endregion

    #region AuxiliaryPointData

#if SMPM_OLDER_PIECES
    private async Task<string> ReadDevicePointData(CancellationToken ct)
    {
        // The request carries an empty Id and a fresh Guid on every call. The data type and value
        // strings are matched by the data service as written.
        var req = new
        {
            Id = Guid.Empty,
            Method = "ClassId",
            Params = new
            {
                DeviceId = DeviceConfig.InDeviceId,
                Values = new[]
                {
                    new
                    {
                        Type = "UpceMetadata.Data.Abstractions.Enums.DataType",
                        Value = "AuxiliaryPointData"
                    }
                }
            },
            Version = "2.0",
            Guid = Guid.NewGuid()
        };
        var answer = await _runtime.CallServiceAsync<string, string>("data", "OblatiaProtocol.Api",
            JsonSerializer.Serialize(req), ct);


        // Only the Result field of the service response is returned; the rest of the envelope is
        // discarded.
        var cc = JsonSerializer.Deserialize<ServiceBaseResponse<string>>(answer)!;
        return cc.Result;
    }
#endif

    #endregion

    #region Thresholds

    /// <summary>
    /// Each threshold is added only when its reader returns a non-empty value. If none is
    /// available, the DTO holds an empty list.
    /// </summary>
    private async Task<ThresholdsDTO> ReadThresholds(CancellationToken cancellationToken)
    {
        var thresholds = new List<Threshold>();

        // The unit strings are passed through unchanged into ThresholdValue and are not checked
        // against the threshold type.
        var thresholdOverDifferentialCurrentValue = await ReadThresholdValue("THR_OVER_DIFF_CURRENT_VALUE", "MEAS_U_AMPERE", cancellationToken);
        if (thresholdOverDifferentialCurrentValue != null) thresholds.Add(thresholdOverDifferentialCurrentValue);

        var thresholdLimiterTemperature = await ReadThresholdValue("THR_LIMITER_TEMPERATURE", "MEAS_U_CELSIUS", cancellationToken);
        if (thresholdLimiterTemperature != null) thresholds.Add(thresholdLimiterTemperature);

        var thresholdForLimiterActivePower = await ReadThresholdValue("THR_LIMITER_ACTIV_POWER_VALUE", "MEAS_U_WATT", cancellationToken);
        if (thresholdForLimiterActivePower != null) thresholds.Add(thresholdForLimiterActivePower);

        return new ThresholdsDTO(thresholds);
    }

    private async Task<Threshold?> ReadThresholdValue(string thresholdType, string valueUnit, CancellationToken ct = default)
    {
        // An unrecognized thresholdType yields null, and so does a reader that has no value. Both
        // cases end in a null result.
        var value = thresholdType switch
        {
            "THR_OVER_DIFF_CURRENT_VALUE" => await ReadThresholdOverDifferentialCurrentValue(ct),
            "THR_LIMITER_TEMPERATURE" => await ReadThresholdLimiterTemperature(ct),
            "THR_LIMITER_ACTIV_POWER_VALUE" => await ReadThresholdForLimiterActivePower(ct),
            "THR_LIMITER_MAX_CURRENT_VALUE" => await ReadThresholdActionCurrent(ct),
            "THR_LIMITER_MAX_VOLTAGE_VALUE" => await ReadLimiterActionVoltage(ct),
            _ => null
        };

        // An empty string counts as absent, the same as null.
        if (!string.IsNullOrEmpty(value))
        {
            return new Threshold(thresholdType, new ThresholdValue(value, valueUnit));
        }

        return null;
    }

    #endregion

    #region Limiters

    /// <summary>
    /// The power, current, voltage and temperature limiters are added only when their threshold
    /// exists. The magnetic field and unbalance limiters are always requested without a threshold.
    /// </summary>
    private async Task<LimiterDTO> ReadLimiters(CancellationToken cancellationToken = default)
    {
        var limiters = new List<Limiter>();

        // The same threshold types are read again here, separately from ReadThresholds, so each
        // call goes back to the device.
        var thresholdLimiterPower = await ReadThresholdValue("THR_LIMITER_ACTIV_POWER_VALUE", "MEAS_U_WATT", cancellationToken);
        if (thresholdLimiterPower != null)
        {
            var limiterActivePower = await ReadLimiter(LimiterType.ActivePower, "ACTIV_POWER", thresholdLimiterPower, cancellationToken);
            if (limiterActivePower != null)
            {
                limiters.Add(limiterActivePower);
            }
        }

        // Current and voltage limiter thresholds are expressed in percent, while power is in
        // watts.
        var thresholdLimiterCurrent = await ReadThresholdValue("THR_LIMITER_MAX_CURRENT_VALUE", "MEAS_U_PERCENT", cancellationToken);
        if (thresholdLimiterCurrent != null)
        {
            var limiterCurrent = await ReadLimiter(LimiterType.Current, "CURRENT", thresholdLimiterCurrent, cancellationToken);
            if (limiterCurrent != null)
            {
                limiters.Add(limiterCurrent);
            }
        }

        var thresholdLimiterVolta = await ReadThresholdValue("THR_LIMITER_MAX_VOLTAGE_VALUE", "MEAS_U_PERCENT", cancellationToken);
        if (thresholdLimiterVolta != null)
        {
            var limiterVoltage = await ReadLimiter(LimiterType.Voltage, "VOLTAGE", thresholdLimiterVolta, cancellationToken);
            if (limiterVoltage != null)
            {
                limiters.Add(limiterVoltage);
            }
        }

        // The literal is appended to the time-setting prefixes, so it must match the keys spelled
        // in ReadMinTimeUnderLimiter, including "UNBALANS".
        var limiterMagneticFieldPresent = await ReadLimiter(LimiterType.MagneticField, "MAGNETIC", null, cancellationToken);
        if (limiterMagneticFieldPresent != null)
        {
            limiters.Add(limiterMagneticFieldPresent);
        }

        var limiterUnbalans = await ReadLimiter(LimiterType.Unbalance, "UNBALANS", null, cancellationToken);
        if (limiterUnbalans != null)
        {
            limiters.Add(limiterUnbalans);
        }

        var thresholdLimiterTemprt = await ReadThresholdValue("THR_LIMITER_TEMPERATURE", "MEAS_U_CELSIUS", cancellationToken);
        if (thresholdLimiterTemprt != null)
        {
            var limiterTemperature = await ReadLimiter(LimiterType.Temperature, "TEMPERATURE", thresholdLimiterTemprt, cancellationToken);
            if (limiterTemperature != null)
            {
                limiters.Add(limiterTemperature);
            }
        }

        return new LimiterDTO(limiters);
    }

    private async Task<Limiter> ReadLimiter(LimiterType limiterType, string literal, Threshold? threshold = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // ReadMinTimeOverLimiter returns null for every key, so the over-time field is always
            // null here.
            var mintimeOver = await ReadMinTimeOverLimiter("LIMITER_MIN_OVER_TIME_" + literal, cancellationToken);
            var mintimeUnder = await ReadMinTimeUnderLimiter("LIMITER_MIN_UNDER_TIME_" + literal, cancellationToken);

            // Both times must be unsigned decimal text. A value such as "-5" or "abc" makes
            // uint.Parse throw, and that lands in the catch block.
            return new Limiter(
                limiterType,
                null,
                threshold?.Value,
                mintimeOver != null ? uint.Parse(mintimeOver) : (uint?)null,
                mintimeUnder != null ? uint.Parse(mintimeUnder) : (uint?)null,
                RelayTypeForAction.None,
                null);
        }
        catch (Exception ex)
        {
#pragma warning disable CA2254 // Шаблон должен быть статическим
            // The whole exception text, including the stack trace, goes into both the log and the
            // exception message.
            _runtime.LogError($"ReadLimiter error::{ex}");
#pragma warning restore CA2254 // Шаблон должен быть статическим
            throw new UnsupportedDataException($"ReadLimiter error::{ex}", true);
        }
    }

    private async Task<string?> ReadMinTimeOverLimiter(string str, CancellationToken ct)
    {
        return null;
    }

    private async Task<string?> ReadMinTimeUnderLimiter(string str, CancellationToken ct)
    {
        // Only the under-time keys listed here are recognized; any other key yields null and
        // leaves the time unset.
        return str switch
        {
            "LIMITER_MIN_UNDER_TIME_UNBALANS" => await ReadLimiterMinUnderTimeUnbalans(ct),
            "LIMITER_MIN_UNDER_TIME_TEMPERATURE" => await ReadLimiterMinUnderTimeTemperature(ct),
            "LIMITER_MIN_UNDER_TIME_ACTIV_POWER" => await ReadLimiterMinUnderTimeActivePower(ct),
            "LIMITER_MIN_UNDER_TIME_CURRENT" => await ReadLimiterMinUnderTimeCurrent(ct),
            "LIMITER_MIN_UNDER_TIME_VOLTAGE" => await ReadLimiterMinUnderTimeVoltage(ct),
            "LIMITER_MIN_UNDER_TIME_MAGNETIC" => await ReadLimiterMinUnderTimeMagnetic(ct),
            _ => null
        };
    }

    #endregion
}
