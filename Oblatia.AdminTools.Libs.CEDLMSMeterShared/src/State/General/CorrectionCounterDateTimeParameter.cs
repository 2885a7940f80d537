/*
 * Read-only numeric parameter for the correction counter, typed as uint. Its HES_STATE_KEY meta
 * entry holds ST_CORRECTION_COUNTER, and its caption comes from AT_CORRECTION_COUNTER_CAPTION.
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
    [AtLibraryKey("AT_CORRECTION_COUNTER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_CORRECTION_COUNTER")]
    [AtCaptionLocalizationKey("AT_CORRECTION_COUNTER_CAPTION")]
    public class CorrectionCounterDateTimeParameter: NumberEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// Only the value type is supplied; the other four base arguments are null.
        /// </summary>
        public CorrectionCounterDateTimeParameter() : base(typeof(uint), null,null, null,null)
        {
        }
    }
}
