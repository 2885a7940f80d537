/*
 * Read-only combo parameter for location data reliability, with exactly two items. The item values
 * are the LocationDataStatus member names produced by ToString, "Reliable" and "Unreliable", and
 * the captions are localized. The class has no HES_STATE_KEY meta entry.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtLibraryKey("AT_STATE_LOCATION_CONTROL_QUALITY_INDICATOR")]
    [AtCaptionLocalizationKey("AT_STATE_LOCATION_CONTROL_QUALITY_INDICATOR_CAPTION")]
    public class LocationControlIndicatorParameter:ComboBoxReadOnlyCommonParameter
    {
        public LocationControlIndicatorParameter(ICEStringLocalizer localizer) : base(new ParameterItem[]
        {
            new ParameterItem(string.Empty, LocationDataStatus.Reliable.ToString(), localizer["LOCATION_DATA_RELIABILITY_STATUS_Reliable"]),
            new ParameterItem(string.Empty, LocationDataStatus.Unreliable.ToString(), localizer["LOCATION_DATA_RELIABILITY_STATUS_Unreliable"]),
        })
        {
        }
    }
}
