/*
 * Read-only text parameter for the last software change date-time, with HES_STATE_KEY meta
 * ST_LAST_SOFTWARE_CHANGE_DATE_TIME. It has no value handling of its own, and both base
 * constructor arguments are null.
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
    [AtLibraryKey("AT_LAST_SOFTWARE_CHANGE_DATE_TIME")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LAST_SOFTWARE_CHANGE_DATE_TIME")]
    [AtCaptionLocalizationKey("AT_LAST_SOFTWARE_CHANGE_DATE_TIME_CAPTION")]
    public class LastSoftwareChangeDateTimeParameter:TextBoxEditorReadOnlyCommonParameter
    {
        public LastSoftwareChangeDateTimeParameter() : base(null, null)
        {
        }
    }
}
