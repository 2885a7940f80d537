/*
 * Declares two tilt-sensor configuration parameters. Attributes tie each one to a library key, a
 * caption localization key and a HES_STATE_KEY meta value. The first is a byte passed to its base
 * with the bounds 0 and 90, and the second is a read-only byte.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.TiltSensorFunctionality;

/// <summary>
/// The three keys share the TILT_SENSOR_ANGEL_MAX stem, with AT_ or ST_ prefixes and PARAMETER or
/// CAPTION suffixes.
/// </summary>
[AtLibraryKey("AT_TILT_SENSOR_ANGEL_MAX_PARAMETER")]
[AtCaptionLocalizationKey("ST_TILT_SENSOR_ANGEL_MAX_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_TILT_SENSOR_ANGEL_MAX")]
public class TiltSensorAngelMaxParameter : ValueControlCommonParameter
{
    /// <summary>
    /// Byte value limited to the range 0 to 90.
    /// </summary>
    public TiltSensorAngelMaxParameter(ICEStringLocalizer localizer) : base(localizer, typeof(byte), 0, 90, true)
    {
    }
    
}


/// <summary>
/// Unlike the angle parameter, this constructor takes no localizer and passes only the byte type to
/// its base, so it sets no range.
/// </summary>
[AtLibraryKey("AT_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_PARAMETER")]
[AtCaptionLocalizationKey("ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE")]
public class TiltSensorBlokingEventsCurrentStateParameter: NumberEditorReadOnlyCommonParameter
{
    /// <summary>
    /// Read-only byte value; it is displayed and never edited.
    /// </summary>
    public TiltSensorBlokingEventsCurrentStateParameter() : base(typeof(byte))
    {
    }
}
