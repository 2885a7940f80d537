/*
 * Declares a parameter tagged AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1 that hands
 * ARBITR_Local_Limit1_ActivePower to ArbitratorParameter. Every behaviour comes from that base
 * class.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1")]
public class ArbitrLocalLimit1Parameter: ArbitratorParameter
{
	public ArbitrLocalLimit1Parameter(): base("ARBITR_Local_Limit1_ActivePower")
	{

	}
}
