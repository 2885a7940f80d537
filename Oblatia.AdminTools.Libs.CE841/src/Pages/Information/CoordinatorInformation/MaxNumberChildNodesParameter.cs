/*
 * Declares a keyed read-only text parameter; like its siblings, it starts visible, uneditable and
 * valid, holding one empty value.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;


using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;


/// <summary>
/// Максимальное количество дочерних узлов
/// </summary>
[AtLibraryKey("CE841_MAX_NUMBER_CHILD_NODES_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MAX_NUMBER_CHILD_NODES_PARAMETER_CAPTION")]
public class MaxNumberChildNodesParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// Adds nothing to the base setup.
    /// </summary>
    public MaxNumberChildNodesParameter()
    {
            
    }
}
