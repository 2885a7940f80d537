/*
 * Same pattern as the other frame parameters: the base constructor receives true, and the caption
 * key drops the AUTO segment of the library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames;

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_I")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_I")]
public class IAutoParameter : ObjectsParameterAuto
{
    public IAutoParameter() : base(true)
    {
    }
}
