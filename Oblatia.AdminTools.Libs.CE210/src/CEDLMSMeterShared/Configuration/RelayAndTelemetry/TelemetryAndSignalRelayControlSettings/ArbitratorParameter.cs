/*
 * Seven parameter types for signal relay 1 arbitration, each a thin subclass of
 * ArbitratorParameter that passes the localizer and one identifier string to the base constructor.
 * Besides that string, the only thing that sets the classes apart is the AtLibraryKey attribute,
 * whose numeric suffix follows the class number.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryNAndSignalRelayControlSettings;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings
{
    /// <summary>
    /// When adding or renumbering a limit, keep the attribute suffix, the class number and the
    /// base-constructor string in step, since nothing else tells the subclasses apart.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1")]
    public class ArbitrLocalLimit1Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit1Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit1_ActivePower") { }
    }

    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_2")]
    public class ArbitrLocalLimit2Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit2Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit2_I") { }
    }

    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_3")]
    public class ArbitrLocalLimit3Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit3Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit3_U") { }
    }

    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4")]
    public class ArbitrLocalLimit4Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit4Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit4_MagneticField") { }
    }

    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_5")]
    public class ArbitrLocalLimit5Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit5Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit5_I_Balances") { }
    }

    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_6")]
    public class ArbitrLocalLimit6Parameter : ArbitratorParameter
    {
        public ArbitrLocalLimit6Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit6_Temperature") { }
    }

    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_7")]
    public class ArbitrLocalLimit7Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Unlike the first six, this identifier carries no LimitN segment, although the class and
        /// attribute keep number 7.
        /// </summary>
        public ArbitrLocalLimit7Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_RegisterMonitor") { }
    }
}
