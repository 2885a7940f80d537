using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using System.Text.Json;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon.DlmsComm;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;

using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using System.Linq;
using Oblatia.Hes.Exchanger.Core.Constants;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.DisplayConditions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    /// <summary>
    /// State of device - запись состояний устройства 
    /// </summary>
    public partial class DlmsDeviceComm
    {
        #region Запись параметров
        /// <summary>
        /// Запись в DLMS флага фиксации текущих значений по расписанию
        /// </summary>
        /// <param name="dlmsObj">DLMSObject</param>
        /// <param name="value">Значение для записи</param>
        /// <param name="ct">CancellationToken</param>
        private async Task<bool> WriteFreezeFrameFlag(MapObject dlmsObj, object value, CancellationToken ct = default)
        {
            bool err = false;
            if (bool.TryParse(value.ToString(), out var fixBySchedule)                                      // Упаковка в bool       
                && _mapPocess.GetDlmsBySymbolObject("METHOD_CURRENT_CAPTURE", out var dlmsObjMeasCurrent))  // Получение атрибута                
            {
                List<GXDLMSScript>? listScripts = await ReadFreezeFrameScripts(ct);                         // Чтение текущих значений                         
                if (listScripts is not null)
                {
                    // An empty list also covers the case where the read returned something other
                    // than a script list, because ReadFreezeFrameScripts returns an empty list
                    // then. Both cases are reported as a write error.
                    if (listScripts.Any())
                    {
                        int npSch, npAct;                   //Индекс расписания и индекс действия в расписании                
                        bool write = false;                 // Тригер обновления значений расписания



                        // Ищем расписание при наличии для обновления
                        GXDLMSScript? schedule = listScripts.FirstOrDefault(w => w.Actions.Any(a => a.Target.LogicalName == dlmsObjMeasCurrent.DlmsObjectInfo.LogicalName));

                        // Если расписание не найдено, то создаем новое
                        if (schedule is null)
                        {
                            // With no action targeting the capture method, the flag is placed in
                            // the first schedule that has a free slot, meaning an action whose
                            // target type is None. If no schedule has a free slot, the write
                            // fails.
                            schedule = listScripts.FirstOrDefault(w => w.Actions.Any(a => a.Target.ObjectType == ObjectType.None));  // Поиск действия с пустым расписанием
                            if (schedule is not null)
                            {
                                npSch = listScripts.IndexOf(schedule);                                                               // Номер расписания в списке
                                // Takes the first free action in that schedule. It is the same
                                // schedule the search above found, so the index is never negative
                                // here. The check below guards against a mismatch anyway.
                                npAct = listScripts[npSch].Actions.IndexOf(schedule.Actions.FirstOrDefault(f => f.Target.ObjectType == ObjectType.None));     // Номер действия в расписании
                                if (npSch < 0 || npAct < 0)
                                {
                                    err = true;
                                }
                                else
                                {
                                    if (!err)
                                    {
                                        // Clearing the flag when no schedule holds the capture
                                        // action is a no-op: write stays false and the method
                                        // returns true without touching the device.
                                        if (fixBySchedule)
                                        {
                                            // Записываем новое значение
                                            listScripts[npSch].Actions[npAct]
                                                = new GXDLMSScriptAction()
                                                {
                                                    Target = new GXDLMSProfileGeneric(dlmsObjMeasCurrent.DlmsObjectInfo.LogicalName) // Текущее значение обьекта фиксации
                                                    ,
                                                    Index = dlmsObjMeasCurrent.DlmsObjectInfo.Index                                 // Атрибут для фиксации 2
                                                    ,
                                                    Parameter = 0                                                               // Параметр, обозначающий функцию
                                                    ,
                                                    ParameterDataType = DataType.UInt8                                          // Тип параметра
                                                    ,
                                                    Type = ScriptActionType.Execute                                             // Тип 
                                                };
                                            write = true;
                                        }
                                    }  // Расписание пустое и нет перечня для записи
                                }

                            }
                            else
                            {
                                err = true;
                            }
                        }
                        else
                        {
                            npSch = listScripts.IndexOf(schedule);
                            // Locates the action that targets the capture method by logical name.
                            // If several actions in the schedule match, only the first is
                            // replaced.
                            npAct = listScripts[npSch].Actions.IndexOf(
                                                  schedule.Actions
                                                  .FirstOrDefault(f => f.Target.LogicalName == dlmsObjMeasCurrent.DlmsObjectInfo.LogicalName)); // Функция фиксации
                            if (npSch < 0 || npAct < 0)
                            {
                                err = true;
                            }
                            if (!err)
                            {
                                // Setting the flag when it is already present writes nothing and
                                // returns true.
                                if (!fixBySchedule)
                                {
                                    // Записываем новое значение
                                    listScripts[npSch].Actions[npAct]
                                        = new GXDLMSScriptAction()
                                        {
                                            Target = new GXDLMSObject()
                                            ,
                                            Index = 0
                                            ,
                                            Parameter = 0
                                            ,
                                            ParameterDataType = DataType.None
                                            ,
                                            Type = ScriptActionType.None
                                        }; // Отключение записи в расписании
                                    // The action is overwritten with an empty slot rather than
                                    // removed, so the slot count stays fixed and the slot can be
                                    // reused by the free-slot search on a later enable.
                                    write = true;
                                }
                            }
                        }
                        if (write)
                        {
                            // The whole script list is written back to the object passed in, not
                            // to the capture-method object. Every other schedule and action is
                            // preserved as it was read.
                            return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, listScripts, dlmsObj.DlmsObjectInfo.DataType, ct);
                        }
                    }
                    else
                    {
                        err = true;
                    }
                }
                else
                {
                    err = true;
                }

            }
            else
            {
                err = true;
            }
            // Every failure path ends here, so callers see either true, a device write result, or
            // an UnsupportedDataException. The method never returns false itself.
            if (err)
            {
                string mes = string.Format(GetLocalizedString("Log_WriteError"), dlmsObj.Symbol, "");
                _runtime.LogError(mes);
                throw new UnsupportedDataException(mes);
            }
            return true;
        }

        /// <summary>
        /// Чтение расписей для фиксации метода сохранения
        /// </summary>        
        /// <param name="ct">CancellationToken</param>        
        private async Task<List<GXDLMSScript>?> ReadFreezeFrameScripts(CancellationToken ct = default)
        {
            var stateSchedule = await ReadStateDlms("ST_FREEZE_FRAME_SCHEDULE_FLAG", ct);
            if (stateSchedule is not null)
            {
                // A non-null state of any other type is treated like no data and yields an empty
                // list, not null.
                List<GXDLMSScript>? listScripts = stateSchedule as List<GXDLMSScript>;
                if (listScripts is not null)
                {
                    return listScripts;
                }
            }
            // Returns an empty list rather than null, so the null branch in the caller is not
            // reached through this method.
            return new();
        }

        #endregion

        /// <summary>
        /// Чтение условия отображения
        /// </summary>
        /// <param name="state">Состояние - уникальное имя, из маппинга</param>
        /// <param name="ct">CancellationToken</param>
        private async Task<IndicationConditionOperation> ReadDisplayCondition(string state, CancellationToken ct = default)
        {
            string mes = string.Empty;
            var value = await ReadStateDlms(DeviceStatesNames.ST_DISPLAY_CONDITION, ct);
            if (value?.ToString() is string dlmsValue && ushort.TryParse(dlmsValue, out var valueConv))
            {
                // Each state name selects one item of the display-condition word. Several names
                // are mapped to items with unrelated names, and two names both map to
                // RadioChannel, so the mapping is taken as it stands.
                DisplayConditionConvert? displayConditionConvert = null;
                switch (state)
                {
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_CLOCK_BY_GPS:
                        displayConditionConvert = new(DisplayConditionItem.TimeSynchronizationInProgress, valueConv,_version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_CLOCK_BY_BUTTON:
                        displayConditionConvert = new(DisplayConditionItem.RadioChannel, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE:
                        displayConditionConvert = new(DisplayConditionItem.CalendarDate6HOnly, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE:
                        displayConditionConvert = new(DisplayConditionItem.AutomaticTest, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR:
                        displayConditionConvert = new(DisplayConditionItem.BackupPowerEnergyAccounting, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION:
                        displayConditionConvert = new(DisplayConditionItem.ErrorCodesBackupSystem, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY:
                        displayConditionConvert = new(DisplayConditionItem.TimeSynchronizationInProgressR, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON:
                        displayConditionConvert = new(DisplayConditionItem.RadioChannel, valueConv, _version.DeviceType);
                        break;
                    case DeviceStatesNames.ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON:
                        displayConditionConvert = new(DisplayConditionItem.RussianLanguageEnable, valueConv, _version.DeviceType);
                        break;
                    default:
                        break;
                }
                // An unlisted state name leaves the converter null and falls through to the
                // unknown-value error with the raw value.
                if (displayConditionConvert is not null)
                {
                    if (displayConditionConvert.StateRead is not null)
                    {
                        return displayConditionConvert.StateRead.Value;
                    }
                    else
                    {
                        // The converter recognised the state but could not decode the bits. This
                        // message is kept instead of the generic one below.
                        mes = string.Format(GetLocalizedString("Log_UnsupportedValue"), state, $"{displayConditionConvert.Param}: {value}");
                    }
                }
            }
            if (string.IsNullOrWhiteSpace(mes))
            {
                mes = string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, value);
            }
            _runtime.LogError(mes);
            throw new UnsupportedDataException(mes);
        }
        /// <summary>
        /// Запись условия отображения
        /// </summary>
        /// <param name="state">Состояние - уникальное имя, из маппинга</param>
        /// <param name="writeObject">значение для записи</param>
        /// <param name="ct">CancellationToken</param>
        private async Task<bool> WriteDisplayCondition(string state, object writeObject, CancellationToken ct = default)
        {
            // Writing needs an object mapped with the "w" command. Otherwise dlmsObj may be null,
            // which is why the error message uses a null-conditional.
            if (_mapPocess.GetDlmsBySymbolObjectByCommand(DeviceStatesNames.ST_DISPLAY_CONDITION, "w", out var dlmsObj))
            {
                if (writeObject?.ToString() is string valueStr &&
                    dlmsObj is not null &&
                    valueStr is not null)
                {
                    // A JSON parse failure throws JsonException out of this method instead of the
                    // UnsupportedDataException below.
                    DisplayConditionsDTO? writeCondition = JsonSerializer.Deserialize<DisplayConditionsDTO>(valueStr);
                    if (writeCondition != null)
                    {
                        // The current word is taken from local state, not from the meter. The
                        // converter merges the requested items into that word, so bits not named
                        // in the request keep their cached values.
                        var valueConvert = await ReadStateLocal(DeviceStatesNames.ST_DISPLAY_CONDITION, ct);
                        // Without a cached numeric word nothing is written, and the method reports
                        // an invalid value.
                        if ((valueConvert is not null && ushort.TryParse(valueConvert, out var valueConv)))
                        {

                            DisplayConditionConvert? displayConditionConvert = null;
                            switch (state)
                            {
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_CLOCK_BY_GPS:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_CLOCK_BY_BUTTON:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY:
                                case DeviceStatesNames.ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON:
                                    displayConditionConvert = new(writeCondition, valueConv, _version.DeviceType);
                                    break;
                                default:
                                    break;
                            }
                            // The write happens only when the converter produced a value.
                            // Otherwise the method falls through to the error.
                            if (displayConditionConvert is not null && displayConditionConvert.StateWrite.HasValue)
                            {                                
                                return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, displayConditionConvert.StateWrite, dlmsObj.DlmsObjectInfo.DataType, ct);
                            }
                        }
                    }
                }
            }

            string mes = string.Format(GetLocalizedString("Log_WriteError"),
                dlmsObj?.SymbolObject, string.Format(GetLocalizedString("Log_WriteValueInvalid"), writeObject));
            _runtime.LogError(mes);
            throw new UnsupportedDataException(mes);
        }
        #region Время устройства

        /// <summary>
        /// Чтени смещения времени от UTC
        /// </summary>
        private async Task<Int16> ReadDeviceTimeOffsetAsServer(CancellationToken cancellationToken = default)
        {
            var valueTimeZoneServer = await ReadStateDlms(DeviceStatesNames.ST_DEVICE_TIME_OFFSET_AS_SERVER, cancellationToken);
            // Accepts any value whose text parses as Int16. A null read or non-numeric text is
            // reported as an unknown value and thrown.
            if (valueTimeZoneServer?.ToString() is string deviceTimeZone && Int16.TryParse(deviceTimeZone, out var convertValue))
            {
                return convertValue;
            }
            string mes = string.Format(GetLocalizedString("Log_UnknownValueReceived"), DeviceStatesNames.ST_DEVICE_TIME_OFFSET_AS_SERVER, valueTimeZoneServer);
            _runtime.LogError(mes);
            throw new UnsupportedDataException(mes);
        }
        /// <summary>
        /// Запись в DLMS смещения времени от UTC
        /// </summary>
        /// <param name="MapObject">Обьект для записи в DLMS</param>
        /// <param name="value">Значение для записи</param>
        /// <param name="cancellationToken">CancellationToken</param>
        private async Task<bool> WriteDeviceTimeOffset(MapObject MapObject, object value, CancellationToken cancellationToken = default)
        {
            var writeValue = value?.ToString();
            if ((writeValue is not null && Int16.TryParse(writeValue, out var setValue)))
            {
                // Zero and positive offsets pass through unchanged. Input outside the Int16 range
                // fails TryParse and ends in the write error below.
                Int16 set = 0;
                if (setValue >= 0)
                {
                    set = setValue;
                }
                else
                {
                    // Maps a negative offset to its 16-bit two's-complement bit pattern before the
                    // cast back to Int16, for example -180 becomes 65536 - 180 = 65356 (0xFF4C).
                    // On the Int16 cast that pattern is -180 again, so the written value equals
                    // setValue. The branch only spells out the wrap explicitly. Int16.MinValue,
                    // -32768, gives 65536 - 32768 = 32768, which as Int16 is -32768.
                    set = (Int16)(UInt16.MaxValue - Math.Abs(setValue) + 1);
                }
                return await _dlms.DlmsWrite(MapObject.DlmsObjectInfo.LogicalName, MapObject.DlmsObjectInfo.Index, MapObject.DlmsObjectInfo.ObjectClass, set, MapObject.DlmsObjectInfo.DataType, cancellationToken);
            }
            string mes = string.Format(GetLocalizedString("Log_WriteError"), MapObject.SymbolObject,
                      string.Format(GetLocalizedString(Properties.Resources.Log_WriteValueInvalid), value));
            _runtime.LogError(mes);
            throw new UnsupportedDataException(mes);
        }
        #endregion




        #region Тарифное расписание
        /// <summary>
        /// Чтение расширенного тарифного расписания
        /// </summary>
        private async Task<TariffsScheduleExtendedDTO?> ReadActivityCalendarExtended(bool isActive, CancellationToken cancellationToken = default)
        {

            string dayProfileName = isActive ? DeviceStatesNames.ST_AC_ACTIVE_DAY_PROFILE_TABLE : DeviceStatesNames.ST_AC_PASSIVE_DAY_PROFILE_TABLE;
            string weekProfileName = isActive ? DeviceStatesNames.ST_AC_ACTIVE_WEEK_PROFILE_TABLE : DeviceStatesNames.ST_AC_PASSIVE_WEEK_PROFILE_TABLE;
            string seasonProfileName = isActive ? DeviceStatesNames.ST_AC_ACTIVE_SEASON_PROFILE : DeviceStatesNames.ST_AC_PASSIVE_SEASON_PROFILE;
            string activationTimeName = DeviceStatesNames.ST_AC_TIME;

            var valueProfileDay = await ReadStateLocal(dayProfileName, cancellationToken);
            // A null cached string makes Deserialize throw ArgumentNullException. A JSON "null"
            // returns null here and the method returns null.
            IEnumerable<TariffsDaysProfile>? dayProfile = JsonSerializer.Deserialize<IEnumerable<TariffsDaysProfile>>(valueProfileDay);
            if (dayProfile is null)
            {
                return null;
            }

            var valueProfileWeek = await ReadStateLocal(weekProfileName, cancellationToken);
            IEnumerable<TariffsWeekProfile>? weekProfile = JsonSerializer.Deserialize<IEnumerable<TariffsWeekProfile>>(valueProfileWeek);
            if (weekProfile is null)
            {
                return null;
            }

            IEnumerable<TariffsSeason>? seasonProfile;
            try
            {
                // Season profiles are read through ReadStateCore, unlike the day and week tables.
                // Any failure is rethrown as UnsupportedDataException carrying only the inner
                // exception's message.
                var valueProfileSeason = await ReadStateCore(seasonProfileName, cancellationToken);
                seasonProfile = JsonSerializer.Deserialize<IEnumerable<TariffsSeason>>(valueProfileSeason!);
                if (seasonProfile is null)
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException(
                    string.Format(GetLocalizedString("Log_StateReadError"),
                    seasonProfileName, "", "", e.InnerException?.Message)
                    );
            }


            // The check inside the try already returned on null, so this one only repeats it.
            if (seasonProfile is null)
            {
                return null;
            }
            // Activation time is the same state for active and passive calendars.
            var valueActivationTime = await ReadState(activationTimeName, cancellationToken);
            if (valueActivationTime is null)
            {
                return null;
            }

            // DateTime.Parse uses the current culture and throws on unparsable text. Only the date
            // part is kept.
            return new TariffsScheduleExtendedDTO(System.DateTime.Parse(valueActivationTime).ToDateOnly(), seasonProfile, weekProfile, dayProfile);
        }

#if false // shorter repeat of ReadActivityCalendarCurrent in DlmsDeviceComm.States.ActivityCalendarCurrent.cs (built)
        /// <summary>
        /// Чтение краткого тарифного расписания
        /// </summary>
        private async Task<TariffsScheduleCurrentDTO?> ReadActivityCalendarCurrent(CancellationToken cancellationToken = default)
        {

            var valueTime = await ReadState(DeviceStatesNames.TE_CALENDAR_NEXT, cancellationToken);
            var valueName = await ReadState(DeviceStatesNames.ST_TARIFF_CURRENT, cancellationToken);
            if (valueTime is not null
                 && valueName is not null
                 && double.TryParse(valueTime, out var valueT))
            {
                return new TariffsScheduleCurrentDTO
                {
                    ExternalSeasonName = valueName.Trim(),      // Имя тарифного сезона                   
                    NextTariffsSeasonChange = TimeSpan.FromMinutes(valueT),
                    TariffsWeekName = "CURRENT"                 // Имя текущего профиля недели
                };
            }
            return null;
        }
#endif

        /// <summary>
        /// Запись расширенного тарифного расписания
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="cancellationToken">CancellationToken</param>
        private async Task<bool> WriteActivityCalendarExtended(object? value, CancellationToken cancellationToken = default)
        {
            var writeValue = value?.ToString();
            if (writeValue is not null)
            {
                TariffsScheduleExtendedDTO? schedule = JsonSerializer.Deserialize<TariffsScheduleExtendedDTO>(writeValue);
                if (schedule != null)
                {
                    // Writes always go to the passive tables, in day, week, season order, stopping
                    // at the first table whose write returns false. Earlier tables stay written
                    // when a later one fails.
                    var writeResult = await WriteState(DeviceStatesNames.ST_AC_PASSIVE_DAY_PROFILE_TABLE, schedule.TariffsDaysProfiles, cancellationToken);
                    if (!writeResult)
                    {
                        return writeResult;
                    }
                    var newWeek = schedule.TariffsWeekProfiles.Select((ts, index) =>
                         new TariffsWeekProfile(ts.Name, ts.TariffsWeekGraphics));
                    writeResult = await WriteState(DeviceStatesNames.ST_AC_PASSIVE_WEEK_PROFILE_TABLE, newWeek, cancellationToken);
                    if (!writeResult)
                    {
                        return writeResult;
                    }
                    var newSeason = schedule.TariffsSeasons.Select((ts, index) =>
                    new TariffsSeason(ts.Name, ts.StartDT, ts.WeekName));

                    writeResult = await WriteState(DeviceStatesNames.ST_AC_PASSIVE_SEASON_PROFILE, newSeason, cancellationToken);
                    if (!writeResult)
                    {
                        return writeResult;
                    }
                    if (schedule.ActivationTime is not null)
                    {
                        // The activation-time result is not checked, and a null time skips the
                        // write. Either way the method returns the season write result.
                        var writeActivationTimeResult = await WriteState(DeviceStatesNames.ST_AC_TIME, schedule.ActivationTime, cancellationToken);
                    }
                    return writeResult;
                }
            }
            // Reached only when the value is null or the JSON is the literal null. Malformed JSON
            // throws JsonException from Deserialize instead.
            string mes = string.Format(GetLocalizedString("Log_WriteError"), "ActivityCalendar", string.Format(GetLocalizedString(Properties.Resources.Log_WriteValueInvalid), value));
            _runtime.LogError(mes);
            throw new UnsupportedDataException(mes);
        }
        #endregion

        #region Учет электроэнергии


        /// <summary>
        /// Параметры учета Energy Accounting Settings OpticCOM3
        /// </summary>
        private async Task<bool?> ReadEnergySettingsTransformationCoeff(CancellationToken ct = default)
        {
            var energyAccSettings = await ReadEnergyAccountingSettings(ct);

            return energyAccSettings.UsingTransformationKoefficients;
        }



        /// <summary>
        /// Параметры  учета  Energy Accounting Settings OpticCOM3
        /// </summary>
        private async Task<bool> WriteEnergySettingsTransformationCoeff(MapObject.DlmsObject dlmsObj, object value, CancellationToken ct = default)
        {

            // Null or non-boolean input is reported as a write error and thrown, so false is
            // returned only by the device write.
            if (value != null && bool.TryParse(value.ToString(), out var usingKoeff))
            {
                // Reads the current settings first so the energy direction is kept and only the
                // transformation flag changes.
                var energyAccSettings = new EnergyAccountingSettingsDTO(
                    (await ReadEnergyAccountingSettings(ct)).EnergyDirection,
                    usingKoeff);

                return await WriteEnergyAccountingSettings(dlmsObj, energyAccSettings, ct);
            }
            string mes = string.Format(GetLocalizedString("Log_WriteError"),
                "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS", "");
            _runtime.LogError(mes);
            throw new UnsupportedDataException(mes);
        }



        /// <summary>
        /// Запись данных энергосеттингов
        /// </summary>
        private async Task<bool> WriteEnergyAccountingSettings(MapObject.DlmsObject dlmsObj, EnergyAccountingSettingsDTO energyAccountingSettings, CancellationToken ct = default)
        {
            return await WriteEnergyAccountingState(energyAccountingSettings, dlmsObj, ct);
        }




        /// <summary>
        /// Параметры учета OpticCOM3:
        /// Energy Accounting Settings 
        /// Направление учета
        /// </summary>
        private async Task<EnergySettingsDirectionNumber?> ReadEnergySettingsDirectionNumber(CancellationToken ct = default)
        {
            var energyAccSettings = await ReadEnergyAccountingSettings(ct);
            return energyAccSettings.EnergyDirection;
        }




        #endregion
    }
}
