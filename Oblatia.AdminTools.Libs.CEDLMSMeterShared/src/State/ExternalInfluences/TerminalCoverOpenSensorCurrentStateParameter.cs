/*
 * Shows the terminal cover sensor state through the shared sensor base with two localized items:
 * raw "0" is not opened and raw "1" is opened. The localizer serves only to build these captions.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_OPEN_SENSOR_CURRENT_STATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_OPENING_SENSOR_CURRENT_STATE")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_OPEN_SENSOR_CURRENT_STATE_CAPTION")]
public class TerminalCoverOpenSensorCurrentStateParameter(ICEStringLocalizer localizer
    ) : OpenSensorCurrentStateParameterCommon([new ParameterItem("", "0", localizer["TERMINAL_COVER_OPEN_SENSOR_STATE_NotOpened"]),
                                               new ParameterItem("", "1", localizer["TERMINAL_COVER_OPEN_SENSOR_STATE_Opened"])])
{
}
