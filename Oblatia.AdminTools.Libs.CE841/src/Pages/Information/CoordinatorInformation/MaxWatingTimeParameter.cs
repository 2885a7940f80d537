/*
 * A read-only text parameter for the maximum waiting time; its library key mentions transmission,
 * which the class name leaves out.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

[AtLibraryKey("CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER_CAPTION")]
public class MaxWatingTimeParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; the base constructor sets the defaults.
    /// </summary>
    public MaxWatingTimeParameter() : base()
    {
    }
}
