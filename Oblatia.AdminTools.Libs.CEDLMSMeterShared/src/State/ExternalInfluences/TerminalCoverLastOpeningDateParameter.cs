/*
 * Terminal cover last-opening-date parameter; LastOpeningDateParameterCommon supplies behaviour
 * and the attributes supply library, state and caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_OPENING_LAST_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_LAST_OPENING_DATE")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_OPENING_LAST_DATE_CAPTION")]
public class TerminalCoverLastOpeningDateParameter() : LastOpeningDateParameterCommon()
{
}
