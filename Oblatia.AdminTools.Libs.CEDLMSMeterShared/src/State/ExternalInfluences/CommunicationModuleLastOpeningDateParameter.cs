/*
 * Communication module last-opening-date parameter: the attributes supply its keys and
 * LastOpeningDateParameterCommon supplies every behaviour.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_COMMUNICATION_MODULE_OPENING_LAST_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_COMMUNICATION_MODULE_LAST_OPENING_DATE")]
[AtCaptionLocalizationKey("AT_COMMUNICATION_MODULE_OPENING_LAST_DATE_CAPTION")]
public class CommunicationModuleLastOpeningDateParameter() : LastOpeningDateParameterCommon()
{
}
