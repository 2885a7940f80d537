/*
 * Defines source 3 for relay 3 with its own library key. It adds no members of its own, so all
 * behaviour comes from ArbitratorParameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    /// <summary>
    /// Arbitrator source 3 for signal relay 3, passed as ARBITR_LOCAL_3.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_3_ARBITR_LOCAL_3")]
    public class Signal3ArbitrLocalLimit3Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Signal2ArbitrLocalLimit3Parameter passes the same base key "ARBITR_Local_Limit3_U", so
        /// changing the key here alone would make the two relays diverge. The localizer is handed
        /// through unchanged.
        /// </summary>
        public Signal3ArbitrLocalLimit3Parameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Local_Limit3_U"))
        {
        }
    }
}
