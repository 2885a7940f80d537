/*
 * A two-choice coordinator re-request combo box for the G3-PLC+RF device; the off key comes first,
 * so position 0 means off.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_RETRY_FLAG_PARAMETER")]
[AtCaptionLocalizationKey("CE841_RETRY_FLAG_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class RetryFlagParameter : MultipleListParameter
{
    public RetryFlagParameter() : base( "RE_REQUEST_COORDINATOR_OFF", "RE_REQUEST_COORDINATOR_ON")
    {
    }
}
