/*
 * An ObjectsParameterAuto subclass whose constructor passes true to the base; its library key
 * contains AUTO, but its caption key does not.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames;

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_I0")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_I0")]
public class I0AutoParameter : ObjectsParameterAuto
{
    public I0AutoParameter() : base(true)
    {
    }
}
