/*
 * A read-only text parameter identified by its library and caption key attributes.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Скорость связи
/// </summary>
[AtLibraryKey("CE841_COMMUNICATION_SPEED_PARAMETER")]
[AtCaptionLocalizationKey("CE841_COMMUNICATION_SPEED_PARAMETER_CAPTION")]
public class CommunicationSpeed : ReadOnlyTextParameter
{
    /// <summary>
    /// The base constructor alone sets visibility, access level and the blank value.
    /// </summary>
    public CommunicationSpeed()
    {
            
    }
}
