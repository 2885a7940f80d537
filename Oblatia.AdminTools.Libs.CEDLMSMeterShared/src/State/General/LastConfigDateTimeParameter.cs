/*
 * Read-only text parameter for the last configuration date-time, with HES_STATE_KEY meta
 * ST_LAST_CONFIG_DATE_TIME. It keeps the base SetValue, and both base constructor arguments are
 * null.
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
    [AtLibraryKey("AT_LAST_CONFIG_DATE_TIME")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LAST_CONFIG_DATE_TIME")]
    [AtCaptionLocalizationKey("AT_LAST_CONFIG_DATE_TIME_CAPTION")]
    public class LastConfigDateTimeParameter: TextBoxEditorReadOnlyCommonParameter
    {
        public LastConfigDateTimeParameter() : base(null, null)
        {
        }
    }
}
