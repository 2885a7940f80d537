/*
 * Case last-opening-date parameter: attributes give it its library, state and caption keys, and
 * all behaviour comes from LastOpeningDateParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_OPENING_LAST_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_CASE_LAST_OPENING_DATE")]
[AtCaptionLocalizationKey("AT_CASE_OPENING_LAST_DATE_CAPTION")]
public class CaseLastOpeningDateParameter() : LastOpeningDateParameterCommon()
{
}
