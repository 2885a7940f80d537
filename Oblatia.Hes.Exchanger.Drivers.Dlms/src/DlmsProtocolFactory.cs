/*
 * Turns a dictionary of setting names and texts into a DlmsProtocol. CreateProtocol first fills in
 * a missing or empty communication profile from the definitions in Global.Settings. It then runs
 * each DLMS_* key through CheckSetting. CheckSetting parses the supplied text with the
 * TypeDescriptor converter for the target type or, when the key is absent, converts the default
 * from Global.Settings. Failed keys are gathered so that one LibrarySettingsInvalid names them
 * all; otherwise the parsed values fill a DlmsAuthInfo handed with the runtime to the new
 * protocol. The caller's dictionary is changed along the way: the profile may be added and the
 * wait time is rewritten.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
    internal sealed class DlmsProtocolFactory : ProtocolFactory
    {
        /// <summary>
        /// Used for error and debug logging during validation and handed to every DlmsProtocol this
        /// factory creates.
        /// </summary>
        private Runtime _runtime;

        public DlmsProtocolFactory(Runtime runtime)
        {
            _runtime = runtime;
        }

        public override Protocol CreateProtocol(Dictionary<string, string> settings)
        {
            // A set, so each failed key appears once in the exception message.
            HashSet<string> invalidSettings = new HashSet<string>();

            // Looked up directly because the profile is filled in before parsing; a missing
            // definition or a null default yields an empty string.
            var communicationProfileDefaultSetting = GetDefaultSetting("DLMS_COMMUNICATION_PROFILE");
            var communicationProfileDefaultValue = communicationProfileDefaultSetting?.DefaultValue?.ToString() ?? string.Empty;
            // An empty profile is treated like a missing one, so both take the default, and the
            // result is written into the caller's dictionary.
            if (!settings.ContainsKey("DLMS_COMMUNICATION_PROFILE"))
            {
                settings.Add("DLMS_COMMUNICATION_PROFILE", communicationProfileDefaultValue);
            }
            else
            {
                if (settings["DLMS_COMMUNICATION_PROFILE"] == string.Empty)
                {
                    settings["DLMS_COMMUNICATION_PROFILE"] = communicationProfileDefaultValue;
                }
            }

            // The profile must convert to a non-null enum value; a null result, from a null
            // default or from text the nullable converter maps to null, is rejected.
            if (!CheckSetting(settings, "DLMS_COMMUNICATION_PROFILE", out Global.DLMSCommunicationProfile? communicationProfile) || communicationProfile is not { } communicationProfileValue)
            {
                invalidSettings.Add("DLMS_COMMUNICATION_PROFILE");
            }

            if (!CheckSetting(settings, "DLMS_AUTHENTICATION", out Authentication? authentication) || authentication is not { } authenticationValue)
            {
                invalidSettings.Add("DLMS_AUTHENTICATION");
            }

            if (!CheckSetting(settings, "DLMS_PASSWORD", out string? password) || password is not { } passwordValue)
            {
                invalidSettings.Add("DLMS_PASSWORD");
            }

            // Parsed as uint, so negative text such as -1 throws inside the converter and fails.
            // Values above int.MaxValue are also rejected: 3000000000 parses but fails the second
            // test. The server addresses and resend count below use the same pair of checks.
            if (!CheckSetting(settings, "DLMS_CLIENT_ADDRESS", out uint clientAddress) || clientAddress > int.MaxValue)
            {
                invalidSettings.Add("DLMS_CLIENT_ADDRESS");
            }

            if (!CheckSetting(settings, "DLMS_LOGICAL_SERVER", out uint logicalServer) || logicalServer > int.MaxValue)
            {
                invalidSettings.Add("DLMS_LOGICAL_SERVER");
            }

            if (!CheckSetting(settings, "DLMS_PHYSICAL_SERVER", out uint physicalServer) || physicalServer > int.MaxValue)
            {
                invalidSettings.Add("DLMS_PHYSICAL_SERVER");
            }

            if (!CheckSetting(settings, "DLMS_RESEND_COUNT", out uint resendCount) || resendCount > int.MaxValue)
            {
                invalidSettings.Add("DLMS_RESEND_COUNT");
            }

            // TimeSpan text such as 00:00:05 is 5 s, i.e. 5000 ms, and passes CheckTimeSpan;
            // 30.00:00:00 is 2,592,000,000 ms, above int.MaxValue, and is rejected.
            if (!CheckSetting(settings, "DLMS_WAIT_TIME", out TimeSpan waitTime) || !CheckTimeSpan(waitTime.TotalSeconds))
            {
                invalidSettings.Add("DLMS_WAIT_TIME");
            }

            // The range 0 to 65535 is enforced by the ushort converter, which throws on text
            // outside it.
            if (!CheckSetting(settings, "DLMS_MAX_SEND_PDU_SIZE", out ushort maxSendPduSize))
            {
                invalidSettings.Add("DLMS_MAX_SEND_PDU_SIZE");
            }

            if (!CheckSetting(settings, "DLMS_MAX_RECEIVE_PDU_SIZE", out ushort maxReceivePduSize))
            {
                invalidSettings.Add("DLMS_MAX_RECEIVE_PDU_SIZE");
            }

            if (!CheckSetting(settings, "DLMS_SERVER_ADDRESS_SIZE", out byte serverAddressSize))
            {
                invalidSettings.Add("DLMS_SERVER_ADDRESS_SIZE");
            }

            // Only conversion is checked, so a null key from a null default passes; the text is
            // turned into bytes when DlmsAuthInfo is built.
            if (!CheckSetting(settings, "DLMS_AUTHENTICATION_KEY", out string? authenticationKey))
            {
                invalidSettings.Add("DLMS_AUTHENTICATION_KEY");
            }

            if (!CheckSetting(settings, "DLMS_ENCRYPTION_KEY", out string? encriptionKey))
            {
                invalidSettings.Add("DLMS_ENCRYPTION_KEY");
            }

            if (!CheckSetting(settings, "DLMS_MASTER_KEY", out string? masterKey))
            {
                invalidSettings.Add("DLMS_MASTER_KEY");
            }

            // The text must name a Security member, compared case-insensitively. The parsed value
            // serves only as this check, and the original text is what gets stored.
            if (!CheckSetting(settings, "DLMS_SECURITY", out string? security) || security is not { } securityValue || !Enum.TryParse(securityValue, true, out Security security1))
            {
                invalidSettings.Add("DLMS_SECURITY");
            }

            // Exact, case-sensitive comparison with the name None; a match is replaced by the name
            // of SecurityPolicy.AuthenticationEncryption, so DlmsAuthInfo.Security never holds the
            // text None.
            if (security == Gurux.DLMS.Enums.Security.None.ToString())
            {
                security = SecurityPolicy.AuthenticationEncryption.ToString();
            }

            if (!CheckSetting(settings, "DLMS_USE_FRAME_SIZE", out bool useFrameSize))
            {
                invalidSettings.Add("DLMS_USE_FRAME_SIZE");
            }

            // Unlike the key settings above, these strings must also be non-null.
            if (!CheckSetting(settings, "DLMS_INVOCATION_COUNTER_LN", out string? invocationCounterLn) || invocationCounterLn == null)
            {
                invalidSettings.Add("DLMS_INVOCATION_COUNTER_LN");
            }

            if (!CheckSetting(settings, "DLMS_AUTHENTICATION_KEY_ASCII", out string? authenticationKeyAscii) || authenticationKeyAscii == null)
            {
                invalidSettings.Add("DLMS_AUTHENTICATION_KEY_ASCII");
            }

            if (!CheckSetting(settings, "DLMS_AUTHENTICATION_KEY_IS_ASCII", out bool authenticationKeyIsAscii))
            {
                invalidSettings.Add("DLMS_AUTHENTICATION_KEY_IS_ASCII");
            }

            if (!CheckSetting(settings, "DLMS_ENCRYPTION_KEY_ASCII", out string? encryptionKeyAscii) || encryptionKeyAscii == null)
            {
                invalidSettings.Add("DLMS_ENCRYPTION_KEY_ASCII");
            }

            if (!CheckSetting(settings, "DLMS_ENCRYPTION_KEY_IS_ASCII", out bool encryptionKeyIsAscii))
            {
                invalidSettings.Add("DLMS_ENCRYPTION_KEY_IS_ASCII");
            }

            if (!CheckSetting(settings, "DLMS_MASTER_KEY_ASCII", out string? masterKeyAscii) || masterKeyAscii == null)
            {
                invalidSettings.Add("DLMS_MASTER_KEY_ASCII");
            }

            if (!CheckSetting(settings, "DLMS_MASTER_KEY_IS_ASCII", out bool masterKeyIsAscii))
            {
                invalidSettings.Add("DLMS_MASTER_KEY_IS_ASCII");
            }

            if (!CheckSetting(settings, "DLMS_HEX", out bool hex))
            {
                invalidSettings.Add("DLMS_HEX");
            }

            // Reached only after every key is checked, so the message lists all failures at once.
            if (invalidSettings.Any())
            {
                throw new LibrarySettingsInvalid($"Настройки библиотеки некорректны: {string.Join(",", invalidSettings)}", "Dlms");
            }

            // Profile and authentication are known non-null here and are stored as their enum
            // names.
            DlmsAuthInfo dlmsAuthInfo = new DlmsAuthInfo
            {
                CommunicationProfile = communicationProfile?.ToString(),
                Authentication = authentication?.ToString(),
                Password = password,
                ClientAddress = clientAddress,
                LogicalServer = logicalServer,
                PhysicalServer = physicalServer,
                ResendCount = resendCount,
                WaitTime = waitTime,
                MaxReceivePduSize = maxReceivePduSize,
                MaxSendPduSize = maxSendPduSize,
                ServerAddressSize = serverAddressSize,
                AuthenticationKey = Utils.ConvertBytesStringToBytes(authenticationKey),
                EncriptionKey = Utils.ConvertBytesStringToBytes(encriptionKey),
                MasterKey = Utils.ConvertBytesStringToBytes(masterKey),
                Security = security,
                UseFrameSize = useFrameSize,
                InvocationCounterLn = invocationCounterLn,
                Hex = hex
            };

            // Writes the parsed wait time back in TimeSpan's default format, so the caller's
            // dictionary holds the effective value even when it came from the default.
            settings[SettingSymbols.DLMS_WAIT_TIME.ToString()] = waitTime.ToString();
            return new DlmsProtocol(_runtime, dlmsAuthInfo);
        }

        /// <summary>
        /// Returns false when the setting has no definition in Global.Settings or when its text or
        /// default cannot be converted to T. On true the value is in setValue, which is default(T)
        /// if the default is null.
        /// </summary>
        private bool CheckSetting<T>(Dictionary<string, string> settings, string setName, out T setValue)
        {
            setValue = default;
            // A key mapped to null is handled like an absent key and falls through to the default.
            if (settings.TryGetValue(setName, out var set) && set is not null)
            {
                // A supplied value is still rejected when the key has no definition in
                // Global.Settings.
                var setting = GetDefaultSetting(setName);
                if (setting is null)
                {
                    return false;
                }
                try
                {
                    // TypeDescriptor picks the converter for T, such as the enum, TimeSpan or
                    // nullable converter; a converter that cannot read strings falls through to
                    // the error below.
                    var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
                    if (converter != null && converter.CanConvertFrom(typeof(string)))
                    {
                        setValue = (T)converter.ConvertFrom(set)!;
                        return true;
                    }
                }
                catch
                {
                    //skip
                }
                _runtime.LogError($"Некорректная настройка {setName}, ожидается тип {setting.ValueType}");
                return false;
            }
            _runtime.LogDebug("Настройка " + setName + " отсутствует, будет использоваться настройка по умолчанию");
            var defSet = GetDefaultSetting(setName);
            if (defSet is null)
            {
                return false;
            }

            // A null default succeeds with default(T): null for strings and nullable enums, 0 for
            // numbers, false for bools.
            if (defSet.DefaultValue == null)
            {
                return true;
            }

            try
            {
                // Convert.ChangeType needs an IConvertible default, so a default of another type
                // ends in the catch and a false result. A nullable T converts to its underlying type.
                setValue = (T)Convert.ChangeType(defSet.DefaultValue, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
                return true;
            }
            catch
            {
                //skip
            }

            _runtime.LogError($"Некорректная настройка по умолчанию {setName}, ожидается тип {defSet.ValueType}");            
            return false;
        }

        /// <summary>
        /// Finds a setting definition by name in Global.Settings, logging an error and returning
        /// null when there is none.
        /// </summary>
        private Core.Setting? GetDefaultSetting(string setName)
        {
            if (Global.Settings.TryGetValue(setName, out var def))
            {
                return def;
            }

            _runtime.LogError("Настройка " + setName + " отсутствует и не найдена в настройках по умолчанию");
            return null;
        }

        /// <summary>
        /// Accepts a second count whose millisecond value lies strictly between -1 and
        /// int.MaxValue: -0.0005 s is -0.5 ms and passes, while -0.001 s is -1 ms and fails.
        /// </summary>
        internal static bool CheckTimeSpan(double sec)
        {
            return sec * 1000 < int.MaxValue && sec * 1000 > -1;
        }
    }
}
