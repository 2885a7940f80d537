/*
 * Declares the seven local-limit arbitrator parameters for the first signal relay. Each one only
 * passes a fixed key string to ArbitratorParameter and carries its own library key.
 * RelaySignal1ArbitratorGroup takes them in order as local slots 1 to 7.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1")]
    public class Signal1ArbitrLocalLimit1Parameter : ArbitratorParameter
    {
        /// <summary>
        /// The key passed to the base selects which arbitrator source this entry represents. The
        /// seven keys differ only in this string.
        /// </summary>
        public Signal1ArbitrLocalLimit1Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_Limit1_ActivePower")
        { }
    }


    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_2")]
    public class Signal1ArbitrLocalLimit2Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Each subclass differs only in its library key and the fixed string it passes. Keeping
        /// them as separate types lets the group constructor require each one by type.
        /// </summary>
        public Signal1ArbitrLocalLimit2Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_Limit2_I")
        { }
    }


    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_3")]
    public class Signal1ArbitrLocalLimit3Parameter : ArbitratorParameter
    {
        public Signal1ArbitrLocalLimit3Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_Limit3_U")
        { }
    }


    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4")]
    public class Signal1ArbitrLocalLimit4Parameter : ArbitratorParameter
    {
        public Signal1ArbitrLocalLimit4Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_Limit4_MagneticField")
        { }
    }


    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_5")]
    public class Signal1ArbitrLocalLimit5Parameter : ArbitratorParameter
    {
        public Signal1ArbitrLocalLimit5Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_Limit5_I_Balances")
        { }
    }


    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_6")]
    public class Signal1ArbitrLocalLimit6Parameter : ArbitratorParameter
    {
        public Signal1ArbitrLocalLimit6Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_Limit6_Temperature")
        { }
    }


    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_7")]
    public class Signal1ArbitrLocalLimit7Parameter : ArbitratorParameter
    {
        /// <summary>
        /// The seventh slot uses a register-monitor key rather than a numbered limit, so its string
        /// does not follow the Local_LimitN pattern.
        /// </summary>
        public Signal1ArbitrLocalLimit7Parameter(ICEStringLocalizer localizer)
            : base(localizer, $"ARBITR_Local_RegisterMonitor")
        { }
    }








}
