/*
 * Defines source 4 for relay 2 with its own library key. It adds no members of its own, so all
 * behaviour comes from ArbitratorParameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    /// <summary>
    /// Arbitrator source 4 for signal relay 2, passed as ARBITR_LOCAL_4.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_2_ARBITR_LOCAL_4")]
    public class Signal2ArbitrLocalLimit4Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Signal3ArbitrLocalLimit4Parameter passes the same base key
        /// "ARBITR_Local_Limit4_MagneticField", so only the library key attribute tells the two
        /// relays apart. The localizer is handed through unchanged.
        /// </summary>
        public Signal2ArbitrLocalLimit4Parameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Local_Limit4_MagneticField"))
        {
        }
    }
}
