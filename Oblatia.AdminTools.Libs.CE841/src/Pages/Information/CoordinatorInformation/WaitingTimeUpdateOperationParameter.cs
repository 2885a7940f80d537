/*
 * A read-only text parameter for the waiting time of an update operation, tagged with library and
 * caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

[AtLibraryKey("CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER")]
[AtCaptionLocalizationKey("CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER_CAPTION")]
public class WaitingTimeUpdateOperationParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; the base constructor supplies every default.
    /// </summary>
    public WaitingTimeUpdateOperationParameter() : base()
    {
    }
}
