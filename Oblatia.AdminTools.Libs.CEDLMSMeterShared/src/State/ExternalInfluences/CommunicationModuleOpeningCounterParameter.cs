/*
 * Communication module opening counter: a read-only uint number from
 * OpeningCounterParameterCommon, distinguished only by its attribute keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_COMMUNICATION_MODULE_OPENING_COUNTER")]
[AtMeta<string>("HES_STATE_KEY", "ST_COMMUNICATION_MODULE_OPENING_COUNTER")]
[AtCaptionLocalizationKey("AT_COMMUNICATION_MODULE_OPENING_COUNTER_CAPTION")]
public class CommunicationModuleOpeningCounterParameter() : OpeningCounterParameterCommon()
{
}
