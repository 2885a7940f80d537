/*
 * Creates an ArbitratorParameter tied to the fixed key string "ARBITR_Local_Limit4_MagneticField",
 * using the supplied localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;

[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_4")]
public class ArbitrLocalLimit4Parameter : ArbitratorParameter
{
    public ArbitrLocalLimit4Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit4_MagneticField")
    {
    }
}
