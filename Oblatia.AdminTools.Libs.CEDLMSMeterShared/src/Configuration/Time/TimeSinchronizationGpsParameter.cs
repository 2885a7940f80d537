/*
 * GPS time-synchronization switch, a prohibited/allowed choice built entirely by its base class
 * from the TimeSynchronizationByGps display condition item. Its attributes supply the library key
 * and the caption key, and SinchronizationParametersGroup includes it only for CE401 devices.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

[AtLibraryKey("AT_TIME_SYNCHRONIZATION_BY_GPS")]
[AtCaptionLocalizationKey("AT_TIME_SYNCHRONIZATION_BY_GPS_CAPTION")]
public class TimeSinchronizationGpsParameter: IndicationProhibitedAllowCommonParameter
{
    public TimeSinchronizationGpsParameter(ICEStringLocalizer localizer) 
        : base(localizer, DisplayConditionItem.TimeSynchronizationByGps, IdicationParameterValuesType.ProhibitedAllow)
    {

    }
}
