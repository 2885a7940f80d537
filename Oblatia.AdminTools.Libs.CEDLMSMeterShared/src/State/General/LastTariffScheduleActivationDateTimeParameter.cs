/*
 * Read-only text parameter for the date-time the tariff schedule was last activated, with
 * HES_STATE_KEY meta ST_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME. It does no parsing of its own,
 * and both base arguments are null.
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
    [AtLibraryKey("AT_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME")]
    [AtCaptionLocalizationKey("AT_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME_CAPTION")]
    public class LastTariffScheduleActivationDateTimeParameter: TextBoxEditorReadOnlyCommonParameter
    {
        public LastTariffScheduleActivationDateTimeParameter() : base(null, null)
        {
        }
    }
}
