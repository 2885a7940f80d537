/*
 * Declares a parameter tagged AT_RELAY_SIGNAL_1_ARBITR_LOCAL_7 that passes
 * ARBITR_Local_RegisterMonitor to ArbitratorParameter, unlike the other limits, whose strings
 * follow a Limit pattern.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_7")]
public class ArbitrLocalLimit7Parameter: ArbitratorParameter
{
	public ArbitrLocalLimit7Parameter(): base("ARBITR_Local_RegisterMonitor")
	{

	}
}
