/*
 * Read-only text parameter for the location UTC time. It has no HES_STATE_KEY meta entry and no
 * parsing of its own.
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
    [AtLibraryKey("AT_STATE_LOCATION_TIME_UTC_CONTROL")]
    [AtCaptionLocalizationKey("AT_STATE_LOCATION_TIME_UTC_CONTROL_CAPTION")]
    public class LocationControlTimeUtcParameter: TextBoxEditorReadOnlyCommonParameter
    {
        public LocationControlTimeUtcParameter() : base(null, null)
        {
        }
    }
}
