/*
 * Describes the IEC-61107 protocol library to its host: fixed identity values, three uint settings
 * with range validators, a settings form built from them, localized strings and a factory for
 * protocol instances. The static StringLocalizer is shared by every instance, so SetCulture
 * changes names, descriptions and validation messages for all of them. Runtime must be assigned
 * before GetProtocolFactory, since it is handed on unchecked.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

using System.Diagnostics.CodeAnalysis;
using System.Globalization;


namespace Oblatia.Hes.Exchanger.Drivers.Iec;


public class IecProtocolLib : IProtocolLibrary
{
    internal static readonly StringLocalizer StringLocalizer = new(Oblatia.Hes.Exchanger.Drivers.Iec.Properties.Resources.ResourceManager);

    /// <inheritdoc/>
    public string TagDesc { get; }

    /// <inheritdoc/>
    public Runtime? Runtime { get; set; }

    /// <inheritdoc/>
    public string Symbol { get; }

    /// <inheritdoc/>
    public CeVersion Version { get; }

    /// <inheritdoc/>
    public bool IsSessionBasedProtocol { get; }

    /// <inheritdoc/>
    public bool IsServerProtocol { get; }

    /// <inheritdoc/>
    public bool IsPushSupported { get; }

    /// <inheritdoc/>
    public bool IsClientProtocol { get; }

    /// <inheritdoc/>
    public IReadOnlyDictionary<string, Setting> Settings { get; }

    /// <inheritdoc/>
    public SettingsForm? Form => CreateForm();


    /// <summary>
    /// Builds a fresh form on each read of Form, with one group holding all three settings
    /// prefilled with their defaults. It indexes Settings by those exact keys, so a missing key
    /// makes the indexer throw.
    /// </summary>
    private SettingsForm? CreateForm() {
        // No-op callback for the SettingsForm constructor; nothing here reacts to updates.
        void OnUpdate() { }

        SettingsGroup common = new() {
            Name = () => Oblatia.Hes.Exchanger.Drivers.Iec.Properties.Resources.Settings_Pages_Common,
            Decryptions = [
                new SettingFormDecryption() {
                    IsEnabled = true, IsVisible = true,
                    Symbol = "IEC_RESEND_COUNT", Setting = Settings["IEC_RESEND_COUNT"],
                    Value = Settings["IEC_RESEND_COUNT"].DefaultValue
                },
                new SettingFormDecryption() {
                    IsEnabled = true, IsVisible = true,
                    Symbol = "IEC_WAIT_TIME", Setting = Settings["IEC_WAIT_TIME"],
                    Value = Settings["IEC_WAIT_TIME"].DefaultValue
                },
                new SettingFormDecryption() {
                    IsEnabled = true, IsVisible = true,
                    Symbol = "IEC_MESSAGE_DELAY", Setting = Settings["IEC_MESSAGE_DELAY"],
                    Value = Settings["IEC_MESSAGE_DELAY"].DefaultValue
                }
            ]
        };
        
        return new SettingsForm(OnUpdate) { Groups = {common} };
    }


    /// <inheritdoc/>
    public ProtocolFactory GetProtocolFactory() {
        // The null-forgiving operator only silences the warning; a null Runtime is passed to the
        // factory as is.
        return new IecProtocolFactory(Runtime!);
    }

    /// <inheritdoc/>
    public void SetCulture(CultureInfo? cultureInfo) {
        StringLocalizer.SetCulture(cultureInfo);
    }

    /// <inheritdoc/>
    public string? GetString(string key) {
        return StringLocalizer[key];
    }

    /// <inheritdoc/>
    public string Name => StringLocalizer["LibName"];

    /// <inheritdoc/>
    public string Description => StringLocalizer["LibDescription"];

    /// <inheritdoc/>
    public byte[]? LibraryIcon => null;

    /// <summary>
    /// Accepts any value, because NotValidate reports success with no error.
    /// </summary>
    private static readonly Validator emptyValidator = new(NotValidate);

    private static bool NotValidate(object? parameter, [NotNullWhen(false)] out string? error) {
        error = null;
        return true;
    }

    /// <summary>
    /// Bounds are inclusive, and either may be null to leave that side open. A value is accepted
    /// when its string form parses as uint and lies in range: with 0..99, "42" passes, while "150"
    /// and "-5" both fail and get the localized message. Null passes only when both bounds are
    /// null, since otherwise null cannot be parsed.
    /// </summary>
    private static Validator MinMaxValidator(int? min, int? max, Func<string> errorMessageProvider) => (object? o, [NotNullWhen(false)] out string? err) => {
        err = null;
        if (o is null && min is null && max is null) return true;

        if (!uint.TryParse(o?.ToString(), out uint value)) {
            err = errorMessageProvider();
            return false;
        }

        if ((min is not null && value < min) || (max is not null && value > max)) {
            err = errorMessageProvider();
            return false;
        }
        return true;
    };

    /// <summary>
    /// CreateForm reads these exact keys by index, so renaming one here breaks the form.
    /// </summary>
    public IecProtocolLib()
    {
        TagDesc = "IEC-61107";
        Symbol = "PROTO_IEC";
        Version = new CeVersion(1, 0, 0);
        Settings = new LibrarySettings() {
            ["IEC_RESEND_COUNT"] = new IecResendCountSettings(),
            ["IEC_WAIT_TIME"] = new IecWaitTimeSettings(),
            ["IEC_MESSAGE_DELAY"] = new IecMessageDelaySettings(),
        };
    }


    /// <summary>
    /// Resend count: default 3, valid from 0 to 99.
    /// </summary>
    private class IecResendCountSettings : Setting
    {
        public IecResendCountSettings()
            : base(() => StringLocalizer["Settings_IEC_RESEND_COUNT"], typeof(uint), (uint)3,
                MinMaxValidator(0, 99,
                    () => StringLocalizer["ERROR_VALIDATION_IEC_RESEND_COUNT"])) { }
    }

    /// <summary>
    /// Wait time: default 300, valid from 0 to 100000000, the same upper bound the factory checks.
    /// </summary>
    private class IecWaitTimeSettings : Setting
    {
        public IecWaitTimeSettings()
            : base(() => StringLocalizer["Settings_IEC_WAIT_TIME"], typeof(uint), (uint)300,
                MinMaxValidator(0, 100000000,
                    () => StringLocalizer["ERROR_VALIDATION_IEC_WAIT_TIME"])) { }
    }

    /// <summary>
    /// Message delay: default 200, with the same range as the wait time.
    /// </summary>
    private class IecMessageDelaySettings : Setting
    {
        public IecMessageDelaySettings()
            : base(() => StringLocalizer["Settings_IEC_MESSAGE_DELAY"], typeof(uint), (uint)200,
                MinMaxValidator(0, 100000000,
                    () => StringLocalizer["ERROR_VALIDATION_IEC_MESSAGE_DELAY"])) { }
    }
}
