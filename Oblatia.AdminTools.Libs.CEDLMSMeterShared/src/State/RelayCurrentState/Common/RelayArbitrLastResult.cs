/*
 * Read-only byte-typed number showing a relay arbitrator's last result. The state key template
 * carries a RELAY placeholder, and the constructor passes that template, the RELAY name and the
 * given relay to CommonMethods.GetTagObis, so the tag it builds depends on which relay is
 * supplied.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common
{
    [AtCaptionLocalizationKey("AT_DIO_RELAY_ARBITRATOR_LAST_RESULT_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_ARBITRATOR_{RELAY}_LAST_RESULT")]
    public class RelayArbitrLastResult : NumberEditorReadOnlyCommonParameter
    {
        public RelayArbitrLastResult(string relay) : base(typeof(byte), null, null,
            new[]
            {
                CommonMethods.GetTagObis(
                    "ST_ARBITRATOR_{RELAY}_LAST_RESULT",
                    null, "RELAY", relay),
            })
        {
        }
    }
}
