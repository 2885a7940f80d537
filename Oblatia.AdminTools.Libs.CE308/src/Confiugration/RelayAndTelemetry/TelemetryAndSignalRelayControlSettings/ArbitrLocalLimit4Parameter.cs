/*
 * Declares a parameter tagged AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4 that passes
 * ARBITR_Local_Limit4_MagneticField to ArbitratorParameter. Every behaviour comes from that base
 * class.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4")]
public class ArbitrLocalLimit4Parameter: ArbitratorParameter
{
	public ArbitrLocalLimit4Parameter(): base("ARBITR_Local_Limit4_MagneticField")
	{

	}
}
