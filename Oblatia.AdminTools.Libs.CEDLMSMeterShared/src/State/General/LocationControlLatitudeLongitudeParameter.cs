/*
 * Read-only text parameter for the location latitude and longitude. It has no HES_STATE_KEY meta
 * entry and no parsing of its own, and both base arguments are null.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtLibraryKey("AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL")]
    [AtCaptionLocalizationKey("AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL_CAPTION")]
    public class LocationControlLatitudeLongitudeParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public LocationControlLatitudeLongitudeParameter() : base(null, null)
        {
        }
    }
}
