/*
 * Defines source 2 for relay 3 with its own library key. It adds no members of its own, so all
 * behaviour comes from ArbitratorParameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    /// <summary>
    /// Arbitrator source 2 for signal relay 3, passed as ARBITR_LOCAL_2.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_3_ARBITR_LOCAL_2")]
    public class Signal3ArbitrLocalLimit2Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Signal2ArbitrLocalLimit2Parameter passes the same base key "ARBITR_Local_Limit2_I", so
        /// changing the key here alone would make the two relays diverge. The localizer is handed
        /// through unchanged.
        /// </summary>
        public Signal3ArbitrLocalLimit2Parameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Local_Limit2_I"))
        {
        }
    }
}
