/*
 * Subclass of RelayControlMode with no members of its own; it adds only a library key and a
 * caption localization key through attributes.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_SPODES_EVENT_CONTROL_MODE")]
    [AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
    public class RelayControlModeParameter : RelayControlMode
    {
    }
}
