/*
 * Declares a parameter tagged AT_RELAY_SIGNAL_1_ARBITR_MANUAL that passes ARBITR_Manual to the
 * ArbitratorParameter base, which supplies all behaviour.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_MANUAL")]
public class ArbitrManualParameter: ArbitratorParameter
{
	public ArbitrManualParameter(): base("ARBITR_Manual")
	{

	}
}
