/*
 * Entry point the host uses to discover this driver. The constructor fixes its symbol and version
 * and registers three settings, each with a localized name, a typed default and a validator. The
 * settings form is built from those same Settings entries. GetProtocolFactory hands the current
 * Runtime to a new CcoProtocolFactory, so Runtime must be assigned before it is called.
 * Localization members forward to LocalizationHelper.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2;

/// <summary>
/// Библиотека протокола. Основная задача ~ фабрика протоколов
/// </summary>
public class CcoProtocolLib : IProtocolLibrary, ILibrary, IHasSettings, ILocalizable, IRuntimeRequiredLibrary
{
    /// <summary>
    /// Признак что это за драйвер
    /// </summary>
    public string TagDesc { get; }

    /// <summary>
    /// Read when GetProtocolFactory runs, so assigning it later does not reach factories already
    /// created.
    /// </summary>
    public Runtime Runtime { get; set; }

    public string Symbol { get; }

    public CeVersion Version { get; }

    /// <summary>
    /// Get-only and never assigned in the constructor, so this flag and the three below all read
    /// false.
    /// </summary>
    public bool IsSessionBasedProtocol { get; }

    public bool IsServerProtocol { get; }

    public bool IsPushSupported { get; }

    public bool IsClientProtocol { get; }

    /// <summary>
    /// Uses the same keys that CcoProtocolFactory reads. The factory keeps its own default values,
    /// so a default changed here must also be changed there.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings { get; }


    /// <summary>
    /// Builds a new SettingsForm on every access.
    /// </summary>
    public SettingsForm Form => CreateForm();

    private SettingsForm CreateForm()
    {
        void OnUpdate()
        {
            // SettingsForm обычно обрабатывает обновление сам, но если нужна дополнительная логика, можно добавить здесь.
        }

        return new SettingsForm(OnUpdate)
        {
            Groups = {
                    new SettingsGroup{
                        // The title is a lambda, so the resource string is read each time it is
                        // requested rather than once.
                        Name = ()=> Resources.Settings_Pages_Common,
                        Decryptions = [
                            new SettingFormDecryption{
                                // The Settings indexer throws if a key is missing. Each field
                                // starts from the setting's default value.
                                IsEnabled = true,
                                IsVisible = true,
                                Symbol = "CCO_WAIT_TIME",
                                Setting = Settings["CCO_WAIT_TIME"],
                                Value = Settings["CCO_WAIT_TIME"].DefaultValue
                            },
                            new SettingFormDecryption{
                                IsEnabled = true,
                                IsVisible = true,
                                Symbol = "CCO_FORWARD_DATA_WAIT_TIME",
                                Setting = Settings["CCO_FORWARD_DATA_WAIT_TIME"],
                                Value = Settings["CCO_FORWARD_DATA_WAIT_TIME"].DefaultValue
                            },
                            new SettingFormDecryption{
                                IsEnabled = true,
                                IsVisible = true,
                                Symbol = "CCO_RESEND_COUNT",
                                Setting = Settings["CCO_RESEND_COUNT"],
                                Value = Settings["CCO_RESEND_COUNT"].DefaultValue,
                            }
                        ]
                    },
                }
        };
    }

    public CcoProtocolLib()
    {

        // признак = библиотека протокола или нет
        TagDesc = "CCO";

        // Это символ библиотеки, важно использовать символ совместимый с HESAPP = PROTO_CCO_376.2
        Symbol = "PROTO_CCO_376.2";

        // Это версия библиотеки
        Version = new CeVersion(1, 1, 0);

        // Это настройки библиотеки
        Settings = new LibrarySettings
        {
            ["CCO_RESEND_COUNT"] = new CcoResendCountSettings(),
            ["CCO_WAIT_TIME"] = new CcoWaitTimeSettings(),
            ["CCO_FORWARD_DATA_WAIT_TIME"] = new CcoForwardDataWaitTimeSettings(),
        };
       

    }

    /// <summary>
    /// A null value passes only when both bounds are null. Otherwise the value's text must parse as
    /// uint and lie within the given bounds. With bounds 0 and 99, "5" passes, while "100", "-1"
    /// and null fail.
    /// </summary>
    private static Validator MinMaxValidator(int? min, int? max, Func<string?> errorMessageProvider) =>
    (object? o, [NotNullWhen(false)] out string? err) =>
    {
        err = null;
        if (o == null && min == null && max == null) return true;

        // Если тип значения не uint, пытаемся преобразовать
        if (!uint.TryParse(o?.ToString(), out var value))
        {
            err = errorMessageProvider();
            return false;
        }
        if ((min != null && value < min.Value) || (max != null && value > max.Value))
        {
            err = errorMessageProvider();
            return false;
        }
        return true;
    };

    /// <summary>
    /// A TimeSpan instance passes directly; anything else must parse with TimeSpan.TryParse. Note
    /// that "90" parses as 90 days, not seconds, while "00:01:30" is 90 seconds. Null fails.
    /// </summary>
    private static Validator CreateTimeSpanValidator(Func<string?> errorMessageProvider)
    {
        return (object? parameter, [NotNullWhen(false)] out string? error) =>
        {
            error = null;
            // Если вход уже TimeSpan, пропускаем
            if (parameter is TimeSpan)
                return true;

            // Иначе пробуем распарсить из строки
            if (TimeSpan.TryParse(parameter?.ToString(), out _))
                return true;

            // Falls back to a fixed English text if the provider returns null.
            error = errorMessageProvider() ?? "Invalid TimeSpan format"; // Или свой текст ошибки
            return false;
        };
    }

    /// <summary>
    /// Resend count setting: a uint defaulting to 3, validated to the range 0 to 99.
    /// </summary>
    private class CcoResendCountSettings : Setting
    {
        public CcoResendCountSettings() : base(
            settingName: () => LocalizationHelper.Get("Settings_CCO_RESEND_COUNT"),
            valueType: typeof(uint),
            defaultValue: 3u,
            validator: MinMaxValidator(0, 99, () => LocalizationHelper.Get("ERROR_VALIDATION_CCO_RESEND_COUNT")))
        { }
    }

    /// <summary>
    /// Command wait time setting: a TimeSpan defaulting to 30 seconds.
    /// </summary>
    private class CcoWaitTimeSettings : Setting
    {
        public CcoWaitTimeSettings() : base(
            settingName: () => LocalizationHelper.Get("Settings_CCO_WAIT_TIME"),
            valueType: typeof(TimeSpan),
            defaultValue: TimeSpan.Parse("00:00:30"),
            validator: CreateTimeSpanValidator( () => LocalizationHelper.Get("ERROR_VALIDATION_CCO_WAIT_TIME") )            )
        { }
    }

    /// <summary>
    /// Forward-data wait time setting: a TimeSpan defaulting to 90 seconds.
    /// </summary>
    private class CcoForwardDataWaitTimeSettings : Setting
    {
        public CcoForwardDataWaitTimeSettings() : base(
            settingName: () => LocalizationHelper.Get("Settings_CCO_FORWARD_DATA_WAIT_TIME"),
            valueType: typeof(TimeSpan),
            defaultValue: TimeSpan.Parse("00:01:30"),
            validator: CreateTimeSpanValidator(() =>
                    LocalizationHelper.Get("ERROR_VALIDATION_CCO_WAIT_TIME"))           )
        { }
    }

    /// <summary>
    /// Creates a new factory on every call.
    /// </summary>
    public ProtocolFactory GetProtocolFactory() => new CcoProtocolFactory(Runtime);


    /// <summary>
    /// Set culture for localization messages.
    /// </summary>
    /// <param name="cultureInfo">Culture.</param>
    public void SetCulture(CultureInfo cultureInfo)
    {
        // LocalizationHelper stores the culture for its own lookups and also sets the process-wide
        // default culture for new threads.
        LocalizationHelper.SetCulture(cultureInfo);
    }

    /// <summary>
    /// Returns localized string by code from resource file.
    /// </summary>
    /// <param name="key">Message code.</param>
    /// <returns></returns>
    public string GetString(string key)
    {
        // Returns the key itself when no resource with that key exists.
        return LocalizationHelper.Get(key);
    }

    public string Name => LocalizationHelper.Get("LibName");
    public string Description => LocalizationHelper.Get("LibDescription");
    /// <summary>
    /// The library provides no icon.
    /// </summary>
    public byte[]? LibraryIcon => null;
}
