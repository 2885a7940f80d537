/*
 * Declares an integer setting for communication-based re-registration on the G3-PLC+RF version.
 * Its constructor builds one editable value whose range comes from the ConstantsCco communication
 * pair.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.NetworkNodeManagement;

/// <summary>
/// Re-registration setting for the G3-PLC+RF device, bounded 0 to 24.
/// </summary>
[AtLibraryKey("CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER")]
[AtCaptionLocalizationKey("CE841_RE_REGESTRATION_NODES_COMMUNICATION_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class ReRegestrationNodesCommunicationParameter : Parameter
{
    public ReRegestrationNodesCommunicationParameter()
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        // State starts as WRITE_COMPLETED even though Value is still null, which matches the
        // starting state of the other parameters here.
        State = ParameterState.WRITE_COMPLETED;
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(Common.ConstantsCco.MinReRegistrNodeCommunic, Common.ConstantsCco.MaxReRegistrNodeCommunic),
                Value = null
            }
        };
    }
}
