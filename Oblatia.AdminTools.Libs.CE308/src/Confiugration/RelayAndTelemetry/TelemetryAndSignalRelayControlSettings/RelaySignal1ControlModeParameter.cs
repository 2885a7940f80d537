/*
 * Subclass of RelayControlMode tagged AT_RELAY_SIGNAL_1_SPODES_EVENT_CONTROL_MODE. Its caption key
 * has no signal number, and its empty constructor only calls the base.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_RELAY_SIGNAL_1_SPODES_EVENT_CONTROL_MODE")]
[AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
public class RelaySignal1ControlModeParameter: RelayControlMode
{
	public RelaySignal1ControlModeParameter(): base()
	{

	}
}
