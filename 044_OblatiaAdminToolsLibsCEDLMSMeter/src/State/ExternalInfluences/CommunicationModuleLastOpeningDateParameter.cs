using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

/// <summary>
/// Date of the last communication module opening.
/// </summary>
[AtLibraryKey("AT_COMMUNICATION_MODULE_OPENING_LAST_DATE")]
[AtCaptionLocalizationKey("AT_COMMUNICATION_MODULE_OPENING_LAST_DATE_CAPTION")]
public class CommunicationModuleLastOpeningDateParameter() : LastOpeningDateParameterCommon()
{
}
