/*
 * Turns a string-keyed settings dictionary into a configured IecProtocol. CreateProtocol reads the
 * three IEC_ keys through CheckSetting. CheckSetting parses a value that is present with the type
 * converter for the requested type. When the key is absent, it falls back to the typed default in
 * _defaultSettings. Every key that fails parsing or its range check is collected, and all of them
 * are reported together in one LibrarySettingsInvalid.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Drivers.Iec;


internal sealed class IecProtocolFactory : ProtocolFactory
{
    private readonly Runtime _runtime;
    /// <summary>
    /// Defaults of 3, 300 and 200 fill in missing keys; for present keys each entry also fixes the
    /// type a value must have.
    /// </summary>
    private readonly IReadOnlyDictionary<string, Setting> _defaultSettings = new LibrarySettings {
        ["IEC_RESEND_COUNT"] = new Setting("", typeof(uint), (uint)3),
        ["IEC_WAIT_TIME"] = new Setting("", typeof(uint), (uint)300),
        ["IEC_MESSAGE_DELAY"] = new Setting("", typeof(uint), (uint)200),
    };


    public IecProtocolFactory(Runtime runtime) {
        _runtime = runtime;
    }


    public override Protocol CreateProtocol(Dictionary<string, string> settings) {
        HashSet<string> incorrectSettings = [];


        // Because of the short-circuit, the range check runs only on a parsed value; a resend
        // count above int.MaxValue, 2147483647, is rejected.
        if (!CheckSetting(settings, "IEC_RESEND_COUNT", out uint resendCount)
            || resendCount > 2147483647) {
            incorrectSettings.Add("IEC_RESEND_COUNT");
        }

        if (!CheckSetting(settings, "IEC_WAIT_TIME", out uint waitTime)
            || waitTime > 100000000) {
            incorrectSettings.Add("IEC_WAIT_TIME");
        }

        if (!CheckSetting(settings, "IEC_MESSAGE_DELAY", out uint messageDelay)
            || messageDelay > 100000000) {
            incorrectSettings.Add("IEC_MESSAGE_DELAY");
        }


        // Problems are gathered first, so a bad wait time and a bad delay yield one exception
        // naming "IEC_WAIT_TIME,IEC_MESSAGE_DELAY".
        if (incorrectSettings.Any()) {
            throw new LibrarySettingsInvalid($"Настройки библиотеки некорректны: {string.Join(",", incorrectSettings)}", "Iec");
        }

        // Writes the resolved values back into the caller's dictionary, so a missing key now holds
        // its default, e.g. "300"; the resend count is not written back.
        settings["IEC_WAIT_TIME"] = waitTime.ToString();
        settings["IEC_MESSAGE_DELAY"] = messageDelay.ToString();

        IecProtocolConfig config = new() {
            ResendCount = resendCount,
            WaitTime = waitTime,
            MessageDelay = messageDelay
        };

        return new IecProtocol(_runtime, config);
    }


    /// <summary>
    /// Logs the reason and returns false on any failure instead of throwing, leaving setValue at
    /// default(T). A present value like "abc" makes ConvertFrom throw, which is caught. A missing
    /// key or a null value counts as absent, so IEC_MESSAGE_DELAY becomes 200 and the result is
    /// true.
    /// </summary>
    private bool CheckSetting<T>(Dictionary<string, string> settings, string setName, out T setValue) {
        setValue = default!;

        if (settings.TryGetValue(setName, out string? strValue) && strValue is not null) {

            Setting? defaultSetting = GetDefaultSetting(setName);
            if (defaultSetting == null || defaultSetting.ValueType != typeof(T)) {
                _runtime.LogError($"Некорректная настройка или ожидаемый тип не совпадает для {setName}");
                return false;
            }

            try {
                System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
                if (converter.CanConvertFrom(typeof(string))) {
                    setValue = (T)converter.ConvertFrom(strValue)!;
                    return true;
                }
                else {
                    _runtime.LogError($"Не удалось преобразовать настройку {setName} в {typeof(T).Name}");
                    return false;
                }
            }
            catch (Exception ex) {
                _runtime.LogError($"Ошибка преобразования настройки '{setName}' в тип {typeof(T).Name}: {ex.Message}");
                return false;
            }
        }

        _runtime.LogError($"Настройка {setName} отсутствует, используется значение по умолчанию");

        Setting? defaultSetting2 = GetDefaultSetting(setName);
        // The default object itself must be exactly T, so a boxed uint serves only
        // CheckSetting<uint>.
        if (defaultSetting2 == null || defaultSetting2.DefaultValue.GetType() != typeof(T)) {
            _runtime.LogError($"Некорректное значение по умолчанию для {setName}");
            return false;
        }

        try {
            setValue = (T)Convert.ChangeType(defaultSetting2.DefaultValue, typeof(T));
            return true;
        }
        catch {
            _runtime.LogError($"Не удалось привести значение по умолчанию {setName} к {typeof(T).Name}");
            return false;
        }
    }

    private Setting? GetDefaultSetting(string setName) {
        if (_defaultSettings.TryGetValue(setName, out Setting? setting)) {
            return setting;
        }

        _runtime.LogError($"Настройка {setName} не найдена в настройках по умолчанию");
        return null;
    }
}
