/*
 * A keyed read-only text parameter that inherits all its state from ReadOnlyTextParameter.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Версия
/// </summary>
[AtLibraryKey("CE841_VERSION_PARAMETER")]
[AtCaptionLocalizationKey("CE841_VERSION_PARAMETER_CAPTION")]
public class VersionParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// Adds no initialization here.
    /// </summary>
    public VersionParameter()
    {
            
    }
}
