/*
 * Turns the host's string settings dictionary into a configured CcoProtocol. CreateProtocol reads
 * each of the three settings through CheckSetting. CheckSetting converts a supplied string with
 * the TypeDescriptor converter for the requested type. When a key is absent or null, it falls back
 * to the default registered in _defaultSettings. The names of all settings that fail are gathered
 * and reported in one LibrarySettingsInvalid exception. Otherwise the parsed wait times are
 * written back into the caller's dictionary and a CcoProtocolConfig is built from the three
 * values.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2;

internal sealed class CcoProtocolFactory : ProtocolFactory
{
    private readonly Runtime                                   _runtime;
    // Позволяет задать значения по умолчанию для настроек группы.
    private readonly IReadOnlyDictionary<string, Setting>      _defaultSettings;

    public CcoProtocolFactory(Runtime runtime)
    {
        // CheckSetting compares typeof(T) with both ValueType and the boxed default's runtime
        // type. Each default must therefore be exactly uint or TimeSpan; a plain 3 would box as
        // int and make the fallback fail.
        _defaultSettings = new LibrarySettings
        {
           ["CCO_RESEND_COUNT"] = new(string.Empty, typeof(uint), 3u), // default value 3
           ["CCO_WAIT_TIME"] = new(string.Empty, typeof(TimeSpan), TimeSpan.FromSeconds(30)), // default value 30 sek
           ["CCO_FORWARD_DATA_WAIT_TIME"] = new(string.Empty, typeof(TimeSpan), TimeSpan.FromSeconds(90)), // default value 90 sek
        };
        _runtime = runtime;
    }

    public override Protocol CreateProtocol(Dictionary<string, string> settings)
    {
        // Keeps the delay within the range of an int millisecond count. For example, 30 s gives
        // 30000 ms and passes, while 25 days gives 2,160,000,000 ms, which is above int.MaxValue
        // (2,147,483,647), and fails.
        bool CheckDelay(double sec)
        {
            return (sec * 1000) < int.MaxValue && sec * 1000 > -1;
        }
        // Every failing name is collected here instead of throwing at the first one, so a single
        // exception lists them all.
        var invalidSettings = new HashSet<string>();
        // A uint can exceed int.MaxValue, so such counts are rejected as well. If CheckSetting
        // fails, resendCount stays 0, but the name is already recorded and the method throws
        // before the value is used.
        if (!CheckSetting<uint>(settings, "CCO_RESEND_COUNT", out var resendCount) || resendCount > int.MaxValue)
            invalidSettings.Add("CCO_RESEND_COUNT");
        if (!CheckSetting<TimeSpan>(settings, "CCO_WAIT_TIME", out var waitTime) || !CheckDelay(waitTime.TotalSeconds))
            invalidSettings.Add("CCO_WAIT_TIME");

        if (!CheckSetting<TimeSpan>(settings, "CCO_FORWARD_DATA_WAIT_TIME", out var fdwaitTime) || !CheckDelay(fdwaitTime.TotalSeconds))
            invalidSettings.Add("CCO_FORWARD_DATA_WAIT_TIME");


        // Check that none of the settings are invalid.
        if (invalidSettings.Any())
            throw new LibrarySettingsInvalid("Настройки библиотеки некорректны: " + string.Join(",", invalidSettings), "CCO");

        //  Обновляем словарь с преобразованными значениями 
        settings[ "CCO_WAIT_TIME"] =  waitTime.ToString();
        // Together with the line above, this stores the TimeSpan.ToString() form in the caller's
        // dictionary, so a missing setting then appears with its default, e.g. "00:00:30". The
        // resend count is not written back.
        settings[ "CCO_FORWARD_DATA_WAIT_TIME"] = fdwaitTime.ToString();

        return new CcoProtocol(
            _runtime,
            new CcoProtocolConfig
            {
                WaitTime = waitTime,
                ResendCount = resendCount,
                ForwardDataWaitTime = fdwaitTime
            }
        );
    }

    /// <summary>
    /// Returns false and leaves setValue at default(T) on any failure, logging the reason each
    /// time. A present, non-null string is converted. A missing or null entry takes the registered
    /// default instead.
    /// </summary>
    private bool CheckSetting<T>(Dictionary<string, string> settings, string setName, out T setValue)
    {
        setValue = default;
        if (settings.TryGetValue(setName, out var setValueStr) && setValueStr != null)
        {
            var def = GetDefaultSetting(setName);
            // An unknown name gives a null def, and null never equals typeof(T). A supplied value
            // for an unregistered setting is therefore rejected.
            if (def?.ValueType != typeof(T))
            {
                _runtime.LogError($"Некорректная настройка или ожидаемый тип не совпадает для {setName}");
                return false;
            }
            try
            {
                // A string the converter rejects, such as "-1" for uint or "abc" for TimeSpan,
                // throws and ends in the catch below with false.
                var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
                if (converter.CanConvertFrom(typeof(string)))
                {
                    setValue = (T)converter.ConvertFrom(setValueStr);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _runtime.LogError($"Ошибка преобразования настройки '{setName}' в тип {typeof(T).Name}: {ex.Message}");
                return false;
            }
            _runtime.LogError($"Не удалось преобразовать настройку {setName} в {typeof(T).Name}");
            return false;
        }
        else
        {
            // The missing key is logged as an error even though the default is then used
            // successfully.
            _runtime.LogError($"Настройка {setName} отсутствует, используется значение по умолчанию");
            var def = GetDefaultSetting(setName);
            if (def?.DefaultValue?.GetType() != typeof(T))
            {
                _runtime.LogError($"Некорректное значение по умолчанию для {setName}");
                return false;
            }
            try
            {
                setValue = (T)Convert.ChangeType(def.DefaultValue, typeof(T));
                return true;
            }
            catch
            {
                _runtime.LogError($"Не удалось привести значение по умолчанию {setName} к {typeof(T).Name}");
                return false;
            }
        }
    }

    /// <summary>
    /// Returns null and logs when the name has no registered default. Callers treat this as a
    /// failed setting.
    /// </summary>
    private Setting? GetDefaultSetting(string setName)
    {
        if (_defaultSettings.TryGetValue(setName, out var def))
            return def;
        _runtime.LogError($"Настройка {setName} не найдена в настройках по умолчанию");
        return null;
    }
}
