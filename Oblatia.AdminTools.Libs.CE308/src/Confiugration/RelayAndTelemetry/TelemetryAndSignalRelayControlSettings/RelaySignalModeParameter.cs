/*
 * Subclass of RelaySignalMode tagged AT_RELAY_SIGNAL_1_OPERATION_MODE with its own signal-1
 * caption key. The empty constructor adds nothing beyond the base.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_RELAY_SIGNAL_1_OPERATION_MODE")]
[AtCaptionLocalizationKey("AT_RELAY_SIGNAL_1_OPERATION_MODE_CAPTION")]
public class RelaySignalModeParameter: RelaySignalMode
{
	public RelaySignalModeParameter(): base()
	{

	}
}
