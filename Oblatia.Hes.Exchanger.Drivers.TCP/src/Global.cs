/*
 * Holds the driver's shared static state: one string localizer over the project resources and a
 * table of the three channel settings, each tied to a validator defined here. Extension methods
 * format localized resource text with arguments and send it to the matching runtime log level. The
 * validators accept typed values or strings; a string is turned into the typed form and checked
 * again by a recursive call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using Oblatia.Hes.DALNOVO.Network.Abstractions;
using Oblatia.Hes.DALNOVO.Network.Sockets;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.Common;
using Oblatia.Hes.Exchanger.Drivers.TCP.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

internal static class Global
{
    internal static readonly StringLocalizer StringLocalizer;

    public static readonly IReadOnlyDictionary<string, Setting> LibrarySettings;

    static Global()
    {
        StringLocalizer = new StringLocalizer(Resources.ResourceManager, null);
        // Setting names are lambdas, so each read goes through the localizer and picks up later
        // culture changes.
        LibrarySettings = new Dictionary<string, Setting>
        {
            {
                "CHAN_TYPE_TCP_OP_IP_ADDRESS",
                new Setting(() => StringLocalizer["SettingIPAddress"], typeof(string), "192.168.2.1", ValidateIPAddress, null, true)
            },
            {
                "CHAN_TYPE_TCP_OP_IP_PORT",
                new Setting(() => StringLocalizer["SettingPort"], typeof(ushort), 5205, ValidatePort, null, true)
            },
            {
                "CHAN_TYPE_TCP_OP_USE_7E1",
                new Setting(() => StringLocalizer["SettingUse7E1"], typeof(bool), false, ValidateBool, null, false)
            }
        };
    }

    internal static void LogLocalizedError(
        this Runtime self,
        string messageKey,
        params ReadOnlySpan<object> args)
    {
        self.LogError(GetLocalized(messageKey, args));
    }

    internal static void LogLocalizedInfo(
        this Runtime self,
        string messageKey,
        params ReadOnlySpan<object> args)
    {
        self.LogInfo(GetLocalized(messageKey, args));
    }

    internal static void LogLocalizedWarn(
        this Runtime self,
        string messageKey,
        params ReadOnlySpan<object> args)
    {
        self.LogWarning(GetLocalized(messageKey, args));
    }

    internal static void LogLocalizedDebug(
        this Runtime self,
        string messageKey,
        params ReadOnlySpan<object> args)
    {
        self.LogDebug(GetLocalized(messageKey, args));
    }

    /// <summary>
    /// The text still passes through string.Format, so doubled braces in the resource collapse to
    /// single ones.
    /// </summary>
    public static string GetLocalized(string resourceName)
    {
        return string.Format(StringLocalizer[resourceName]);
    }

    public static string GetLocalized(string resourceName, params ReadOnlySpan<object> args)
    {
        return string.Format(StringLocalizer[resourceName], args);
    }

    /// <summary>
    /// Accepts ushort values from 1 to 65535, and anything else is parsed into a ushort and checked
    /// again. For example, an int 502 takes the default branch, parses to 502 and passes. A string
    /// "0" parses but fails the &gt;0 test. A string "70000" fails the string case's ushort parse,
    /// falls to the default branch, fails there too and gets the localized error, as null does.
    /// </summary>
    public static bool ValidatePort(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;

        if (o != null)
        {
            switch (o)
            {
                case ushort value:
                {
                    if (value > 0)
                        return true;
                    break;
                }
                case string { } stringValue when ushort.TryParse(stringValue, out var res):
                {
                    if (res > 0)
                        return ValidatePort(res, out error);
                    break;
                }
                default:
                {
                    if (ushort.TryParse(o.ToString(), out var res) && res > 0)
                        return ValidatePort(res, out error);
                    break;
                }
            }
        }

        error = StringLocalizer["InvalidPortMessage"];
        return false;
    }

    public static bool ValidateIPAddress(object? o, [NotNullWhen(false)] out string? error)
    {
        error = StringLocalizer["InvalidIPAddressMessage"];
        if (o != null)
        {
            if (o is IPAddress { } ip)
            {
                if (!ip.Equals(IPAddress.Any) && !ip.Equals(IPAddress.IPv6Any) && !ip.Equals(IPAddress.None))
                {
                    error = null;
                    return true;
                }
            }
            else if (o is string { } s)
            {
                // RemoveEmptyEntries drops empty parts, so doubled dots still count as four parts;
                // the whole string must also pass IPAddress.TryParse below.
                var parts = s.Split('.', StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length != 4)
                    return false;

                if (parts.Any(part => !byte.TryParse(part, out _)))
                    return false;

                if (IPAddress.TryParse(s, out var ip2))
                    return ValidateIPAddress(ip2, out error);
            }
        }

        error = StringLocalizer["InvalidIPAddressMessage"];
        return false;
    }

    /// <summary>
    /// Accepts a bool, or a string that bool.TryParse understands, such as "True" or "false".
    /// </summary>
    public static bool ValidateBool(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;

        return o is bool
               || (o is string s && bool.TryParse(s, out _));
    }
}
