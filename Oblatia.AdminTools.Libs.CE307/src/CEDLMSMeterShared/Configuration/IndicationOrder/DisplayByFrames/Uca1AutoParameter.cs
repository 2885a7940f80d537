/*
 * Follows the same form as the current parameters: the constructor passes true to
 * ObjectsParameterAuto, and the attributes give a library key and a caption key without AUTO.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames;

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uca1")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uca1")]
public class Uca1AutoParameter : ObjectsParameterAuto
{
    public Uca1AutoParameter() : base(true)
    {
    }
}
