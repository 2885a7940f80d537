/*
 * Builds the DLMS driver's settings form from entries seeded with Global.Settings defaults, split
 * into common, HDLC and GMAC groups by ranges of SettingSymbols values. UpdateForm hides every
 * common and GMAC entry and the GMAC group, then shows entries again according to the
 * communication profile, specification type, client type, auth type and signature type. Along the
 * way it writes the client address, logical server, authentication mode and security policy. It
 * also keeps each hex and ASCII key pair in step through _CURRENT entries that hold the last value
 * seen. The constructor fills _fields before building groups, because CreateGroup reads it.
 */
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms;

using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Form for DLMS protocol driver settings.
/// </summary>
public class DlmsProtocolSettingsForm : SettingsForm
{
    // Groups
    private readonly SettingsGroup _groupCommon;
    /// <summary>
    /// UpdateForm changes only this group's visibility, from the communication profile, and never
    /// walks this group's own entry list, so its entries keep the flags set in the constructor
    /// unless they also belong to another group.
    /// </summary>
    private readonly SettingsGroup _groupHdlc;
    /// <summary>
    /// Hidden at the start of every UpdateForm and shown again only for High auth with the None or
    /// GMAC signature type; it also holds the _CURRENT copies that ShowHideAsciiFields compares
    /// against.
    /// </summary>
    private readonly SettingsGroup _groupGmac;

    /// <summary>
    /// Every form entry, keyed by the symbol's name, the same text as the entry's Symbol, which
    /// UpdateForm relies on when it rebuilds lookups from Symbol. Groups hold references to these
    /// same objects, so flag and value changes made through a group show up here too.
    /// </summary>
    private IReadOnlyDictionary<string, SettingFormDecryption> _fields;

    /// <summary>
    /// Each entry takes its definition from Global.Settings and starts with that definition's
    /// default as Value. Entries that set IsEnabled and IsVisible start shown; the rest keep the
    /// type's default flags until UpdateForm decides. Key entries are KeySettingFormDecryption,
    /// built with true for the _ASCII variants and false otherwise. Each _CURRENT entry reuses the
    /// definition of its non-current key, so both start equal and the first ShowHideAsciiFields
    /// pass finds nothing to copy.
    /// </summary>
    public DlmsProtocolSettingsForm() : base(null)
    {
        // Common settings
        _fields = new Dictionary<string, SettingFormDecryption>
        {
            {SettingSymbols.DLMS_WAIT_TIME.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_WAIT_TIME),
                Value = Global.Settings[SettingSymbols.DLMS_WAIT_TIME.ToString()].DefaultValue,
                Setting = Global.Settings[SettingSymbols.DLMS_WAIT_TIME.ToString()],
            }},
            {SettingSymbols.DLMS_RESEND_COUNT.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_RESEND_COUNT),
                Value = Global.Settings[SettingSymbols.DLMS_RESEND_COUNT.ToString()].DefaultValue,
                Setting = Global.Settings[SettingSymbols.DLMS_RESEND_COUNT.ToString()],
            }},
            {SettingSymbols.DLMS_COMMUNICATION_PROFILE.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_COMMUNICATION_PROFILE),
                Value = Global.Settings[SettingSymbols.DLMS_COMMUNICATION_PROFILE.ToString()].DefaultValue,
                Setting = Global.Settings[SettingSymbols.DLMS_COMMUNICATION_PROFILE.ToString()],
            }},
            {SettingSymbols.UX_DLMS_SPECIFICATION_TYPE.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.UX_DLMS_SPECIFICATION_TYPE),
                Value = Global.Settings[SettingSymbols.UX_DLMS_SPECIFICATION_TYPE.ToString()].DefaultValue,
                Setting = Global.Settings[SettingSymbols.UX_DLMS_SPECIFICATION_TYPE.ToString()],
            }},
            {SettingSymbols.UX_SPODES_CLIENT_TYPE.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.UX_SPODES_CLIENT_TYPE),
                Setting = Global.Settings[SettingSymbols.UX_SPODES_CLIENT_TYPE.ToString()],
                Value = Global.Settings[SettingSymbols.UX_SPODES_CLIENT_TYPE.ToString()].DefaultValue,
            }},
            {SettingSymbols.UX_DLMS_AUTH_TYPE.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.UX_DLMS_AUTH_TYPE),
                Setting = Global.Settings[SettingSymbols.UX_DLMS_AUTH_TYPE.ToString()],
                Value = Global.Settings[SettingSymbols.UX_DLMS_AUTH_TYPE.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_AUTHENTICATION.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION.ToString()].DefaultValue,
            }},
            {SettingSymbols.UX_DLMS_ECRYPTION_TYPE.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.UX_DLMS_ECRYPTION_TYPE),
                Setting = Global.Settings[SettingSymbols.UX_DLMS_ECRYPTION_TYPE.ToString()],
                Value = Global.Settings[SettingSymbols.UX_DLMS_ECRYPTION_TYPE.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_PASSWORD.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_PASSWORD),
                Setting = Global.Settings[SettingSymbols.DLMS_PASSWORD.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_PASSWORD.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_CLIENT_ADDRESS.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_CLIENT_ADDRESS),
                Setting = Global.Settings[SettingSymbols.DLMS_CLIENT_ADDRESS.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_CLIENT_ADDRESS.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_PHYSICAL_SERVER.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_PHYSICAL_SERVER),
                Setting = Global.Settings[SettingSymbols.DLMS_PHYSICAL_SERVER.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_PHYSICAL_SERVER.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_LOGICAL_SERVER.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_LOGICAL_SERVER),
                Setting = Global.Settings[SettingSymbols.DLMS_LOGICAL_SERVER.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_LOGICAL_SERVER.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_HEX.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_HEX),
                Setting = Global.Settings[SettingSymbols.DLMS_HEX.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_HEX.ToString()].DefaultValue
            }},
            // HDLC
            {SettingSymbols.DLMS_SERVER_ADDRESS_SIZE.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_SERVER_ADDRESS_SIZE),
                Setting = Global.Settings[SettingSymbols.DLMS_SERVER_ADDRESS_SIZE.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_SERVER_ADDRESS_SIZE.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MAX_SEND_PDU_SIZE.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_MAX_SEND_PDU_SIZE),
                Setting = Global.Settings[SettingSymbols.DLMS_MAX_SEND_PDU_SIZE.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MAX_SEND_PDU_SIZE.ToString()].DefaultValue
            }},
            {SettingSymbols.DLMS_MAX_RECEIVE_PDU_SIZE.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_MAX_RECEIVE_PDU_SIZE),
                Setting = Global.Settings[SettingSymbols.DLMS_MAX_RECEIVE_PDU_SIZE.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MAX_RECEIVE_PDU_SIZE.ToString()].DefaultValue
            }},
            {SettingSymbols.DLMS_USE_FRAME_SIZE.ToString(), new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = nameof(SettingSymbols.DLMS_USE_FRAME_SIZE),
                Setting = Global.Settings[SettingSymbols.DLMS_USE_FRAME_SIZE.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_USE_FRAME_SIZE.ToString()].DefaultValue
            }},
            // GMAC
            {SettingSymbols.DLMS_SECURITY.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_SECURITY),
                Setting = Global.Settings[SettingSymbols.DLMS_SECURITY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_SECURITY.ToString()].DefaultValue
            }},
            // LLS / HLS_GMAC
            {SettingSymbols.DLMS_AUTHENTICATION_KEY.ToString(), new KeySettingFormDecryption( false)
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION_KEY),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY.ToString()].DefaultValue
            }},
            {SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII.ToString(), new KeySettingFormDecryption(true)
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_ENCRYPTION_KEY.ToString(), new KeySettingFormDecryption( false)
            {
                Symbol = nameof(SettingSymbols.DLMS_ENCRYPTION_KEY),
                Setting = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII.ToString(), new KeySettingFormDecryption( true)
            {
                Symbol = nameof(SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII),
                Setting = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII),
                Setting = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MASTER_KEY.ToString(), new KeySettingFormDecryption( false)
            {
                Symbol = nameof(SettingSymbols.DLMS_MASTER_KEY),
                Setting = Global.Settings[SettingSymbols.DLMS_MASTER_KEY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MASTER_KEY.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MASTER_KEY_ASCII.ToString(), new KeySettingFormDecryption( true)
            {
                Symbol = nameof(SettingSymbols.DLMS_MASTER_KEY_ASCII),
                Setting = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MASTER_KEY_IS_ASCII.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_MASTER_KEY_IS_ASCII),
                Setting = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_IS_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_IS_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_INVOCATION_COUNTER_LN.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_INVOCATION_COUNTER_LN),
                Setting = Global.Settings[SettingSymbols.DLMS_INVOCATION_COUNTER_LN.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_INVOCATION_COUNTER_LN.ToString()].DefaultValue,
            }},
            // LLS / HLS_GMAC current
            {SettingSymbols.DLMS_AUTHENTICATION_KEY_CURRENT.ToString(), new KeySettingFormDecryption( false)
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION_KEY_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY.ToString()].DefaultValue
            }},
            {SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII_CURRENT.ToString(), new KeySettingFormDecryption(true)
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII_CURRENT.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_ENCRYPTION_KEY_CURRENT.ToString(), new KeySettingFormDecryption( false)
            {
                Symbol = nameof(SettingSymbols.DLMS_ENCRYPTION_KEY_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII_CURRENT.ToString(), new KeySettingFormDecryption( true)
            {
                Symbol = nameof(SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII_CURRENT.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MASTER_KEY_CURRENT.ToString(), new KeySettingFormDecryption( false)
            {
                Symbol = nameof(SettingSymbols.DLMS_MASTER_KEY_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_MASTER_KEY.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MASTER_KEY.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MASTER_KEY_ASCII_CURRENT.ToString(), new KeySettingFormDecryption( true)
            {
                Symbol = nameof(SettingSymbols.DLMS_MASTER_KEY_ASCII_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_ASCII.ToString()].DefaultValue,
            }},
            {SettingSymbols.DLMS_MASTER_KEY_IS_ASCII_CURRENT.ToString(), new SettingFormDecryption
            {
                Symbol = nameof(SettingSymbols.DLMS_MASTER_KEY_IS_ASCII_CURRENT),
                Setting = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_IS_ASCII.ToString()],
                Value = Global.Settings[SettingSymbols.DLMS_MASTER_KEY_IS_ASCII.ToString()].DefaultValue,
            }},
        };
        // CreateGroup selects by enum range, so this group gets every symbol whose SettingSymbols
        // value lies from DLMS_WAIT_TIME to DLMS_HEX inclusive. UpdateForm looks up the client,
        // server, password and authentication entries in this group, so those symbols must stay
        // inside this range.
        _groupCommon = CreateGroup(
            "Settings_Pages_Common",
            SettingSymbols.DLMS_WAIT_TIME,
            SettingSymbols.DLMS_HEX);

        // Whether DLMS_SERVER_ADDRESS_SIZE belongs here depends on its enum value relative to this
        // range, not on its place under the HDLC heading above.
        _groupHdlc = CreateGroup(
            "Settings_Pages_HDLC",
            SettingSymbols.DLMS_MAX_SEND_PDU_SIZE,
            SettingSymbols.DLMS_USE_FRAME_SIZE);

        // This range must cover the security policy, the invocation counter, every key entry and
        // its _ASCII, _IS_ASCII and _CURRENT variants, because UpdateForm indexes all of them in
        // this group and throws KeyNotFoundException for any that fall outside.
        _groupGmac = CreateGroup(
            "Settings_Pages_GMAC",
            SettingSymbols.UX_DLMS_ECRYPTION_TYPE,
            SettingSymbols.DLMS_MASTER_KEY_IS_ASCII_CURRENT);

        Groups = new List<SettingsGroup>(3) { _groupCommon, _groupHdlc, _groupGmac };
    }

    /// <summary>
    /// Update form.
    /// </summary>
    public override void UpdateForm()
    {
        // Lookups by Symbol over the common and GMAC groups only; ToDictionary throws if two
        // entries in one group share a Symbol, and HDLC entries are not indexed.
        var settingsMapCommon = _groupCommon.Decryptions.ToDictionary(x => x.Symbol, x => x);
        // Holds the GMAC group's entries; every key and security lookup below goes through this
        // map.
        var settingsMapG3 = _groupGmac.Decryptions.ToDictionary(x => x.Symbol, x => x);

        // For one key family, shows either the hex or the ASCII entry according to the _IS_ASCII
        // flag. It then compares each entry with its _CURRENT copy to find which side changed and
        // copies that value to the other side. keyType must be a symbol name whose _ASCII,
        // _IS_ASCII, _CURRENT, _ASCII_CURRENT and _IS_ASCII_CURRENT variants all exist in the GMAC
        // group, or the lookups throw.
        void ShowHideAsciiFields(string keyType)
        {
            var fieldDef = settingsMapG3[keyType];
            var fieldAscii = settingsMapG3[keyType + "_ASCII"];
            var fieldIsAscii = settingsMapG3[keyType + "_IS_ASCII"];
            var fieldCurrent = settingsMapG3[keyType + "_CURRENT"];
            var fieldAsciiCurrent = settingsMapG3[keyType + "_ASCII_CURRENT"];
            var fieldIsAsciiCurrent = settingsMapG3[keyType + "_IS_ASCII_CURRENT"];

            // If either entry of the pair is not a key entry, the method returns before touching
            // visibility, so both stay hidden from the reset in UpdateForm.
            if (fieldDef is not KeySettingFormDecryption defKeyField) return;
            if (fieldAscii is not KeySettingFormDecryption asciiKeyField) return;

            // Convert.ToBoolean gives false for null, so a missing flag means hex mode; a string
            // that is not a boolean literal throws FormatException.
            var isAscii = Convert.ToBoolean(fieldIsAscii.Value);
            if (isAscii)
            {
                Show(fieldAscii); Hide(fieldDef);
            }
            else { Show(fieldDef); Hide(fieldAscii); }

            // Syncing runs only when both the entry and its _CURRENT copy hold values, and the
            // comparison is on ToString text, so 5 and "5" count as equal. On a difference the
            // copy takes the new value, and in hex mode the ASCII entry is set from it, preferring
            // ValueBytesString over the raw Value text.
            if (fieldDef.Value != null && fieldCurrent.Value != null)
            {
                if (!string.Equals(fieldDef.Value?.ToString(), fieldCurrent.Value?.ToString()))
                {
                    fieldCurrent.Value = fieldDef.Value;
                    // Only the shown side is copied across; in ASCII mode a change found on the
                    // hidden hex entry just refreshes its copy.
                    if (!isAscii)
                    {
                        Show(fieldDef); Hide(fieldAscii);
                        asciiKeyField.SetNewValue(defKeyField.ValueBytesString ?? defKeyField.Value?.ToString());
                    }
                }
            }

            // Same check for the ASCII side. In hex mode, if the SetNewValue call above changed
            // the ASCII value, this block only refreshes the ASCII copy; the isAscii test keeps it
            // from writing back to the hex entry.
            if (fieldAscii.Value != null && fieldAsciiCurrent.Value != null)
            {
                if (!string.Equals(fieldAscii.Value?.ToString(), fieldAsciiCurrent.Value?.ToString()))
                {
                    fieldAsciiCurrent.Value = fieldAscii.Value;
                    if (isAscii)
                    {
                        Show(fieldAscii); Hide(fieldDef);
                        // The null check above guarantees the ASCII value passed here is not null.
                        defKeyField.SetNewValue(asciiKeyField.Value?.ToString());
                    }
                }
            }
        }

        // Show makes an entry visible and editable, Disable visible but read-only, Hide invisible
        // and read-only; a later call overrides an earlier one, which UpdateForm relies on by
        // hiding everything first.
        void Show(SettingFormDecryption? f)
        {
            f.IsVisible = true;
            f.IsEnabled = true;
        }

        void Disable(SettingFormDecryption? f)
        {
            f.IsVisible = true;
            f.IsEnabled = false;
        }

        void Hide(SettingFormDecryption? f)
        {
            f.IsEnabled = false;
            f.IsVisible = false;
        }

        // Group visibility is separate from entry flags. With High auth and a signature type other
        // than None or GMAC, the signature-type entry stays marked visible and read-only while the
        // GMAC group is hidden.
        void ShowGroup(SettingsGroup group)
        {
            group.IsVisible = true;
        }

        void HideGroup(SettingsGroup group)
        {
            group.IsVisible = false;
        }

        // First hide all fields, then show visible and enabled.
        foreach (var field in settingsMapCommon.Values) Hide(field);
        // Resetting the common and GMAC entries and the GMAC group makes each call start from the
        // same state. The branches below only show what applies, and anything they do not show
        // stays hidden.
        HideGroup(_groupGmac);
        foreach (var fieldG3 in settingsMapG3.Values) Hide(fieldG3);

        // Wait time, resend count, profile and specification type are shown in every case.
        Show(settingsMapCommon[SettingSymbols.DLMS_WAIT_TIME.ToString()]);
        Show(settingsMapCommon[SettingSymbols.DLMS_RESEND_COUNT.ToString()]);
        var communicationProfileSetting = settingsMapCommon[SettingSymbols.DLMS_COMMUNICATION_PROFILE.ToString()];
        Show(communicationProfileSetting);

        var specificationType = settingsMapCommon[SettingSymbols.UX_DLMS_SPECIFICATION_TYPE.ToString()];
        Show(specificationType);

        // The client type stays hidden unless the SPODES branch shows it.
        var presetMeterType = settingsMapCommon[SettingSymbols.UX_SPODES_CLIENT_TYPE.ToString()];

        var uxauth_type = settingsMapCommon[SettingSymbols.UX_DLMS_AUTH_TYPE.ToString()];
        // Starts read-only. The SPODES branch hides it and derives its value from the client type,
        // and the other branch makes it editable; if the specification type does not parse, it
        // stays read-only.
        Disable(uxauth_type);

        // Never shown by this method; it is only written below with the Gurux Authentication value
        // that matches the chosen auth type.
        var auth_type = settingsMapCommon[SettingSymbols.DLMS_AUTHENTICATION.ToString()];
        // Hidden below and never shown again here, whatever branch runs.
        var dlms_pass = settingsMapCommon[SettingSymbols.DLMS_PASSWORD.ToString()];

        // Signature type
        var uxsignature_type = settingsMapG3[SettingSymbols.UX_DLMS_ECRYPTION_TYPE.ToString()];
        // Read-only by default; only the High auth branches make it editable, and None or Low hide
        // it.
        Disable(uxsignature_type);

        // LLS and HLS-GMAC
        var authkey = settingsMapG3[SettingSymbols.DLMS_AUTHENTICATION_KEY.ToString()] as KeySettingFormDecryption;
        // These key locals are only passed to Hide; showing key entries is left to
        // ShowHideAsciiFields.
        var authkeyascii = settingsMapG3[SettingSymbols.DLMS_AUTHENTICATION_KEY_ASCII.ToString()] as KeySettingFormDecryption;
        var authkeyisascii = settingsMapG3[SettingSymbols.DLMS_AUTHENTICATION_KEY_IS_ASCII.ToString()];
        var bckeypass = settingsMapG3[SettingSymbols.DLMS_ENCRYPTION_KEY.ToString()] as KeySettingFormDecryption;
        var bckeyasciipass = settingsMapG3[SettingSymbols.DLMS_ENCRYPTION_KEY_ASCII.ToString()] as KeySettingFormDecryption;
        var bckeyisasciipass = settingsMapG3[SettingSymbols.DLMS_ENCRYPTION_KEY_IS_ASCII.ToString()];
        var masterkeypass = settingsMapG3[SettingSymbols.DLMS_MASTER_KEY.ToString()] as KeySettingFormDecryption;
        var masterkeyasciipass = settingsMapG3[SettingSymbols.DLMS_MASTER_KEY_ASCII.ToString()] as KeySettingFormDecryption;
        var masterkeyisasciipass = settingsMapG3[SettingSymbols.DLMS_MASTER_KEY_IS_ASCII.ToString()];
        // Shown, and its value defaulted or normalised, only for High auth with GMAC.
        var securitypolicy = settingsMapG3[SettingSymbols.DLMS_SECURITY.ToString()];

        // This method never shows the physical server entry; it only sets its display format.
        var physicalServerAddress = settingsMapCommon[SettingSymbols.DLMS_PHYSICAL_SERVER.ToString()];
        var dlms_client = settingsMapCommon[SettingSymbols.DLMS_CLIENT_ADDRESS.ToString()];
        // The client address starts read-only and only the non-SPODES branch makes it editable;
        // the logical server stays hidden unless that branch shows it.
        Disable(dlms_client);
        var dlms_server = settingsMapCommon[SettingSymbols.DLMS_LOGICAL_SERVER.ToString()];
        Disable(dlms_client);

        // Shown only for High auth with GMAC under the Other specification.
        var invocation_counter = settingsMapG3[SettingSymbols.DLMS_INVOCATION_COUNTER_LN.ToString()];

        // Always shown; it sets how the client, physical server and logical server addresses are
        // formatted.
        var hexView = settingsMapCommon[SettingSymbols.DLMS_HEX.ToString()];
        Show(hexView);
        Hide(dlms_pass);

        // Only a boxed bool true selects hex; a string "true" or null takes the else branch. With
        // the .NET numeric format "X" the value 16 is written as 10, while null leaves the default
        // decimal formatting.
        if (hexView.Value is bool it && it)
        {
            dlms_client.ValueFormat = "X";
            physicalServerAddress.ValueFormat = "X";
            dlms_server.ValueFormat = "X";
        }
        else
        {
            dlms_client.ValueFormat = null;
            physicalServerAddress.ValueFormat = null;
            dlms_server.ValueFormat = null;
        } // if

        // Only a parsed profile changes the HDLC group: HDLC shows it and WRAPPER hides it. Any
        // other value or a failed parse keeps its current visibility, which is visible right after
        // construction.
        if (ExportUtils.ParseEnumValue<Global.DLMSCommunicationProfile>(communicationProfileSetting.Value, out var sValue, out var communicationProfile, () => ""))
        {
            switch (communicationProfile)
            {
                case Global.DLMSCommunicationProfile.HDLC:
                    ShowGroup(_groupHdlc);
                    break;
                case Global.DLMSCommunicationProfile.WRAPPER:
                    HideGroup(_groupHdlc);
                    break;
            }
        }

        // If this does not parse, neither branch runs: the client type and logical server stay
        // hidden, and the client address and auth type stay read-only.
        if (ExportUtils.ParseEnumValue<Global.DLMSSpecification>(specificationType.Value, out sValue, out var dlmsSpecificationType, () => ""))
        {
            // Any parsed value other than SPODES takes the else branch, not only Other.
            if (dlmsSpecificationType == Global.DLMSSpecification.SPODES)
            {
                // SPODES fixes the logical server address to 1 on every update, overwriting any
                // earlier value, while the entry stays hidden.
                dlms_server.Value = 1;

                // In SPODES the client type takes the place of the auth type entry; the hidden
                // auth type and the read-only client address are derived from it.
                Show(presetMeterType);
                Hide(uxauth_type);
                Disable(dlms_client);

                // All
                if (ExportUtils.ParseEnumValue<Global.SPODESClientType>(presetMeterType.Value, out sValue, out var meterType, () => ""))
                {
                    // Each client type sets the client address and the auth type together: Public
                    // gives 16 with None, Reader 32 with Low, Configurator 48 with High. These
                    // then drive the auth switch below, so Configurator leads to the High branch.
                    // An unknown value or a failed parse leaves both unchanged.
                    switch (meterType)
                    {
                        // public
                        case Global.SPODESClientType.Public:
                            dlms_client.Value = 16;
                            uxauth_type.Value = Global.DlmsAuthType.None;
                            break;
                        // reader
                        case Global.SPODESClientType.Reader:
                            dlms_client.Value = 32;
                            uxauth_type.Value = Global.DlmsAuthType.Low;
                            break;
                        // configurator
                        case Global.SPODESClientType.Configurator:
                            dlms_client.Value = 48;
                            uxauth_type.Value = Global.DlmsAuthType.High;
                            break;
                    }
                }
            }
            else // Other
            {
                // Outside SPODES the addresses and the auth type become editable and keep whatever
                // values they hold, and the client type is hidden.
                Show(dlms_client);
                Show(dlms_server);
                // Auth Type
                Show(uxauth_type);
                Hide(presetMeterType);
            }
        }

        // Auth Type
        if (ExportUtils.ParseEnumValue<Global.DlmsAuthType>(uxauth_type.Value, out sValue, out var uxAuthType, () => ""))
        {
            // Both the auth type and the signature type must parse. Otherwise no branch runs,
            // DLMS_AUTHENTICATION keeps its previous value and the GMAC group stays hidden, even
            // for None or Low auth.
            if (ExportUtils.ParseEnumValue<Global.DlmsEncryptionType>(uxsignature_type.Value, out sValue, out var uxEcryptionType, () => ""))
            {
                // Signature type
                switch (uxAuthType)
                {
                    // High auth shows the GMAC group and sets DLMS_AUTHENTICATION only for the
                    // None and GMAC signature types; any other signature type leaves both
                    // untouched.
                    case Global.DlmsAuthType.High: // HLS
                        switch (uxEcryptionType)
                        {
                            // Plain HLS shows only the master key family, as hex or ASCII per its
                            // flag, and the editable signature type; the authentication key,
                            // encryption key and invocation counter stay hidden.
                            case Global.DlmsEncryptionType.None:
                                ShowGroup(_groupGmac);

                                // Has MASTER_KEY
                                Show(masterkeyisasciipass); ShowHideAsciiFields("DLMS_MASTER_KEY");

                                // LLS / HLS_GMAC
                                Hide(authkey); Hide(authkeyascii); Hide(authkeyisascii);
                                // Account_Key
                                Hide(bckeypass); Hide(bckeyasciipass); Hide(bckeyisasciipass);
                                // Invocation_Counter_LN
                                Hide(invocation_counter);
                                // Signature type
                                Show(uxsignature_type);

                                auth_type.Value = Gurux.DLMS.Enums.Authentication.High;
                                break;
                            // HLS with GMAC shows the master, authentication and encryption key
                            // families, each through its _IS_ASCII flag and ShowHideAsciiFields,
                            // plus the security policy.
                            case Global.DlmsEncryptionType.GMAC:
                                ShowGroup(_groupGmac);

                                // Has MASTER_KEY
                                Show(masterkeyisasciipass); ShowHideAsciiFields("DLMS_MASTER_KEY");

                                // LLS / HLS_GMAC
                                Show(authkeyisascii);
                                ShowHideAsciiFields("DLMS_AUTHENTICATION_KEY");
                                // Account_Key
                                Show(bckeyisasciipass);
                                ShowHideAsciiFields("DLMS_ENCRYPTION_KEY");

                                // Policy
                                Show(securitypolicy);

                                // Signature type
                                Show(uxsignature_type);
                                // Invocation_Counter_LN
                                if (dlmsSpecificationType == Global.DLMSSpecification.Other)
                                {
                                    Show(invocation_counter);
                                }

                                auth_type.Value = Gurux.DLMS.Enums.Authentication.HighGMAC;
                                // A null policy defaults to SecurityPolicy.Authentication. A value
                                // that parses is written back as the SecurityPolicy enum value,
                                // and one that does not parse is left as it is.
                                if (securitypolicy.Value is null)
                                {
                                    securitypolicy.Value = SecurityPolicy.Authentication;
                                }
                                else if (ExportUtils.ParseEnumValue<SecurityPolicy>(securitypolicy.Value, out sValue, out var securityPolicy, () => ""))
                                {
                                    securitypolicy.Value = securityPolicy;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // None and Low hide the same master, authentication and encryption key
                    // entries, signature type and invocation counter, and differ only in the
                    // authentication value written. The GMAC group stays hidden from the reset
                    // above.
                    case Global.DlmsAuthType.None: // None
                        // HLS
                        Hide(masterkeypass); Hide(masterkeyasciipass); Hide(masterkeyisasciipass);
                        Hide(uxsignature_type);

                        // LLS / HLS_GMAC
                        Hide(authkey); Hide(authkeyascii); Hide(authkeyisascii);
                        Hide(bckeypass); Hide(bckeyasciipass); Hide(bckeyisasciipass);
                        // Invocation_Counter_LN
                        Hide(invocation_counter);

                        Hide(uxsignature_type);

                        auth_type.Value = Gurux.DLMS.Enums.Authentication.None;
                        break;
                    case Global.DlmsAuthType.Low: // LLS
                        // HLS
                        Hide(masterkeypass); Hide(masterkeyasciipass); Hide(masterkeyisasciipass);
                        Hide(uxsignature_type);

                        // LLS / HLS_GMAC
                        Hide(authkey); Hide(authkeyascii); Hide(authkeyisascii);
                        Hide(bckeypass); Hide(bckeyasciipass); Hide(bckeyisasciipass);
                        // Invocation_Counter_LN
                        Hide(invocation_counter);
                        // Signature type
                        Hide(uxsignature_type);
                        auth_type.Value = Gurux.DLMS.Enums.Authentication.Low;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Builds a group whose caption is localized each time Name is invoked. Its entries are those
    /// in _fields whose key names a SettingSymbols value from start to end inclusive, in the order
    /// _fields enumerates them; a symbol in range with no entry is simply absent. _fields must
    /// already be assigned.
    /// </summary>
    private SettingsGroup CreateGroup(string captionResource, SettingSymbols start, SettingSymbols end)
    {
        return new SettingsGroup
        {
            Name = () => Global.GetLocalized(captionResource),
            IsVisible = true,
            Decryptions = _fields.Where(w =>
            {
                // CompareTo and the < operator both compare underlying enum values, so the test is
                // start <= c <= end: with start 10 and end 12, the values 10, 11 and 12 match.
                return Enum.GetValues<SettingSymbols>().Where(c => c.CompareTo(end) <= 0 && !(c < start)).Select(s => s.ToString()).ToList().Contains(w.Key);
            }).Select(s => s.Value).ToList(),
        };
    }
}
