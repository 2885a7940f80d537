/*
 * Defines the RS232 driver's settings as static Setting objects under LibrarySettings, each with a
 * localized name, value type, default and validator, and exposes them by symbol key in
 * Global.Settings. The validators accept a typed value or text, reparse text into the expected
 * type and recurse on it, and on failure set a localized error and return false. A background
 * thread polls the serial port list every second, keeps a sorted snapshot and raises an event so
 * each port name setting can react when ports appear or vanish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Threading;

using Oblatia.Hes.Exchanger.Core;

using static Oblatia.Hes.Exchanger.Core.ExportUtils;

namespace Oblatia.Hes.Exchanger.Drivers.RS232;
public class Global
{
    public static class LibrarySettings
    {
        public static readonly Setting COMPortName = new COMPortNameSetting();
        public static readonly Setting BaudRate = new BaudRateSetting();
        public static readonly Setting DataBits = new DataBitsSetting();
        public static readonly Setting Parity = new(
            nameGetter: () => StringLocalizer["Settings_Parity"],
            type: typeof(System.IO.Ports.Parity),
            defaultValue: System.IO.Ports.Parity.None,
            isValid: IsValidParity);
        public static readonly Setting StopBits = new StopBitsSetting();
        public static readonly Setting ReadTimeOut = new(
            nameGetter: () => StringLocalizer["Settings_ReadTimeOut"],
            type: typeof(uint),
            defaultValue: 256u,
            isValid: IsValidTimeout);
        public static readonly Setting WriteTimeOut = new(
            nameGetter: () => StringLocalizer["Settings_WriteTimeOut"],
            type: typeof(uint),
            defaultValue: 256u,
            isValid: IsValidTimeout);
        /// <summary>
        /// Any non-string value passes, including the int default 63 and null; a string must parse
        /// as a byte, so "200" passes and "300" fails. Unlike the others, its name comes straight
        /// from the resources class.
        /// </summary>
        public static readonly Setting ParityReplace = new(
            nameGetter: () => Properties.Resources.Settings_ParityReplace,
            type: typeof(byte),
            defaultValue: 63,
            isValid: (object o, [NotNullWhen(false)] out string? e) =>
            {
                e = null;
                bool valid = o is byte || o is not string s || byte.TryParse(s, out _);
                if (!valid) e = StringLocalizer["InvalidParityReplace"];
                return valid;
            });
        public static Setting UseAsync = new(
            nameGetter: () => StringLocalizer["Settings_UseAsync"],
            type: typeof(bool),
            defaultValue: true,
            isValid: BoolValidator);
    }

    /// <summary>
    /// The setting name getters are lambdas, so they read this localizer only when a name is
    /// requested, not while the settings are constructed.
    /// </summary>
    public static readonly ICEStringLocalizer StringLocalizer =new Core.StringLocalizer(Drivers.RS232.Properties.Resources .ResourceManager, (CultureInfo?)null);
    /// <summary>
    /// Reading this dictionary initializes LibrarySettings, which creates COMPortNameSetting and so
    /// starts the port polling thread.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, Setting> Settings = new Dictionary<string, Setting>
    {
        ["PortName"] = LibrarySettings.COMPortName,
        [nameof(LibrarySettings.BaudRate)] = LibrarySettings.BaudRate,
        [nameof(LibrarySettings.DataBits)] = LibrarySettings.DataBits,
        [nameof(LibrarySettings.Parity)] = LibrarySettings.Parity,
        [nameof(LibrarySettings.StopBits)] = LibrarySettings.StopBits,
        [nameof(LibrarySettings.ReadTimeOut)] = LibrarySettings.ReadTimeOut,
        [nameof(LibrarySettings.WriteTimeOut)] = LibrarySettings.WriteTimeOut,
        [nameof(LibrarySettings.ParityReplace)] = LibrarySettings.ParityReplace,
        [nameof(LibrarySettings.UseAsync)] = LibrarySettings.UseAsync,

    };

    private static bool BoolValidator(object parameter, [NotNullWhen(false)] out string? error)
    {
        error = null;
        // Null becomes an empty string, which bool.TryParse rejects, so null is invalid; the error
        // text is fixed English rather than localized.
        if (parameter is bool || bool.TryParse(parameter?.ToString() ?? "", out _)) return true;
        error = "Boolean value required";
        return false;
    }

    private static bool IsValidParity(object? o, [NotNullWhen(false)] out string? error) => ParseEnumValue<Parity>(o, out error, out _, () => Rs232ChannelLibrary.StringLocalizer["InvalidParityValue"]);

   /// <summary>
   /// The `(error = ...) != null &amp;&amp; false` form used here and below assigns the error
   /// message and evaluates to false in one expression. A value that parses as StopBits.None is
   /// still rejected.
   /// </summary>
   private static bool IsValidStopBits(object? o, [NotNullWhen(false)] out string? error)
    {
        if (ParseEnumValue<StopBits>(o, out error, out var stopBits, () => Rs232ChannelLibrary.StringLocalizer["InvalidStopBitsValue"]))
            return stopBits != StopBits.None ? true : (error = Rs232ChannelLibrary.StringLocalizer["InvalidStopBitsValue"]) != null && false;
        return (error = Rs232ChannelLibrary.StringLocalizer["InvalidStopBitsValue"]) != null && false;
    } 
    /// <summary>
    /// Only checks for a non-blank string; it does not compare against the ports currently
    /// detected.
    /// </summary>
    internal static bool IsValidPortName(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;
        if (o is string s && !string.IsNullOrWhiteSpace(s)) return true;
        error = Rs232ChannelLibrary.StringLocalizer["InvalidPortName"];
        return false;
    }
    private static bool IsValidBaudRate(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;
        if (o != null)
        {
            // Contains compares the boxed uint with Equals, so it matches only uint entries. An
            // int 9600 skips this line, is reformatted to "9600" on the next lines, parsed as uint
            // and rechecked here, and passes, while "9601" fails.
            if (o is uint u) return BaudRateSetting._baudRates.Contains(u) ? true : (error = Rs232ChannelLibrary.StringLocalizer["InvalidBaudRate"]) != null && false;
            if (o is string s && uint.TryParse(s, out u)) return IsValidBaudRate(u, out error);
            if (uint.TryParse($"{o}", out u)) return IsValidBaudRate(u, out error);
        }
        return (error = Rs232ChannelLibrary.StringLocalizer["InvalidBaudRate"]) != null && false;
    }
    private static bool IsValidTimeout(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;
        if (o != null)
        {
            // Zero is rejected: "0" parses but fails the u > 0 test and falls through to the
            // error, and text that does not parse also ends there.
            if (o is uint u  && u > 0) return true;
            if (o is string s && uint.TryParse(s, out u))
            {
                if (u > 0) return IsValidTimeout(u, out error);
            }
            else if (uint.TryParse($"{o}", out u) && u > 0) return IsValidTimeout(u, out error);
        }
        return (error = Rs232ChannelLibrary.StringLocalizer["InvalidTimeout"]) != null && false;
    }
    private static bool IsValidDataBits(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;
        if (o != null)
        {
            if (o is uint u)
            {
                // A uint other than 7 or 8 skips the reparse branches and reaches the error below.
                if (u == 7 || u == 8) return true;
            }
            else if (o is string s && uint.TryParse(s, out u)) return IsValidDataBits(u, out error);
            else if (uint.TryParse($"{o}", out u)) return IsValidDataBits(u, out error);
        }
        return (error = Rs232ChannelLibrary.StringLocalizer["InvalidDataBits"]) != null && false;
    }

    /// <summary>
    /// The static constructor fills the port snapshot and starts the polling thread before the
    /// first instance exists, so the first change event has no subscribers; later events are raised
    /// on the polling thread.
    /// </summary>
    private class COMPortNameSetting : Setting
    {
        /// <summary>
        /// Replaced with a new array on each change and never edited in place, so a reader holding
        /// an old reference still sees a complete list.
        /// </summary>
        private static string[] _availableComPorts = [];
        private static readonly Thread? _comPortStatusChecker;
        static COMPortNameSetting()
        {
            UpdateAvailablePortsList();
            // A background thread, so its endless loop does not keep the process alive.
            _comPortStatusChecker = new Thread(CheckPorts) { Name = "COMPortStatusChecker", Priority = ThreadPriority.BelowNormal, IsBackground = true };
            _comPortStatusChecker.Start();
        }
        /// <summary>
        /// Starts with an empty handler so raising it never finds a null delegate.
        /// </summary>
        private static event Action PortsChanged = static () => { };
        private static void CheckPorts(object? state)
        {
            while (true)
            {
                UpdateAvailablePortsList();
#pragma warning disable S6849 // Replace "Thread.Sleep" with "Task.Delay"
                Thread.Sleep(1000);
#pragma warning restore S6849 // Replace "Thread.Sleep" with "Task.Delay"
            }
        }
        private static void UpdateAvailablePortsList()
        {
            // The set drops duplicate names, and `?? []` turns a null result into an empty list.
            var temp = new HashSet<string>(SerialPort.GetPortNames() ?? []);
            string[] added = [.. temp.Where(_ => !_availableComPorts.Contains(_))];
            string[] removed = [.. _availableComPorts.Where(_ => !temp.Contains(_))];
            // The event fires only when the set changes. With a previous snapshot of COM1 and COM3
            // and a current list of COM3 and COM4, COM4 is added and COM1 removed, giving the new
            // snapshot COM3, COM4. Sorting is by string, so COM10 comes before COM2.
            if (added.Length != 0 || removed.Length != 0)
            {
                string[] sorted = [.. temp];
                Array.Sort(sorted);
                _availableComPorts = sorted;
                PortsChanged();
            }
        }

        /// <summary>
        /// The default is the first port in the current sorted snapshot, or COM1 when none are
        /// present.
        /// </summary>
        public COMPortNameSetting() : base(
            nameGetter: () => Rs232ChannelLibrary.StringLocalizer["Settings_PortName"],
            type: typeof(string),
            getDefaultValue: () => _availableComPorts.Length > 0 ? _availableComPorts[0] : "COM1",
            isValid: IsValidPortName,
            preventValidation: true)
        {
            PortsChanged += OnPortsChanged;
        }

        public override object[] Variants => _availableComPorts ?? [];
    }
    private class StopBitsSetting : Setting
    {
        public StopBitsSetting() : base(
            nameGetter: () => Rs232ChannelLibrary.StringLocalizer["Settings_StopBits"],
            type: typeof(StopBits),
            defaultValue: StopBits.One,
            isValid: IsValidStopBits)
        {
        }
        /// <summary>
        /// Lists every StopBits value except None, the one value IsValidStopBits rejects.
        /// </summary>
        private static readonly object[] _stopBits = [StopBits.One, StopBits.OnePointFive, StopBits.Two];
        public override object[] Variants => _stopBits;
    }

    private class BaudRateSetting : Setting
    {
        public BaudRateSetting() : base(
            nameGetter: () => Rs232ChannelLibrary.StringLocalizer["Settings_BaudRate"],
            type: typeof(uint),
            defaultValue: 9600u,
            isValid: IsValidBaudRate,
            preventValidation: true)
        {
        }
        /// <summary>
        /// Holds boxed uint values and is internal so IsValidBaudRate can check membership against
        /// the same list the form offers.
        /// </summary>
        internal static readonly object[] _baudRates = [110u, 300u, 600u, 1200u, 2400u, 4800u, 9600u, 14400u, 19200u, 38400u, 56000u, 57600u, 115200u, 128000u];
        public override object[] Variants => _baudRates;
    }

    private class DataBitsSetting : Setting
    {
        public DataBitsSetting() : base(
            nameGetter: () => Rs232ChannelLibrary.StringLocalizer["Settings_DataBits"],
            type: typeof(uint),
            defaultValue: 8u,
            isValid: IsValidDataBits)
        {
        }
        /// <summary>
        /// The same two values IsValidDataBits accepts.
        /// </summary>
        private static readonly object[] _variants = [7u, 8u];
        public override object[] Variants => _variants;
    }
}
