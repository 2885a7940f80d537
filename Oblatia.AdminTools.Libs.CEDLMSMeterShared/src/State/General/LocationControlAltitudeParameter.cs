/*
 * Read-only text parameter for the location altitude. Unlike the date-time state parameters it has
 * no HES_STATE_KEY meta entry, and it has no value handling of its own.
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
    [AtLibraryKey("AT_STATE_LOCATION_ALTIDUTE_CONTROL")]
    [AtCaptionLocalizationKey("AT_STATE_LOCATION_ALTIDUTE_CONTROL_CAPTION")]
    public class LocationControlAltitudeParameter: TextBoxEditorReadOnlyCommonParameter
    {
        public LocationControlAltitudeParameter() : base(null, null)
        {
        }

    }
}
