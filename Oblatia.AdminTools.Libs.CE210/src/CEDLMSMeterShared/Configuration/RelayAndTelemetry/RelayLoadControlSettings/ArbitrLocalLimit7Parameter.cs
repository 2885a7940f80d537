/*
 * Creates an ArbitratorParameter tied to the fixed key string "ARBITR_Local_RegisterMonitor",
 * using the supplied localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;

[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_7")]
public class ArbitrLocalLimit7Parameter : ArbitratorParameter
{
    public ArbitrLocalLimit7Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_RegisterMonitor")
    {
    }
}
