/*
 * Turns a settings dictionary into a new protocol: missing keys get default values first, then the
 * timeout, resend count and address are parsed into a config that is passed, with the runtime, to
 * the protocol.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    public sealed class Iec62056_21ProtocolFactory(Runtime runtime) : ProtocolFactory
    {
        private Runtime _runtime = runtime;

        /// <summary>
        /// Fills in defaults for missing keys by writing into the caller's dictionary, so the
        /// caller sees the added entries afterwards.
        /// </summary>
        public override Protocol CreateProtocol(Dictionary<string, string> settings)
        {
            // The default "00:00:15" parses as fifteen seconds.
            if (!settings.ContainsKey("IEC_TIMEOUT_ANSWER")) settings["IEC_TIMEOUT_ANSWER"] = "00:00:15";
            if (!settings.ContainsKey("IEC_RESEND_COUNT")) settings["IEC_RESEND_COUNT"] = "3";
            if (!settings.ContainsKey("IEC_ADDRESS_DEVICE")) settings["IEC_ADDRESS_DEVICE"] = "";
            if (!settings.ContainsKey("IEC_PASSWORD_DEVICE")) settings["IEC_PASSWORD_DEVICE"] = "";
            if (!settings.ContainsKey("IEC_USE_HASH_PASSWORD")) settings["IEC_USE_HASH_PASSWORD"] = "True";

            // TimeSpan.Parse and uint.Parse throw on unreadable text, and uint.Parse also throws
            // on negative text such as "-1", so a bad setting stops creation here.
            Iec62056_21ProtocolConfig config = new Iec62056_21ProtocolConfig
            {
                TimeoutAnswer = TimeSpan.Parse(settings["IEC_TIMEOUT_ANSWER"]),
                ResendCount = uint.Parse(settings["IEC_RESEND_COUNT"]),
                AddressDevice = settings["IEC_ADDRESS_DEVICE"]
            };

            // Every protocol from this factory gets the same runtime.
            return new Iec62056_21Protocol(_runtime, config);
        }
    }
}
