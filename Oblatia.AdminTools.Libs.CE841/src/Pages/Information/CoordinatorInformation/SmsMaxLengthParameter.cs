/*
 * A read-only text parameter for the maximum SMS length, tagged with library and caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

[AtLibraryKey("CE841_SMS_MAX_LENGTH_PARAMETER")]
[AtCaptionLocalizationKey("CE841_SMS_MAX_LENGTH_PARAMETER_CAPTION")]
public class SmsMaxLengthParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; the defaults come from the base constructor.
    /// </summary>
    public SmsMaxLengthParameter() : base()
    {
    }
}
