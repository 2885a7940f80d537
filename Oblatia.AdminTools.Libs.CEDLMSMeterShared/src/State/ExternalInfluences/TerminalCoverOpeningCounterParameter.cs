/*
 * Terminal cover opening counter: a read-only uint number through OpeningCounterParameterCommon
 * with only its attribute keys added.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_OPENING_COUNTER")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_OPENING_COUNTER")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_OPENING_COUNTER_CAPTION")]
public class TerminalCoverOpeningCounterParameter() : OpeningCounterParameterCommon()
{
}
