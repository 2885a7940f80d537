/*
 * Another read-only text subclass, which differs from its siblings only in the key strings of its
 * two attributes.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Количество подключеных к координатору узлов
/// </summary>
[AtLibraryKey("CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER")]
[AtCaptionLocalizationKey("CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER_CAPTION")]

public class CurrentNumberChildNodes : ReadOnlyTextParameter
{
    /// <summary>
    /// Adds no setup of its own.
    /// </summary>
    public CurrentNumberChildNodes()
    {
            
    }
}
