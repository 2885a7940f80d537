/*
 * Case opening counter, shown as a read-only uint number through OpeningCounterParameterCommon
 * with only keys set by attributes.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_OPENING_COUNTER")]
[AtMeta<string>("HES_STATE_KEY", "ST_CASE_OPENING_COUNTER")]
[AtCaptionLocalizationKey("AT_CASE_OPENING_COUNTER_CAPTION")]
public class CaseOpeningCounterParameter() : OpeningCounterParameterCommon()
{
}
