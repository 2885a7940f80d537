/*
 * Reads and writes packed meter settings held in DLMS state objects, converting between raw
 * integers and enums or DTOs. Each reader fetches a named state through ReadStateDlms, parses the
 * result's text as an integer, and extracts its fields with masks and shifts. Each writer parses
 * the incoming value, either as an enum name or as JSON, builds the raw number and sends it with
 * _dlms.DlmsWrite, addressed by the map object's logical name, attribute index, class and data
 * type. Two writers read the current state first, so that fields they do not set keep their device
 * values. Every method logs an error and throws UnsupportedDataException when the input or the
 * device reply cannot be converted.
 */
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.ProfileConfig;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;


namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm
{

    /// <summary>
    /// Записать тип расчета баланса мощности ЭОС
    /// </summary>
    /// <param name="dlmsObj">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение (<see cref="EnergySettingsDirectionNumber"/>)</param>
    /// <returns>Результат записи</returns>
    private async Task<bool> WriteEnergySettingsDirectionNumber(Map.Process.MapObject.DlmsObject dlmsObj, object? value, CancellationToken ct = default)
    {
        // The value is accepted as the text of an enum member, either its name or its numeric
        // form. A null or unparsable value skips straight to the error path, so nothing is read or
        // written.
        if (value != null && Enum.TryParse(value.ToString(), out EnergySettingsDirectionNumber directionNumber))
        {
            // This is a read-modify-write: the current settings are read so that the
            // transformation-coefficient flag is written back unchanged. If that read fails, it
            // throws, and no write happens.
            var energySettings = await ReadEnergyAccountingSettings(ct);
            var energySettingsDto = new EnergyAccountingSettingsDTO(directionNumber, energySettings.UsingTransformationKoefficients);
            return await WriteEnergyAccountingSettings(dlmsObj, energySettingsDto, ct);
        }

        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), "ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER", "");
            _runtime.LogError(messageLog);
            throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Получить настройки учета электроэнергии
    /// </summary>
    /// <returns>Значение (<see cref="EnergyAccountingSettingsDTO"/>)</returns>
    private async Task<EnergyAccountingSettingsDTO> ReadEnergyAccountingSettings(CancellationToken ct = default)
    {
        var resultEnergySettings = await ReadStateDlms("ST_ENERGY_SETTINGS", ct);
        // The reply is converted through ToString and byte.TryParse, so any numeric type in the
        // range 0–255 is accepted. Negative, larger or non-numeric replies fall through to the
        // exception.
        if (resultEnergySettings != null && byte.TryParse(resultEnergySettings.ToString(), out byte rawValue))
        {
            // Bit 0 is the transformation-coefficient flag and bit 1 is the direction number;
            // higher bits are ignored. For example, raw 3 gives the flag true and direction 1, and
            // raw 2 gives the flag false and direction 1.
            var usingTransformKoef = rawValue & 0x1;
            var directions = (rawValue & 0x2) >> 1;
            if (Enum.TryParse(directions.ToString(), out EnergySettingsDirectionNumber directionNumber))
            {
                return new EnergyAccountingSettingsDTO(directionNumber, usingTransformKoef == 1);
            }
        }

        var messageLog = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_ENERGY_SETTINGS", resultEnergySettings);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Чтение состояния режима Master/Slave
    /// </summary>
    /// <returns>Results (<see cref="MasterMeterDTO"/>)</returns>
    private async Task<MasterMeterDTO> ReadMasterMode(CancellationToken ct = default)
    {
        var result = await ReadStateDlms("ST_MASTER_METER", ct);
        // The error text collects every field whose value is not defined in its enum, so the log
        // names all bad fields of one reply together.
        var errorResult = String.Empty;
        if (result != null && byte.TryParse(result.ToString(), out byte rawValue))
        {
            // Bit 0 is the mode, bits 1–3 the master port and bits 4–6 the slave port; bit 7 is
            // ignored. For example, 0x25 (0010 0101) gives mode 1, master port 2 and slave port 2.
            var mode = (rawValue & 0b00000001);
            var masterPort = (rawValue & 0b00001110) >> 1;
            var slavePort = (rawValue & 0b01110000) >> 4;
            if (!Enum.IsDefined(typeof(MasterMode), mode))
                errorResult += $"Mode={mode};";
            if (!Enum.IsDefined(typeof(Port), masterPort))
                errorResult += $"MasterPort={masterPort}";
            if (!Enum.IsDefined(typeof(Port), slavePort))
                errorResult += $"SlavePort={slavePort}";

            if (string.IsNullOrEmpty(errorResult))
                return new MasterMeterDTO((MasterMode)mode, (Port)masterPort, (Port)slavePort);
        }

        // If the reply could not be parsed as a byte, the raw reply is logged; otherwise the
        // collected list of undefined fields is logged.
        var messageLog = string.IsNullOrEmpty(errorResult)?
            string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_MASTER_METER", result):
            string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_MASTER_METER", errorResult);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Записать состояние режима Master/Slave
    /// </summary>
    /// <param name="dlmsObj">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение </param>
    /// <returns></returns>
    private async Task<bool> WriteMasterMode(Map.Process.MapObject.DlmsObject dlmsObj, object? value, CancellationToken ct = default)
    {
        var valueSerialized = value?.ToString();
        if (valueSerialized != null)
        {
            // The value must be JSON text of a MasterMeterDTO. Malformed JSON makes JsonSerializer
            // throw JsonException, which is not caught here.
            var masterMeterDto = JsonSerializer.Deserialize<MasterMeterDTO>(valueSerialized);
            if (masterMeterDto != null)
            {
                // Bit 0 set means Slave. The ports are written as numbers shifted into the fields
                // the reader decodes: bits 1-3 for the master port, bits 4-6 for the slave port.
                byte rawValue = 0;
                if (masterMeterDto.MasterMode == MasterMode.Slave)
                    rawValue = 1;
                // The ports are shifted without masking, so each Port value must fit in 3 bits for
                // ReadMasterMode to decode the same value back. For example, Slave with master
                // port 2 and slave port 3 gives 1 | 4 | 48 = 53.
                rawValue |= (byte)((int)masterMeterDto.MasterPort << 1);
                rawValue |= (byte)((int)masterMeterDto.SlavePort << 4);
                // No prior read is made, so every bit outside the three fields, including bit 7,
                // is written as zero.
                return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, rawValue, dlmsObj.DataType, ct);
            }
        }

        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), "ST_MASTER_METER", "");
            _runtime.LogError(messageLog);
            throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Записать профиль связи на портах
    /// </summary>
    /// <param name="dlmsObj">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение (<see cref="PortActiveComProfileDTO"/>)</param>
    /// <returns>Результат записи</returns>
    private async Task<bool> WriteActiveComProfile(Map.Process.MapObject.DlmsObject dlmsObj, object? value, CancellationToken ct = default)
    {
        var valueSerialized = value?.ToString();
        if (valueSerialized != null)
        {
            var portProfile = JsonSerializer.Deserialize<PortActiveComProfileDTO>(valueSerialized);
            if (portProfile != null)
            {
                // Each port owns one bit, whose position equals the Port enum's numeric value. A
                // port that is missing from the DTO list, or not set to Enable, leaves its bit
                // clear. If a port appears twice in the list, only its first entry counts. For
                // example, enabling ports with values 1 and 3 gives 0b1010 = 10.
                byte rawValue = 0;
                foreach (var port in Enum.GetValues<Port>())
                {
                    var portActiveComProfile = portProfile.PortActiveComProfile.FirstOrDefault(x => x.Port == port);
                    if (portActiveComProfile != null && portActiveComProfile.ActiveComProfile == ActiveComProfile.Enable)
                    {
                        var rawValuePort = (byte)(1 << (byte)portActiveComProfile.Port);
                        rawValue |= rawValuePort;
                    }
                }

                return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, rawValue, dlmsObj.DataType, ct);
            }
        }

        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), "ST_ACTIVE_COM_PROFILE", value);
            _runtime.LogError(messageLog);
            throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Получить профиль связи на портах
    /// </summary>
    /// <returns>Значение (<see cref="PortActiveComProfileDTO"/>)</returns>
    private async Task<PortActiveComProfileDTO> ReadActiveComProfile(CancellationToken ct = default)
    {
        var resultActiveComProfile = await ReadStateDlms("ST_ACTIVE_COM_PROFILE", ct);
        if (resultActiveComProfile != null && byte.TryParse(resultActiveComProfile.ToString(), out byte rawValue))
        {
            List<PortActiveComProfile> portsValue = [];
            foreach (var port in Enum.GetValues<Port>())
            {
                // Each port's bit is isolated and shifted down to 0 or 1, then cast to
                // ActiveComProfile without validation. The list gets exactly one entry per Port
                // member, in Enum.GetValues order. Bits at positions that no Port value names are
                // ignored.
                var portProfileRaw = (rawValue & (1 << (byte)port)) >> (byte)port;
                portsValue.Add(new PortActiveComProfile(port, (ActiveComProfile)portProfileRaw));
            }

            return new PortActiveComProfileDTO(portsValue);
        }

        var messageLog = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_ACTIVE_COM_PROFILE", resultActiveComProfile);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Прочитать условия фиксации данных в СДЖ
    /// </summary>
    /// <returns>Условия фиксации данных в СДЖ</returns>
    private async Task<SelfDiagnosticsLogDataFixationConditions> ReadSelfDiagnosticLog(CancellationToken ct)
    {
        var rawRead = await ReadStateDlms("ST_SELF_DIAGNOSTIC_LOG", ct);
        // Only bit 2 of the 16-bit state carries the fixation condition. Masking and shifting give
        // 0 or 1, which is cast to the enum. For example, raw 6 gives (6 & 4) >> 2 = 1.
        const ushort bitMask = 0b00000100;
        if (rawRead != null && ushort.TryParse(rawRead.ToString(), out ushort rawValue))
        {
            var conditionsRaw = (rawValue & bitMask) >> 2;
            return (SelfDiagnosticsLogDataFixationConditions)conditionsRaw;
        }
        var messageLog = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_SELF_DIAGNOSTIC_LOG", rawRead);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Записать состояние условий фиксации данных в СДЖ
    /// </summary>
    /// <param name="MapObject">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение (<see cref="SelfDiagnosticsLogDataFixationConditions"/>)</param>
    /// <returns>Результат записи</returns>
    private async Task<bool> WriteSelfDiagnosticLog(Map.Process.MapObject MapObject, object? value, CancellationToken ct)
    {
        // The current state word is read before writing, so that only bit 2 changes and the other
        // fifteen bits go back as the device reported them.
        if (Enum.TryParse(value?.ToString(), out SelfDiagnosticsLogDataFixationConditions conditions))
        {
            var rawRead = await ReadStateDlms("ST_SELF_DIAGNOSTIC_LOG", ct);

            if (rawRead != null && ushort.TryParse(rawRead.ToString(), out ushort rawValue))
            {

                var newValue = rawValue;
                // AlwaysFix clears bit 2, and any other condition sets it. For example, raw 5
                // becomes 1 for AlwaysFix and stays 5 otherwise.
                if(conditions == SelfDiagnosticsLogDataFixationConditions.AlwaysFix)
                    newValue = (ushort)(rawValue & ~0b00000100);
                else newValue = (ushort)(rawValue | 0b00000100);

                    // This method receives the whole map object, so the write address comes from
                    // its DlmsObjectInfo rather than from a separate DlmsObject argument.
                    return await _dlms.DlmsWrite(MapObject.DlmsObjectInfo.LogicalName, MapObject.DlmsObjectInfo.Index, MapObject.DlmsObjectInfo.ObjectClass, newValue, MapObject.DlmsObjectInfo.DataType, ct);
            }
        }

        // The message names the map object's symbol and the rejected value. It is used both for a
        // bad input value and for an unreadable current state.
        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), MapObject.SymbolObject, string.Format(GetLocalizedString("Log_WriteValueInvalid"), value));
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Прочитать интервал интегрирования в профиле.
    /// Возможные значения интервала - <see cref="ProfileAveragingInterval"/>
    /// </summary>
    /// <returns>Интервал получения мгновенных значений в профиле (<see cref="ProfileAveragingInterval"/>)</returns>
    private async Task<ProfileAveragingInterval?> ReadProfileAveragingInterval(CancellationToken ct = default)
    {
        _runtime.LogTrace("Чтение интервала интегрирования...");
        var resultProfileInterval = await ReadStateDlms("ST_PROFILE_AVERAGING_INTERVAL", ct);
        _runtime.LogTrace($"Прочитан интервал интегрирования: {resultProfileInterval}, тип {resultProfileInterval?.GetType()}");
        // The device number is mapped to an enum member by name, with the prefix "Interval_"; for
        // example, 30 becomes "Interval_30". Enum.IsDefined on a string requires an exact member
        // name, so text that is not a member name is rejected even when TryParse alone would
        // accept it.
        var interval = "Interval_" + (resultProfileInterval != null ? resultProfileInterval.ToString() : null);
        if (resultProfileInterval != null &&
            Enum.IsDefined(typeof(ProfileAveragingInterval), interval) &&
            Enum.TryParse(interval, out ProfileAveragingInterval res))
        {
            _runtime.LogTrace($"Обработан интервал интегрирования: {resultProfileInterval}, тип {resultProfileInterval?.GetType()}, значение - {res}");
            return res;
        }
        _runtime.LogTrace($"Не обработан интервал интегрирования: {resultProfileInterval}, тип {resultProfileInterval?.GetType()}");
        var messageLog = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_PROFILE_AVERAGING_INTERVAL", resultProfileInterval);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Записать интервал интегрирования в профиле. Допустимые значения интервала
    /// <see cref="ProfileInterval"/> для записи при этом в число переводится вручную
    /// </summary>
    /// <param name="dlmsObj">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение (<see cref="ProfileAveragingInterval"/>)</param>
    /// <returns>Результат записи</returns>
    private async Task<bool> WriteProfileAveragingInterval(Map.Process.MapObject.DlmsObject dlmsObj, object? value,
        CancellationToken ct = default)
    {
        _runtime.LogTrace($"записывается значение интервала профиля {value} типа {value?.GetType()}." +
                            $"в объект dlms {dlmsObj.LogicalName} класс {dlmsObj.ObjectClass} атрибут {dlmsObj.Index} тип {dlmsObj.DataType}");
        // The input must be a string naming a ProfileAveragingInterval member, and ProfileInterval
        // must have a member with the same name. The two enums are linked by name, and the
        // ProfileInterval member's numeric value is what gets written, as a uint.
        if (value != null && value is string &&
            Enum.TryParse(value.ToString(), out ProfileAveragingInterval profileAveragingInterval) &&
            Enum.IsDefined(typeof(ProfileInterval), profileAveragingInterval.ToString()) &&
            Enum.TryParse(profileAveragingInterval.ToString(), out ProfileInterval profileInterval))
        {

            return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, (uint) profileInterval,
                dlmsObj.DataType, ct);
        }

        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), "ST_PROFILE_AVERAGING_INTERVAL", value);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Получить номер тарифа, для аварийного отключения
    /// </summary>
    /// <returns>Значение (<see cref="Tariff"/>)</returns>
    private async Task<Tariff?> ReadEmergencyTariffNumber(CancellationToken ct = default)
    {
        const string memoNumID = "ST_EMERGENCY_TARIFF_NUMBER";
        var obj = await ReadStateDlms(memoNumID, ct);
        // The device stores the tariff zero-based, and the pre-increment makes it one-based before
        // both IsDefined and TryParse see it. For example, raw 0 maps to the Tariff member whose
        // value is 1.
        if (obj != null && int.TryParse(obj.ToString(), out int rawValue) && Enum.IsDefined(typeof(Tariff), ++rawValue) &&
            Enum.TryParse(rawValue.ToString(), out Tariff tariff))
        {
            return tariff;
        }
        var res = string.Format(GetLocalizedString("Log_UnknownValueReceived"), memoNumID, obj);
        _runtime.LogError(res);
        throw new UnsupportedDataException(res);
    }

    /// <summary>
    /// Задать номер тарифа, для аварийного отключения
    /// </summary>
    /// <param name="dlmsObj">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение (<see cref="Tariff"/>)</param>
    /// <returns>Результат записи</returns>
    private async Task<bool> WriteEmergencyTariffNumber(Map.Process.MapObject.DlmsObject dlmsObj, object? value,
        CancellationToken ct = default)
    {
        if (value != null && value is string && Enum.TryParse(value.ToString(), out Tariff tariffNum))
        {
            // This is the inverse of ReadEmergencyTariffNumber: the Tariff value is made
            // zero-based, so Tariff value 3 is written as byte 2. Convert.ToByte throws
            // OverflowException if the result is below 0 or above 255.
            return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass,
                Convert.ToByte((int)tariffNum - 1), dlmsObj.DataType, ct);
        }

        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), "ST_EMERGENCY_TARIFF_NUMBER", value);
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }

    /// <summary>
    /// Получить номер выходного порта для передачи сообщений TCP/IP, GSM-CSD, GSM-SMS и др.
    /// </summary>
    /// <returns>Значение (<see cref="Port"/>)</returns>
    private async Task<Port?> ReadMessageOutputPort(string? stateName, CancellationToken ct = default)
    {
        // The state is chosen by the caller. The reply may be a plain port number or name, or a
        // reference to another DLMS object.
        var val = await ReadStateDlms(stateName, ct);
        if (val != null)
        {
            // A reply whose text parses as a Port, by name or by number, is returned directly.
            if (Enum.TryParse(val.ToString(), out Port outputPort))
            {
                return outputPort;
            }
            // When the reply is a DLMS object, its logical name is matched against the map. The
            // first map entry with that name supplies the symbol, which is then searched for port
            // names in the order COM3, COM2, COM1, OPTO. The first substring that matches decides
            // the port.
            var portObj = val as GXDLMSObject;
            if (portObj != null)
            {
                var symbol = _mapPocess.MapObjects
                    .FirstOrDefault(x => x.DlmsObjectInfo.LogicalName == portObj.LogicalName)?.SymbolObject;
                if (symbol?.ToString() != null)
                {
                    if (symbol.ToString()!.Contains("ST_PORT_COM3"))
                    {
                        return Port.Port3;
                    }

                    if (symbol.ToString()!.Contains("ST_PORT_COM2"))
                    {
                        return Port.Port2;
                    }

                    if (symbol.ToString()!.Contains("ST_PORT_COM1"))
                    {
                        return Port.Port1;
                    }

                    if (symbol.ToString()!.Contains("ST_PORT_OPTO"))
                    {
                        return Port.Opto;
                    }
                }
            }
        }

        var res = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateName, val);
        _runtime.LogError(res);
        throw new UnsupportedDataException(res);
    }

    /// <summary>
    /// Задать номер выходного порта для передачи сообщений TCP/IP, GSM-CSD, GSM-SMS и др.
    /// </summary>
    /// <param name="MapObject">Конфигурация dlms-объекта из Map файла</param>
    /// <param name="value">Новое значение (<see cref="Port"/>)</param>
    /// <returns>Результат записи</returns>
    private async Task<bool> WriteMessageOutputPort(Map.Process.MapObject MapObject, object? value,
        CancellationToken ct = default)
    {
        if (value != null && value is string && Enum.TryParse(value.ToString(), out Port outputPort))
        {
            // For PushSetup objects, the port is written as a reference to the IecHdlcSetup map
            // entry whose symbol contains "ST_PORT_" plus the port name. If no entry matches, the
            // plain object created here is passed to DlmsWrite unchanged. All other classes
            // receive the port's numeric value as a byte.
            object dlmsObject = new object();
            if (MapObject.DlmsObjectInfo.ObjectClass == ObjectType.PushSetup)
            {
                var val = _mapPocess.MapObjects.FirstOrDefault(x =>
                    x.SymbolObject is string symbol && symbol.Contains("ST_PORT_" + outputPort.ToString()) &&
                    x.DlmsObjectInfo.ObjectClass == ObjectType.IecHdlcSetup);
                if (val != null)
                    dlmsObject = val.DlmsObjectInfo;

            }
            else
            {
                // Convert.ToByte on an enum converts its underlying numeric value. It throws
                // OverflowException if that value does not fit in a byte.
                dlmsObject = Convert.ToByte(outputPort);
            }

            return await _dlms.DlmsWrite(MapObject.DlmsObjectInfo.LogicalName, MapObject.DlmsObjectInfo.Index,  MapObject.DlmsObjectInfo.ObjectClass, dlmsObject, MapObject.DlmsObjectInfo.DataType, ct);
        }

        var messageLog = string.Format(GetLocalizedString("Log_WriteError"), MapObject.Symbol, "");
        _runtime.LogError(messageLog);
        throw new UnsupportedDataException(messageLog);
    }
}
