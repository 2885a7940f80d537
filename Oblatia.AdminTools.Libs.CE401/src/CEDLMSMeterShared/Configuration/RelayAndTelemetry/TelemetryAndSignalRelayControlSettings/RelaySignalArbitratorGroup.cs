/*
 * Declares six arbitrator parameters whose library keys all begin with AT_RELAY_SIGNAL_1_ARBITR.
 * Each is a thin subclass of ArbitratorParameter that differs only in its AtLibraryKey attribute
 * and in the string it passes to the base constructor. All behaviour comes from the base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_MANUAL")]
    public class ArbitrManualParameter : ArbitratorParameter
    {
        /// <summary>
        /// The string passed to the base is the only per-class data besides the key, and it is what
        /// tells these parameters apart inside ArbitratorParameter.
        /// </summary>
        public ArbitrManualParameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Manual")
        {

        }
    }
    /// <summary>
    /// The five local-limit classes share one pattern: key suffix LOCAL_n goes with base string
    /// ARBITR_Local_Limitn_..., so keep the number the same in both when adding a limit.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1")]
    public class ArbitrLocalLimit1Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit1Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit1_ActivePower")
        {

        }
    }
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_2")]
    public class ArbitrLocalLimit2Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit2Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit2_I")
        {

        }
    }
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_3")]
    public class ArbitrLocalLimit3Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit3Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit3_U")
        {

        }
    }
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4")]
    public class ArbitrLocalLimit4Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit4Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit4_MagneticField")
        {

        }
    }
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_5")]
    public class ArbitrLocalLimit5Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit5Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit5_I_Balances")
        {

        }
    }
}
