/*
 * Declares the checksum parameter for the non-metrologically significant part. It adds nothing to
 * its text-box base beyond its library key, its caption key and its HES_STATE_KEY metadata.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM")]
    [AtCaptionLocalizationKey("AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER_CAPTION")]
    public class NonMetrologySignificantPartChecksumParameter : TextBoxEditorReadOnlyParameter
    {
        public NonMetrologySignificantPartChecksumParameter()
        {
        }
    }
}
