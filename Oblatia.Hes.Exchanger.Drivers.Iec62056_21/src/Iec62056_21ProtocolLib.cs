/*
 * Registers the IEC 62056-21 driver with the host. It reports itself as a client-only protocol
 * without sessions or push and exposes a localized name and description. It also declares five
 * settings with their defaults and validators, and hands out the settings form and a protocol
 * factory. The factory receives whatever Runtime holds when GetProtocolFactory is called. Settings
 * builds a new dictionary with new Setting objects on every read, and Form reads it again, so each
 * form starts from fresh defaults.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    /// <summary>
    /// Firstgeneratrion TCP/IP protocol
    /// With support session
    /// </summary>
    public sealed class Iec62056_21ProtocolLib : IProtocolLibrary, IRuntimeRequiredLibrary
    {
        /// <summary>
        /// Shared by every label and validation message below; SetCulture forwards the culture to
        /// this single instance, so it affects every string read through it.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = new StringLocalizer(Properties.Resources.ResourceManager);
        public Runtime Runtime { get; set; }

        public bool IsSessionBasedProtocol => false;

        public bool IsServerProtocol => false;

        public bool IsPushSupported => false;

        public bool IsClientProtocol => true;

        public string Symbol => "PROTO_IEC_62056_21";

        /// <summary>
        /// Looked up on each read, so the name follows the culture last set.
        /// </summary>
        public string Name => StringLocalizer["LibName"];

        public string Description => StringLocalizer["LibDescription"];

        public byte[] LibraryIcon => null;

        public string TagDesc => "IEC-62056";

        public CeVersion Version => new CeVersion(1, 0, 0);

        /// <summary>
        /// The keys here must match the ones Iec6205621SettingsForm looks up by name.
        /// </summary>
        public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>()
        {
            ["IEC_TIMEOUT_ANSWER"]      =  new IecWaitTimeSettings(),
            ["IEC_RESEND_COUNT"]        = new IecResendCountSettings(),
            ["IEC_ADDRESS_DEVICE"]      = new IecAddressDeviceSettigns(),
            ["IEC_PASSWORD_DEVICE"]     = new IecPasswordDeviceSettigns(),
            ["IEC_USE_HASH_PASSWORD"]   = new IecUseHashPasswordSettigns(),
        };

        public SettingsForm Form => new Iec6205621SettingsForm(Settings);

        public ProtocolFactory GetProtocolFactory()
            => new Iec62056_21ProtocolFactory(Runtime);

        public void SetCulture(CultureInfo cultureInfo) => StringLocalizer.SetCulture(cultureInfo);

        public string GetString(string key) => StringLocalizer[key];

        internal class IecWaitTimeSettings : Setting
        {
            /// <summary>
            /// The default wait is 15 seconds.
            /// </summary>
            public IecWaitTimeSettings() : base(
                () => StringLocalizer["SettingsWaitTime"],
                typeof(TimeSpan),
                TimeSpan.FromSeconds(15),
                Validate
            )
            { }

            /// <summary>
            /// Accepts a TimeSpan directly, or a string TimeSpan.TryParse understands, such as
            /// "00:00:30". Anything else, including null, fails with the localized waiting error.
            /// </summary>
            private static bool Validate(object parameter, [NotNullWhen(false)] out string error)
            {
                error = null;

                if (parameter is TimeSpan)
                    return true;

                var str = parameter as string;

                if (str != null && TimeSpan.TryParse(str, out _))
                    return true;

                error = StringLocalizer["ErrorValidationWaiting"];
                return false;
            }

        }

        internal class IecResendCountSettings : Setting
        {
            /// <summary>
            /// The resend count defaults to 0 and accepts whole numbers from 0 to 10 inclusive.
            /// </summary>
            public IecResendCountSettings() : base(
                () => StringLocalizer["SettingsResendCount"],
                typeof(uint),
                (uint)0,
                MinMaxValidator(0, 10, () => StringLocalizer["ErrorValidationNumberRequest"]),
                null,
                false
            )
            { }


        }

        internal class IecAddressDeviceSettigns : Setting
        {
            /// <summary>
            /// The device address is held as a uint from 0 to 99, with a default of 0.
            /// </summary>
            public IecAddressDeviceSettigns() : base(
                () => StringLocalizer["SettingsAddressDevice"],
                typeof(uint),
                (uint)0,
                MinMaxValidator(0, 99, () => StringLocalizer["ErrorValidationNumberRequest"]),
                null,
                false
            )
            { }
        }

        /// <summary>
        /// The password is a free-form string with no validator, so any text, including an empty
        /// string, passes.
        /// </summary>
        internal class IecPasswordDeviceSettigns : Setting
        {
            public IecPasswordDeviceSettigns() : base(
                () => StringLocalizer["SettingsPasswordDevice"],
                typeof(string),
                "",
                null,
                null,
                false
            )
            { }
        }

        internal class IecUseHashPasswordSettigns : Setting
        {
            /// <summary>
            /// Use of the hashed password defaults to true.
            /// </summary>
            public IecUseHashPasswordSettigns() : base(
                () => StringLocalizer["HashOpenSession"],
                typeof(bool),
                true,
                null,
                null,
                false
            )
            { }


        }





        /// <summary>
        /// Returns a Validator that parses the value's text as a uint and checks the inclusive
        /// bounds. With min 0 and max 10, "7" passes, "11" fails the max check, and "-1" or "abc"
        /// fail to parse. A null value passes only when both bounds are null; otherwise it has no
        /// text to parse and fails.
        /// </summary>
        private static Validator MinMaxValidator(int? min, int? max, Func<string> errorMessageProvider)
            => (object o, out string err) =>
            {
                err = null;
                if (o == null && !min.HasValue && !max.HasValue)
                    return true;

                if (!uint.TryParse(o?.ToString(), out var value))
                {
                    err = errorMessageProvider();
                    return false;
                }

                // A bound that is null skips its side of the check.
                if ((min.HasValue && value < min) || (max.HasValue && value > max))
                {
                    err = errorMessageProvider();
                    return false;
                }

                return true;
            };
    }
}
