using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

public partial class SmpmDevice : Device, ISmpmDevice
{
    /// <summary>
    /// Serves one named state per call. Calendars, tables, thresholds, limiters and other
    /// structured results are serialized to JSON; scalar settings and relay, firmware, serial and
    /// type values are returned as plain text. A name matched by neither switch throws
    /// UnsupportedDataException.
    /// </summary>
    public override async Task<string?> ReadState(string stateName, CancellationToken ct = default)
    {
        // Чтение счетчиков:
        var complexState = stateName switch
        {
            States.StAcActiveSheduleExtended => (object?)await ReadActivityCalendarExtended(true, ct),
            States.StAcPassiveSheduleExtended => await ReadActivityCalendarExtended(false, ct),
            States.StTariffSchedule => await ReadFullActivityCalendar(ct),
            States.StAcActiveDayProfileTable =>  await ReadACDayProfileActive(ct),
            States.StAcPassiveDayProfileTable => await ReadGetSetACDayProfilePassive(ct),
            States.StAcActiveWeekProfileTable => await ReadStGetACWeekProfileActive(ct),
            States.StAcPassiveWeekProfileTable => await ReadSetACWeekProfilePassive(ct),
            States.StAcActiveSeasonProfile => await ReadACSeasonProfileActive(ct),
            States.StAcPassiveSeasonProfile => await ReadSetACSeasonProfilePassive(ct),
            States.StThresholds => await ReadThresholds(ct),
            States.StLimiters => await ReadLimiters(ct),
            States.StSpecialDaysTable => await ReadSpecialTable(ct),
            States.StAgreedVoltagePowerSupply => await ReadAgreedVoltagePowerSupply(ct),
            States.StBillingPeriodEndTime => await ReadBillingPeriodEndTime(ct),
            States.StSmpmSpecificationVersion => await ReadSmpmVersion(ct),
            _ => null
        };

        // A structured reader that returns null falls through to the second switch, which has no
        // case for these names, so it ends in UnsupportedDataException rather than a JSON "null".
        if (complexState is not null)
        {
            // The value is boxed as object, so serialization uses its runtime type; the declared
            // type would serialize as an empty object.
            return JsonSerializer.Serialize(complexState);
        }

        // A scalar reader that returns null, such as an absent transformation flag or direction
        // count, also ends in UnsupportedDataException instead of an empty string.
        var complexStateWithoutSerialize = stateName switch
        {
            States.StProfilePeriod => (object?)await ReadProfilePeriod(ct),
            States.StDeviceTime => await ReadCurrentDeviceClock(ct),
            States.StAcTime => await ReadSetACTime(ct),
            States.StCurrentTransformationRatio => await ReadCurrentTransformationRatio(ct),
            States.StVoltageTransformationRatio => await ReadStVoltageTransformationRatio(ct),
            States.StProfileAveragingInterval => await ReadProfileAveragingInterval(ct),
            States.StEnergyAccountingSettingsTransformationCoefficients => await ReadEnergySettingsTransformationCoeff(ct),
            States.StEnergySettingsTransformationCoefficients => await ReadEnergySettingsTransformationCoeff(ct),
            States.StEnergyAccountingSettingsDirectionsNumber => await ReadEnergySettingsDirectionNumber(ct),
            States.StDioLoadRelay1 => await ReadLoadRelay1(ct),
            States.StDioHwSwitchPositionRelay => await ReadRelaySwitchPosition(ct),
            States.StDioLoadRelay1ControlMode => await ReadRelayControlMode(ct),
            States.StRelayBlockerStatus => await ReadRelayBlockerStatus(ct),
            States.StDioLoadRelay1ControlState => await ReadRelayBlockerStatus(ct),
            States.StSerialNumber => await ReadSerialNum(ct),
            States.StFirmware => await ReadFirmware(ct),
            States.StDeviceType => await ReadDeviceType(ct),
            States.StDevicePointData => await ReadDevicePointData(ct),
            _ => null
        };

        if (complexStateWithoutSerialize is not null)
        {
            // A DateTime is converted with the current culture's ToString, so the text format
            // depends on the host's culture settings.
            return complexStateWithoutSerialize.ToString();
        }

        // The state name is included in the message so the caller can see which request was
        // refused.
        throw new UnsupportedDataException($"Объект {stateName} не поддерживается");
    }
    
#if SMPM_OLDER_PIECES
    private async Task<string?> ReadProfilePeriod(CancellationToken ct)
    {
        var response = await _smpm.ProfilePeriod(ct);

        return response.ToString();
    }
#endif
    
    #region Activity Calendar

    /// <summary>
    /// Reads the active calendar first and then the passive one, one after the other, so a failure
    /// in the passive read discards the active result already fetched.
    /// </summary>
    private async Task<TariffScheduleFullDTO> ReadFullActivityCalendar(CancellationToken ct)
    {
        var active = await ReadActivityCalendar(isActive: true, ct);
        var passive = await ReadActivityCalendar(isActive: false, ct);

        return new TariffScheduleFullDTO(active, passive);
    }

    /// <summary>
    /// The active and passive readers below differ only in packet type and command number; each
    /// active/passive pair of day, week, name and season tables uses neighbouring command numbers.
    /// </summary>
    private async Task<List<TariffsDaysProfile>> ReadACDayProfileActive(CancellationToken ct)
    {
        try
        {
            // The request time is taken from the host's local clock; the command number must match
            // the packet type being read.
            var dayProfActive = await _smpm.SmpmGetOnePacket<SmpmUl16bDayProfActiveR>(DateTime.Now,
                26, ct);

            return _smpm.GetACDayProfile(dayProfActive);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcActiveDayProfileTable}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcActiveDayProfileTable}");
        }
    }

    private async Task<List<TariffsDaysProfile>> ReadGetSetACDayProfilePassive(CancellationToken ct)
    {
        try
        {
            var dayProfPassiv = await _smpm.SmpmGetOnePacket<SmpmUl16bDayProfPassivR>(DateTime.Now,
                25, ct);

            return _smpm.GetACDayProfile(dayProfPassiv);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcPassiveDayProfileTable}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcPassiveDayProfileTable}");
        }
    }

    private async Task<List<TariffsWeekProfile>> ReadStGetACWeekProfileActive(CancellationToken ct)
    {
        try
        {
            var weekProfActive = await _smpm.SmpmGetOnePacket<SmpmUl16bWeekProfActiveR>(DateTime.Now,
                28, ct);

            return _smpm.GetACWeekProfile(weekProfActive);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcActiveWeekProfileTable}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcActiveWeekProfileTable}");
        }
    }

    private async Task<List<TariffsWeekProfile>> ReadSetACWeekProfilePassive(CancellationToken ct)
    {
        try
        {
            var weekProfPassiv = await _smpm.SmpmGetOnePacket<SmpmUl16bWeekProfPassivR>(DateTime.Now,
                27, ct);

            return _smpm.GetACWeekProfile(weekProfPassiv);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcPassiveWeekProfileTable}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcPassiveWeekProfileTable}");
        }
    }

    /// <summary>
    /// Needs two packets in this order: the profile name is read first, because GetACSeasProfile
    /// labels the week-season table with it.
    /// </summary>
    private async Task<List<TariffsSeason>> ReadACSeasonProfileActive(CancellationToken ct)
    {
        try
        {
            var nameProfActive = await _smpm.SmpmGetOnePacket<SmpmUl16bNameProfActiveR>(DateTime.Now,
                32, ct);

            var name = await _smpm.GetSmpmACProfileName(nameProfActive);

            var weekSeasActive = await _smpm.SmpmGetOnePacket<SmpmUl16bWeekSeasActiveR>(DateTime.Now,
                30, ct);

            return _smpm.GetACSeasProfile(weekSeasActive, name);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcActiveSeasonProfile}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcActiveSeasonProfile}");
        }
    }

    /// <summary>
    /// Same two-packet sequence as the active season read, using the passive command numbers.
    /// </summary>
    private async Task<List<TariffsSeason>> ReadSetACSeasonProfilePassive(CancellationToken ct)
    {
        try
        {
            var nameProfPassiv = await _smpm.SmpmGetOnePacket<SmpmUl16bNameProfPassivR>(DateTime.Now,
                31, ct);

            var name = await _smpm.GetSmpmACProfileName(nameProfPassiv);

            var weekSeasPassiv = await _smpm.SmpmGetOnePacket<SmpmUl16bWeekSeasPassivR>(DateTime.Now,
                29, ct);

            return _smpm.GetACSeasProfile(weekSeasPassiv, name);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcPassiveSeasonProfile}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcPassiveSeasonProfile}");
        }
    }

#if SMPM_OLDER_PIECES
    /// <summary>
    /// The value is the activity calendar clock read through CmdTime; ReadState also returns
    /// StDeviceTime, which is read by ReadCurrentDeviceClock.
    /// </summary>
    private async Task<DateTime?> ReadSetACTime(CancellationToken ct)
    {
        try
        {
            var dateTime = await _smpm.SmpmGetOnePacket<SmpmUl16bTimeClock>(DateTime.Now, ReadingCommands.CmdTime, ct);
            var response = _smpm.GetACTime(dateTime);
            return response;
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StAcTime}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StAcTime}");
        }
    }
#endif
    
    #endregion

    #region Smpm Switches
    
#if SMPM_OLDER_PIECES
    /// <summary>
    /// Relay readers each send their own command; a failure is logged and rethrown under the state
    /// name.
    /// </summary>
    private async Task<string> ReadRelayControlMode(CancellationToken ct)
    {
        try
        {
            var relayControlMode =
                await _smpm.SmpmGetOnePacket<SmpmUl16bRelayControlMode>(DateTime.Now,
                    ReadingCommands.CmdRelayControlMode, ct);

            var response = _smpm.GetRelayControlMode(relayControlMode);
            return response;
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StDioLoadRelay1ControlMode}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StDioLoadRelay1ControlMode}");
        }
    }
#endif

#if SMPM_OLDER_PIECES
    /// <summary>
    /// Чтение статуса выключателя
    /// </summary>
    private async Task<string> ReadLoadRelay1(CancellationToken ct)
    {
        try
        {
            var relayStatus = await _smpm.SmpmGetOnePacket<SmpmUl16bRelayStatus>(DateTime.Now, ReadingCommands.CmdRelayStatus, ct);

            var response = _smpm.GetRelayStatus(relayStatus);
            return response;
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StDioLoadRelay1ControlState}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StDioLoadRelay1ControlState}");
        }
    }
#endif

#if SMPM_OLDER_PIECES
    /// <summary>
    /// Чтение статуса блокировки выключателя
    /// </summary>
    private async Task<string> ReadRelayBlockerStatus(CancellationToken ct)
    {
        try
        {
            var relayBlockerStatus =
                await _smpm.SmpmGetOnePacket<SmpmUl16bRelayBlockerStatus>(DateTime.Now,
                    ReadingCommands.CmdRelayBlockerStatus, ct);

            var response = _smpm.GetRelayBlockerStatus(relayBlockerStatus);
            return response;
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StRelayBlockerStatus}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StRelayBlockerStatus}");
        }
    }
#endif
    
    #endregion

    #region Device Info

    /// <summary>
    /// Firmware, device type, serial number, the energy accounting settings and both transformation
    /// ratios all come from the same meter info packet. Each state requests it again, so reading
    /// several of them means several exchanges.
    /// </summary>
    private async Task<string> ReadFirmware(CancellationToken ct)
    {
        try
        {
            var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);

            return _smpm.GetFirmware(meterInfo);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StFirmware}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StFirmware}");
        }
    }

    private async Task<string> ReadDeviceType(CancellationToken ct)
    {
        try
        {
            var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);
            return _smpm.GetDeviceType(meterInfo);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StDeviceType}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StDeviceType}");
        }
    }

    private async Task<string> ReadSerialNum(CancellationToken ct)
    {
        try
        {
            var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);
            return _smpm.GetSerialNum(meterInfo);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StSerialNumber}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StSerialNumber}");
        }
    }
    
    #endregion
    
    #region Energy Accounting Settings & Transformation Ratios
    
#if SMPM_OLDER_PIECES
    /// <summary>
    /// There is no try/catch here, so exchange errors reach the caller unwrapped, unlike the
    /// readers above.
    /// </summary>
    private async Task<bool?> ReadEnergySettingsTransformationCoeff(CancellationToken ct)
    {
        var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);

        var response = _smpm.GetEnergySettingsTransformationCoeff(meterInfo);
        return response;
    }
#endif
    
#if SMPM_OLDER_PIECES
    private async Task<int?> ReadEnergySettingsDirectionNumber(CancellationToken ct)
    {
        var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);

        var response = _smpm.GetEnergySettingsDirectionNumber(meterInfo);
        return response;
    }
#endif

    #endregion
    
    /// <summary>
    /// The local variable starts at 0 but is overwritten or an exception is thrown, so 0 is
    /// returned only when the meter itself reports 0. A non-null ushort is returned, so this state
    /// always ends up on the text path.
    /// </summary>
    private async Task<ushort?> ReadStVoltageTransformationRatio(CancellationToken ct)
    {
       ushort response = 0;

        try
        {
            var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);

            response = _smpm.GetVoltageTransformationRatio(meterInfo);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StVoltageTransformationRatio}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StVoltageTransformationRatio}");
        }
        
        return response;
    }
    
    /// <summary>
    /// Same pattern as the voltage ratio: the ratio is taken from the meter info packet and any
    /// failure is reported under the state name.
    /// </summary>
    private async Task<ushort?> ReadCurrentTransformationRatio(CancellationToken ct)
    {
        ushort response = 0;

        try
        {
            var meterInfo = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);

            response = _smpm.GetCurrentTransformationRatio(meterInfo);
        }
        catch (Exception e)
        {
            _runtime.LogError($"Получено неизвестное значение {States.StCurrentTransformationRatio}");
            throw new UnsupportedDataException($"Получено неизвестное значение {States.StCurrentTransformationRatio}");
        }
        
        return response;
    }
}
