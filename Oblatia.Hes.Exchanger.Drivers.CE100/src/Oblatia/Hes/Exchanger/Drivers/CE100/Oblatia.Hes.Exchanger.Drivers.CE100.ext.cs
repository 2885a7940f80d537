/*
 * Reads IEC connection settings from a device's protocol configuration and falls back to defaults
 * when values are null or fail to parse.
 */
using Oblatia.Hes.Exchanger.Core.Model;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    public static class ExtDeviceConfiguration
    {
        public static string GetDeviceAddress(this DeviceConfiguration dc) => dc.ProtocolConfig["IEC_ADDRESS_DEVICE"] ?? string.Empty;
        /// <summary>
        /// Text that TimeSpan.TryParse rejects, such as "abc", yields 15 seconds, while "00:00:30"
        /// gives 30 seconds.
        /// </summary>
        public static TimeSpan GetTimeoutAnswer(this DeviceConfiguration dc) => TimeSpan.TryParse(dc.ProtocolConfig["IEC_TIMEOUT_ANSWER"], out var tmAnswer) ? tmAnswer : TimeSpan.FromSeconds(15);
        public static uint GetResendCount(this DeviceConfiguration dc)
        {
            // A failed parse leaves resendCount at 0, so "-1" or "three" return 0.
            uint.TryParse(dc.ProtocolConfig["IEC_RESEND_COUNT"], out var resendCount);
            return resendCount;
        }
        public static string GetDevicePassword(this DeviceConfiguration dc) => dc.ProtocolConfig["IEC_PASSWORD_DEVICE"] ?? string.Empty;
        /// <summary>
        /// Case-insensitive substring test: "True" or "isTRUE" give true, and a null value gives
        /// false.
        /// </summary>
        public static bool GetIsUseHashPassword(this DeviceConfiguration dc) => dc.ProtocolConfig["IEC_USE_HASH_PASSWORD"]?.ToLower()?.Contains("true") == true;
    }
}
