/*
 * Holds the DLMS driver's shared localization helpers and its table of named settings, where each
 * setting pairs a localized caption, a value type, a default and a validator delegate. The logging
 * extensions on Runtime look up a resource string through the shared StringLocalizer, format it
 * with the given arguments and pass it to the runtime's logger. The Settings dictionary is built
 * by static initialization from private Setting subclasses. Their constructors take validators
 * from three sources: the factory methods near the end of the class (MinMaxValidator,
 * KeyValidator), their own static ParseValue/Validate methods, or inline lambdas. Enum-typed
 * settings delegate to ExportUtils.ParseEnumValue, numeric ones to range checks, and key settings
 * to length and ASCII checks that depend on the chosen mode.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.Dlms.Properties;
using Gurux.DLMS.Enums;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
    /// <summary>
    /// Общие объекты и константы драйвра DLMS
    /// </summary>
    internal static class Global
    {
        #region Локализация
        /// <summary>
        /// One localizer over the driver's resource set, shared by all captions, error messages and
        /// log helpers. Caption and error lambdas read it only when they are invoked, not when the
        /// settings are constructed.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager);
        
        /// <summary>
        /// Extension on Runtime: resolves messageKey through GetLocalized, fills its placeholders
        /// from args and writes the result as an error entry.
        /// </summary>
        internal static void LogLocalizedError(this Runtime self, string messageKey, params ReadOnlySpan<object?> args)
        => self.LogError(GetLocalized(messageKey, args));

        /// <summary>
        /// Same pipeline as LogLocalizedError, but logs at information level.
        /// </summary>
        internal static void LogLocalizedInfo(this Runtime self, string messageKey, params ReadOnlySpan<object?> args)
        => self.LogInfo(GetLocalized(messageKey, args));

        /// <summary>
        /// Same pipeline as LogLocalizedError, but logs through LogWarning.
        /// </summary>
        internal static void LogLocalizedWarn(this Runtime self, string messageKey, params ReadOnlySpan<object?> args)
        => self.LogWarning(GetLocalized(messageKey, args));

        /// <summary>
        /// The looked-up text still passes through string.Format with no arguments, so escaped
        /// braces such as "{{" become single braces, and a resource that contains a placeholder
        /// like "{0}" throws FormatException.
        /// </summary>
        public static string GetLocalized(string resourceName)
        => string.Format(StringLocalizer[resourceName]);

        /// <summary>
        /// Fills numbered placeholders in the resource text from args; for a resource "Timeout {0}
        /// s" and args 5 the result is "Timeout 5 s". A placeholder index beyond args.Length throws
        /// FormatException.
        /// </summary>
        public static string GetLocalized(string resourceName, params ReadOnlySpan<object?> args)
        => string.Format(StringLocalizer[resourceName], args);
        #endregion

        #region Settings
        /// <summary>
        /// Required key length in ASCII mode. KeySettings passes it as both the minimum and the
        /// maximum, so an ASCII key must be exactly 16 characters long.
        /// </summary>
        private const int keyAsciiLenghtLimit = 16;
        /// <summary>
        /// Required key length when the key is not in ASCII mode; used the same way, so such a key
        /// must be exactly 32 characters long.
        /// </summary>
        private const int keyLenghtLimit = 32;
        private const string _authenticationKey = "0123456789123456";
        private const string _encriptionKey = "1234567890123456";
        private const string _masterKey = "1122334455667788";

        /// <summary>
        /// Every setting the driver exposes, keyed by its identifier string. Each key setting is
        /// registered twice, once in ASCII mode and once in the other mode, and the two differ in
        /// default form and required length. The three *_KEY_IS_ASCII flags are separate instances
        /// of one class and share a caption and a default of true.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, Setting> Settings = new LibrarySettings()
        {
            ["DLMS_COMMUNICATION_PROFILE"] = new CommunicationProfileSettings(),
            ["DLMS_AUTHENTICATION"] = new AuthSettings(),
            ["DLMS_PASSWORD"] = new PasswordSettings(),
            ["DLMS_CLIENT_ADDRESS"] = new ClientAddressSettings(),
            ["DLMS_LOGICAL_SERVER"] = new LogicalAddressServerSettings(),
            ["DLMS_PHYSICAL_SERVER"] = new PhysicalAddressServerSettings(),
            ["DLMS_RESEND_COUNT"] = new ResendCountSettings(),
            ["DLMS_WAIT_TIME"] = new WaitTimeSettings(),
            ["DLMS_MAX_SEND_PDU_SIZE"] = new DlmsMaxSendPduSizeSettings(),
            ["DLMS_MAX_RECEIVE_PDU_SIZE"] = new DlmsMaxReceivePduSizeSettings(),
            ["DLMS_SERVER_ADDRESS_SIZE"] = new DlmsServerAddressSizeSettings(),
            ["DLMS_AUTHENTICATION_KEY"] = new DlmsAuthenticationKeySettings(isAscii: false),
            ["DLMS_AUTHENTICATION_KEY_ASCII"] = new DlmsAuthenticationKeySettings(isAscii: true),
            ["DLMS_ENCRYPTION_KEY"] = new DlmsEncriptionKeySettings(isAscii: false),
            ["DLMS_ENCRYPTION_KEY_ASCII"] = new DlmsEncriptionKeySettings(isAscii: true),
            ["DLMS_MASTER_KEY"] = new DlmsMasterKeySettings(isAscii:false),
            ["DLMS_MASTER_KEY_ASCII"] = new DlmsMasterKeySettings(isAscii:true),
            ["DLMS_SECURITY"] = new DlmsSecuritySettings(),
            ["UX_DLMS_SPECIFICATION_TYPE"] = new DLMSSpecificationTypeSetting(),
            ["UX_SPODES_CLIENT_TYPE"] = new SPODESClientTypeSetting(),
            ["UX_DLMS_AUTH_TYPE"] = new UXAuthSettings(),
            ["UX_DLMS_ECRYPTION_TYPE"] = new UxSPODESDlmsEncryptionType(),
            ["DLMS_USE_FRAME_SIZE"] = new SettingBool("Settings_DLMS_USE_FRAME_SIZE", false),
            ["DLMS_AUTHENTICATION_KEY_IS_ASCII"] = new SettingBoolACSII(),
            ["DLMS_ENCRYPTION_KEY_IS_ASCII"] = new SettingBoolACSII(),
            ["DLMS_MASTER_KEY_IS_ASCII"] = new SettingBoolACSII(),
            ["DLMS_INVOCATION_COUNTER_LN"] = new InvocationCounterLnSettings(),
            ["DLMS_HEX"] = new SettingBool("Settings_DLMS_HEX", false),
        };

        
        /// <summary>
        /// Caption text for each member comes from Resources through the Display attribute, not
        /// from the member name.
        /// </summary>
        public enum DLMSCommunicationProfile
        {
            /// <summary>HDLC referencing using LN or SN.</summary>
            [Display(Name = "DLMSCommunicationProfile_HDLC", ResourceType = typeof(Resources))]
            HDLC = 0,
            /// <summary>TCP referencing using LN or SN.</summary>
            [Display(Name = "DLMSCommunicationProfile_WRAPPER", ResourceType = typeof(Resources))]
            WRAPPER = 1,
        }
        /// <summary>
        /// Specification choice used by DLMSSpecificationTypeSetting, which defaults to SPODES.
        /// </summary>
        public enum DLMSSpecification
        {
            /// <summary>DLMS Specification based on SPODES42.</summary>
            [Display(Name = "DLMSSpecification_SPODES", ResourceType = typeof(Resources))]
            SPODES = 0,
            /// <summary>Other DLMS Specification.</summary>
            [Display(Name = "DLMSSpecification_Other", ResourceType = typeof(Resources))]
            Other = 1,
        }

        /// <summary>
        /// Members carry explicit values 0x10, 0x20 and 0x30 rather than 0, 1 and 2, so stored or
        /// cast numbers must use these values to map to a named member.
        /// </summary>
        public enum SPODESClientType
        {
            /// <summary>Незашифрованный клиет</summary>
            [Display(Name = "SPODESClientType_Public", ResourceType = typeof(Resources))]
            Public = 0x10,

            /// <summary>Cчытыватель</summary>
            [Display(Name = "SPODESClientType_Reader", ResourceType = typeof(Resources))]
            Reader = 0x20,

            /// <summary>Конфигуратор</summary>
            [Display(Name = "SPODESClientType_Configurator", ResourceType = typeof(Resources))]
            Configurator = 0x30,
        }
        /// <summary>
        /// Driver-level authentication choice with three members, separate from the Gurux
        /// Authentication enum that AuthSettings uses.
        /// </summary>
        public enum DlmsAuthType
        {
            /// <summary>None authentication is used.</summary>
            [Display(Name = "DlmsAuthType_None", ResourceType = typeof(Resources))]
            None = 0,

            /// <summary>Low authentication is used.</summary>
            [Display(Name = "DlmsAuthType_Low", ResourceType = typeof(Resources))]
            Low = 0x1,

            /// <summary>High authentication is used.</summary>
            [Display(Name = "DlmsAuthType_High", ResourceType = typeof(Resources))]
            High = 0x2,
        };
        /// <summary>
        /// Encryption choice with two members, used by UxSPODESDlmsEncryptionType, which defaults
        /// to None.
        /// </summary>
        public enum DlmsEncryptionType
        {
            /// <summary>No encryption is used.</summary>
            [Display(Name = "DlmsEncryptionType_None", ResourceType = typeof(Resources))]
            None = 0,
            /// <summary>GMAC is used.</summary>
            [Display(Name = "DlmsEncryptionType_GMAC", ResourceType = typeof(Resources))]
            GMAC = 1,
            
        };
        /// <summary>
        /// Enum setting that defaults to HDLC and accepts whatever ExportUtils.ParseEnumValue can
        /// map to DLMSCommunicationProfile.
        /// </summary>
        private class CommunicationProfileSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_COMMUNICATION_PROFILE)],
                         type: typeof(DLMSCommunicationProfile),
                         defaultValue: DLMSCommunicationProfile.HDLC,
                         validator: ParseValue
                       )
        {
            /// <summary>
            /// The parsed enum value is discarded; only the success flag and the error text from
            /// the resource callback are passed on.
            /// </summary>
            private static bool ParseValue(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out DLMSCommunicationProfile _, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_COMMUNICATION_PROFILE)]);
        }
        /// <summary>
        /// Authentication setting typed by the driver's own DlmsAuthType and defaulting to High.
        /// Its validation error comes from the same resource as AuthSettings.
        /// </summary>
        private class UXAuthSettings : Setting
        {
            /// <summary>
            /// Written as an explicit constructor, but passes the same kinds of arguments as the
            /// primary-constructor settings.
            /// </summary>
            public UXAuthSettings()
                : base(
                      captionFunc: () => StringLocalizer[nameof(Resources.Settings_UX_AUTHENTICATION)],
                      type: typeof(DlmsAuthType),
                      defaultValue: DlmsAuthType.High,
                      validator: ParseValue
                      )
            {
            }
            /// <summary>
            /// Parses into DlmsAuthType, so only names or values of that enum are accepted.
            /// </summary>
            private static bool ParseValue(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out DlmsAuthType _, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_AUTHENTICATION)]);
        }
        /// <summary>
        /// Authentication setting typed by the Gurux Authentication enum and defaulting to
        /// Authentication.High, so it accepts that enum's members rather than DlmsAuthType's.
        /// </summary>
        private class AuthSettings() : Setting(
                          captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_AUTHENTICATION)],
                          type: typeof(Authentication),
                          defaultValue: Authentication.High,
                          validator: ParseValue
                      )
        {
            private static bool ParseValue(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out Authentication _, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_AUTHENTICATION)]);
        }
        /// <summary>
        /// Password stored as PasswordString, with a 16-character default.
        /// </summary>
        private class PasswordSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_PASSWORD)],
                         type: typeof(PasswordString),
                         defaultValue: "1234567812345678",
                         validator: emptyValidator
                       )
        { }
        /// <summary>
        /// Client address, default 48, accepted in the range 0 to 0x00FFFFFF (16,777,215)
        /// inclusive.
        /// </summary>
        private class ClientAddressSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_CLIENT_ADDRESS)],
                         type: typeof(uint),
                         defaultValue: (uint)48,
                         validator: MinMaxValidator(0, 0x00FFFFFF, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_CLIENT_ADDRESS)])
                       )
        { }
        /// <summary>
        /// Logical server address, default 1, accepted in the range 0 to 0x3FFF (16,383) inclusive.
        /// </summary>
        private class LogicalAddressServerSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_LOGICAL_SERVER)],
                         type: typeof(uint),
                         defaultValue: (uint)1,
                         validator: MinMaxValidator(0, 0x3FFF, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_LOGICAL_SERVER)])
                       )
        { }
        /// <summary>
        /// Physical server address, default 16, with the same 0 to 0x3FFF range as the logical
        /// address.
        /// </summary>
        private class PhysicalAddressServerSettings()
                    : Setting(
                          captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_PHYSICAL_SERVER)],
                          type: typeof(uint),
                          defaultValue: (uint)16,
                          validator: MinMaxValidator(0, 0x3FFF, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_PHYSICAL_SERVER)])
                        )
        { }
        /// <summary>
        /// Resend count, default 3, accepted in the range 0 to 99 inclusive.
        /// </summary>
        private class ResendCountSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_RESEND_COUNT)],
                         type: typeof(uint),
                         defaultValue: (uint)3,
                         validator: MinMaxValidator(0, 99, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_RESEND_COUNT)])
                       )
        { }
        /// <summary>
        /// Wait time stored as a TimeSpan; the default string parses to 5 seconds.
        /// </summary>
        private class WaitTimeSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_WAIT_TIME)],
                         type: typeof(TimeSpan),
                         defaultValue: TimeSpan.Parse("00:00:05"),
                         validator: Validate
                       )
        {
            private static bool Validate(object? parameter, [NotNullWhen(false)] out string? error)
            {
                // The error stays null on both success paths, which satisfies the
                // NotNullWhen(false) contract.
                error = null;
                // An existing TimeSpan instance is accepted without any range check.
                if (parameter is TimeSpan)
                    return true;
                
                // A value that is neither TimeSpan nor string becomes null here and falls through
                // to the error, so an int such as 5 or a null input is rejected.
                var strval = parameter as string;
                // TimeSpan.TryParse accepts forms such as "00:00:30" or "1.02:00:00"; "30s" fails
                // it.
                if (strval != null && TimeSpan.TryParse(strval, out _))
                    return true;

                error = StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_WAIT_TIME)];
                return false;
            }
        }
        /// <summary>
        /// Optional setting: an empty string is the default, and any non-empty value must be six
        /// dot-separated numbers.
        /// </summary>
        private class InvocationCounterLnSettings() : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_INVOCATION_COUNTER_LN)],
                         type: typeof(string),
                         defaultValue: string.Empty,
                         validator: Validate
                       )
        {
            private static bool Validate(object? parameter, [NotNullWhen(false)] out string? error)
            {
                error = null;
                // Splits on every dot, so "1.2.3.4.5.6" yields six parts, while "1..2.3.4.5"
                // yields an empty part that the regex later rejects.
                var subValues = parameter?.ToString()?.Split(".");
                // A null parameter becomes an empty string and so passes the next check.
                var value = parameter?.ToString() ?? string.Empty;

                // An empty value means the setting is unset and is accepted.
                if (string.IsNullOrEmpty(value))
                    return true;

                // Any count other than six, for example "1.2.3", skips the loop and ends in the
                // error below.
                if(subValues != null && subValues.Length == 6)
                {
                    bool goodParams = true;
                    foreach(var subval in subValues)
                    {
                        // Matches a decimal number from 0 to 255 without leading zeros: "7", "42"
                        // and "255" pass, while "07", "256", "-1" and "" fail.
                        if (!Regex.IsMatch(subval, @"^([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$"))
                        {
                            // The first bad part ends the loop, since one failure is enough to
                            // reject the value.
                            goodParams = false;
                            break;
                        }
                    }

                    // Reached with goodParams still true only when all six parts matched.
                    if (goodParams)
                        return true;
                }

                // Every rejected case ends here: a wrong part count or any part outside 0..255.
                error = StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_INVOCATION_COUNTER_LN)];
                return false;
            }
        }

        /// <summary>
        /// Public nested setting for DlmsEncryptionType, defaulting to None. Its error text is a
        /// fixed inline string rather than a resource lookup.
        /// </summary>
        public class UxSPODESDlmsEncryptionType() : Setting(
                          captionFunc: () => StringLocalizer[nameof(Resources.Settings_UX_SPODEDlmsEncryptionType)],
                          type: typeof(DlmsEncryptionType),
                          defaultValue: DlmsEncryptionType.None,
                          validator: Validate
                      )
        {
            /// <summary>
            /// The parsed value is discarded; ExportUtils.ParseEnumValue decides acceptance and
            /// receives the inline error text callback.
            /// </summary>
            private static bool Validate(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out DlmsEncryptionType _, () => "/*Значение имеет неверный формат*/");
        }

        /// <summary>
        /// Public nested setting for SPODESClientType, defaulting to Configurator (0x30), with the
        /// same inline error text.
        /// </summary>
        public class SPODESClientTypeSetting() : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_UX_SPODESClientTypeSetting)],
                         type: typeof(SPODESClientType),
                         defaultValue: SPODESClientType.Configurator,
                         validator: Validate
                       )
        {
            /// <summary>
            /// Parses into SPODESClientType, whose members use the explicit 0x10, 0x20 and 0x30
            /// values.
            /// </summary>
            private static bool Validate(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out SPODESClientType _, () => "/*Значение имеет неверный формат*/");
        }
        /// <summary>
        /// Public nested setting for DLMSSpecification, defaulting to SPODES, with the same inline
        /// error text.
        /// </summary>
        public class DLMSSpecificationTypeSetting() : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_UX_DLMSSpecificationTypeSetting)],
                         type: typeof(DLMSSpecification),
                         defaultValue: DLMSSpecification.SPODES,
                         validator: Validate
                       )
        {
            /// <summary>
            /// The parsed value is discarded; only success and the error text matter.
            /// </summary>
            private static bool Validate(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out DLMSSpecification _, () => "/*Значение имеет неверный формат*/");
        }
        /// <summary>
        /// Maximum send PDU size, stored as ushort, default 256, accepted from 32 to 2030. Because
        /// a ushort is not an int, MinMaxValidator checks it through ToString: (ushort)300 becomes
        /// "300", then 300, which lies in range.
        /// </summary>
        private class DlmsMaxSendPduSizeSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_MAX_SEND_PDU_SIZE)],
                         type: typeof(ushort),
                         defaultValue: (ushort)256,
                         validator: MinMaxValidator(32, 2030, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_MAX_SEND_PDU_SIZE)])
                       )
        { }
        /// <summary>
        /// Maximum receive PDU size, with the same type, default and 32 to 2030 range as the send
        /// size.
        /// </summary>
        private class DlmsMaxReceivePduSizeSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_MAX_RECEIVE_PDU_SIZE)],
                         type: typeof(ushort),
                         defaultValue: (ushort)256,
                         validator: MinMaxValidator(32, 2030, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_MAX_RECEIVE_PDU_SIZE)])
                       )
        { }
        /// <summary>
        /// Server address size stored as a byte, default 1, offered as variants 1, 2 and 4.
        /// </summary>
        private class DlmsServerAddressSizeSettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_SERVER_ADDRESS_SIZE)],
                         type: typeof(byte),
                         defaultValue: (byte)1,
                         validator: new Validator((object? o, [NotNullWhen(false)] out string? e) =>
                                                  {
                                                      /// <summary>
                                                      /// Starts with no error so that the success path
                                                      /// leaves it null.
                                                      /// </summary>
                                                      e = null;
                                                      /// <summary>
                                                      /// Three ways to pass: a byte instance, any value
                                                      /// that is not a string (including null or an int),
                                                      /// or a string that byte.TryParse accepts. "2"
                                                      /// passes, while "300" and "x" fail because they do
                                                      /// not parse as a byte.
                                                      /// </summary>
                                                      var result = o is byte || o is not string s || byte.TryParse(s, out var _);
                                                      if(!result)
                                                          e = StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_SERVER_ADDRESS_SIZE)];

                                                      return result;
                                                  }),
                         variants: GetVariants()
                       )
        {
            // Choices the setting offers for selection.
            private static object[] GetVariants()
            => [(byte)1, (byte)2, (byte)4];
        }
        /// <summary>
        /// Authentication key setting. It uses a fixed default and the key length and ASCII rules
        /// that KeySettings applies for the chosen mode.
        /// </summary>
        private class DlmsAuthenticationKeySettings : KeySettings
        {
            /// <summary>
            /// Unless the caller passes isAscii, the key defaults to ASCII mode; the Settings table
            /// passes the flag explicitly.
            /// </summary>
            public DlmsAuthenticationKeySettings(bool isAscii = true)
                : base("Settings_DLMS_AUTHENTICATION_KEY", "0123456789123456", isAscii)
            {
            }
        }
        /// <summary>
        /// Encryption key setting with its own fixed default and the same KeySettings rules.
        /// </summary>
        private class DlmsEncriptionKeySettings : KeySettings
        {
             /// <summary>
             /// Same constructor pattern as the authentication key.
             /// </summary>
             public DlmsEncriptionKeySettings(bool isAscii = true)
                : base("Settings_DLMS_ENCRYPTION_KEY", "1234567890123456", isAscii)
            {
            }
        }
        /// <summary>
        /// Master key setting with its own fixed default and the same KeySettings rules.
        /// </summary>
        private class DlmsMasterKeySettings : KeySettings
        {
            /// <summary>
            /// Same constructor pattern as the other key settings.
            /// </summary>
            public DlmsMasterKeySettings(bool isAscii = true) 
                 : base("Settings_DLMS_MASTER_KEY", "1122334455667788", isAscii)
            {
            }
        }

        /// <summary>
        /// Security policy setting typed by the Gurux SecurityPolicy enum and defaulting to
        /// AuthenticationEncryption.
        /// </summary>
        private class DlmsSecuritySettings()
                   : Setting(
                         captionFunc: () => StringLocalizer[nameof(Resources.Settings_DLMS_SECURITY)],
                         type: typeof(SecurityPolicy),
                         defaultValue: SecurityPolicy.AuthenticationEncryption,
                         validator: Validate
                       )
        {
            /// <summary>
            /// Parses into SecurityPolicy through ExportUtils.ParseEnumValue; the parsed value is
            /// discarded.
            /// </summary>
            private static bool Validate(object? parameter, [NotNullWhen(false)] out string? error)
                => ExportUtils.ParseEnumValue(parameter, out error, out SecurityPolicy _, () => StringLocalizer[nameof(Resources.ERROR_VALIDATION_DLMS_SECURIT)]);
        }

        /// <summary>
        /// Boolean setting whose caption is looked up by resource name each time the caption is
        /// read. It defaults to true unless a default is passed and is validated by BoolValidator.
        /// </summary>
        private class SettingBool : Setting
        {
            /// <summary>
            /// The resource name is captured by the caption lambda, so a missing resource shows up
            /// only when the caption is read.
            /// </summary>
            public SettingBool(string captionResource, bool defaultValue = true)
                                : base(
                                        captionFunc:() => StringLocalizer[captionResource],
                                        type: typeof(bool),
                                        defaultValue: defaultValue,
                                        validator: BoolValidator,
                                        variants: null
                                     )
            { }
        }

        /// <summary>
        /// ASCII-mode flag: every instance uses the caption resource "Settings_DLMS_ASCII" and the
        /// inherited default of true.
        /// </summary>
        private class SettingBoolACSII : SettingBool
        {
            /// <summary>
            /// Passes no default, so the SettingBool default of true applies.
            /// </summary>
            public SettingBoolACSII()
                : base("Settings_DLMS_ASCII")
            {

            }
        }

        /// <summary>
        /// Common base for the three key settings. In ASCII mode the default string is stored as
        /// given and the value must be exactly 16 ASCII characters. Otherwise the default is first
        /// converted by Utils.ConvertStringToBytesString and the value must be exactly 32
        /// characters long. The error text fills ERROR_MSG_PASSWORD_MASK with the required length,
        /// 16 or 32.
        /// </summary>
        private class KeySettings : Setting
        {
            /// <summary>
            /// The name argument is a resource key for the caption, not the setting's identifier in
            /// Settings.
            /// </summary>
            public KeySettings(string name, string defaultValue, bool isAscii = true)
                : base(
                      captionFunc: () => StringLocalizer[name],
                      type: typeof(PasswordString),
                      defaultValue: isAscii ? defaultValue:  Utils.ConvertStringToBytesString(defaultValue),
                      validator: KeyValidator(isAscii ? keyAsciiLenghtLimit : keyLenghtLimit, isAscii ? keyAsciiLenghtLimit : keyLenghtLimit, isAscii, () => string.Format(StringLocalizer["ERROR_MSG_PASSWORD_MASK"], isAscii ? keyAsciiLenghtLimit : keyLenghtLimit)),
                      variants: null
                     )
            { }
        }

        /// <summary>
        /// Валидация Bool значения
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private static bool BoolValidator(object? parameter, [NotNullWhen(false)] out string? error)
        {
            // Cleared first so that both success paths return with a null error.
            error = null;

            // A real bool is accepted as it is.
            if (parameter is bool boolresult)
                return true;

            // Any other value is checked through its text; null becomes an empty string, which
            // bool.TryParse rejects.
            var strvalue = (parameter?.ToString() ?? string.Empty);

            // bool.TryParse accepts "true" or "False" in any letter case and with surrounding
            // whitespace; "1", "yes" and "" fail.
            if (bool.TryParse(strvalue, out var result))
                return true;

            // This message is fixed English text, not a resource lookup.
            error = $"Boolean value required";
            return false;
        }
        #endregion
        /// <summary>
        /// Wraps NotValidate as a Validator delegate instance.
        /// </summary>
        private static Validator emptyValidator = new Validator(NotValidate);
        /// <summary>
        /// Валидатор без проверки
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private static bool NotValidate (object? parameter, [NotNullWhen(false)] out string? error)
        {
            // Always succeeds with no error, whatever the parameter is.
            error = null;
            return true;
        }

        /// <summary>
        /// Typical Validator for the various Min and Max values
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <param name="errorMessageProvider">Custom error message</param>
        /// <returns>Validator</returns>
        private static Validator MinMaxValidator(int? min, int? max, Func<string> errorMessageProvider)
        => new Validator((object? o, [NotNullWhen(false)] out string? err) =>
                        {
                            // Starts with no error; every failure sets it from
                            // errorMessageProvider before jumping to the shared exit.
                            err = null;

                            // A null value passes only when both bounds are null. Every call in
                            // this file passes both bounds, so a null instead reaches
                            // int.TryParse(null), fails, and produces the error.
                            if (o == null && min == null && max == null)
                                return true;

                            // Receives the parsed number; it is read only after a successful cast
                            // or parse.
                            var result = 0;

                            // Only a boxed int is used directly. A uint, ushort or string goes
                            // through ToString and int.TryParse, so (uint)48 becomes "48" and then
                            // 48, while a uint above int.MaxValue fails to parse and reports the
                            // error.
                            if (o is int i)
                                result = i;
                            else if (!int.TryParse(o?.ToString(), out result))
                            {
                                err = errorMessageProvider();
                                goto error;
                            }

                            // A null bound skips its check; for the client address, -1 falls below
                            // 0 and is rejected.
                            if (min != null && result < min)
                            {
                                err = errorMessageProvider();
                                goto error;
                            }

                            // Upper bound is inclusive: 0x3FFF passes the server address check and
                            // 0x4000 fails it.
                            if (max != null && result > max)
                            {
                                err = errorMessageProvider();
                                goto error;
                            }

                            return true;

                        // Shared exit for all three failures; the error text was set before each
                        // jump.
                        error:
                            return false;
                        });

        /// <summary>
        /// Typical Validator for the various Min and Max values
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <param name="errorMessageProvider">Custom error message</param>
        /// <returns>Validator</returns>
        private static Validator LenghtLimitValidator(int? min, int? max, Func<string> errorMessageProvider)
        => new Validator((object? o, [NotNullWhen(false)] out string? err) =>
                        {
                            // Starts with no error; only the length failure sets it.
                            err = null;

                            // A null value passes only when both bounds are null.
                            if (o == null && min == null && max == null)
                                return true;

                            // Any value that is not a string, including null, is measured as an
                            // empty string of length 0.
                            var value = string.Empty;

                            if (o is string svalue)
                                value = svalue;

                            // A null bound makes its comparison false and so skips that check.
                            // With min 2 and max 5, "abc" passes while "a" and "abcdef" fail.
                            if (value.Length > max || value.Length < min)
                            {
                                err = errorMessageProvider();
                                goto error;
                            }

                            // Only the length is checked; the characters are not examined.
                            return true;

                        error:
                            return false;
                        });

        /// <summary>
        /// Typical Validator for the various Min and Max ascii values and length
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <param name="isAscii"></param>
        /// <param name="errorMessageProvider">Custom error message</param>
        /// <returns>Validator</returns>
        private static Validator KeyValidator(int? min, int? max, bool isAscii, Func<string> errorMessageProvider)
                            => new Validator((object? o, [NotNullWhen(false)] out string? err) =>
                                            {
                                                // Starts with no error; both failures set it from
                                                // errorMessageProvider.
                                                err = null;

                                                // KeySettings always passes both limits, so a null
                                                // key is not accepted here; it is measured as length
                                                // 0 and fails the length check.
                                                if (o == null && min == null && max == null)
                                                    return true;

                                                // A value that is not a string counts as an empty
                                                // string, so in key validation it always fails the
                                                // length check.
                                                var value = string.Empty;

                                                if (o is string svalue)
                                                    value = svalue;

                                                // KeySettings passes the same number as min and max,
                                                // so the length must match exactly: in ASCII mode a
                                                // 16-character key passes while 15 or 17 characters
                                                // fail.
                                                if (value.Length > max || value.Length < min)
                                                {
                                                    err = errorMessageProvider();
                                                    goto error;
                                                }

                                                // Runs only in ASCII mode and only after the length
                                                // check has passed; the other mode has no character
                                                // check here.
                                                if(isAscii && !Utils.IsAsciiString(value))
                                                {
                                                    err = errorMessageProvider();
                                                    goto error;
                                                }

                                                return true;

                                            // Shared exit for length and ASCII failures.
                                            error:
                                                return false;
                                            });

        /// <summary>
        /// Typical Validator for the various Min and Max ascii values and length
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <param name="errorMessageProvider">Custom error message</param>
        /// <returns>Validator</returns>
        private static Validator NumberHesFormatValidator(int? min, int? max, Func<string> errorMessageProvider)
                       => new Validator((object? o, [NotNullWhen(false)] out string? err) =>
                       {
                           // Starts with no error; only the length check can set it.
                           err = null;

                           // A null value passes only when both bounds are null.
                           if (o == null && min == null && max == null)
                               return true;

                           // A value that is not a string is measured as an empty string.
                           var value = string.Empty;

                           if (o is string svalue)
                               value = svalue;

                           // Same length rule as LenghtLimitValidator: a null bound skips its
                           // check, and with min 1 and max 10 an empty string fails.
                           if (value.Length > max || value.Length < min)
                           {
                               err = errorMessageProvider();
                               goto error;
                           }

                           // Only the length is checked; the characters of the value are not
                           // examined.
                           return true;

                       error:
                           return false;
                       });
    }
}
