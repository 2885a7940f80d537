/*
 * Declares an integer setting for beacon re-registration that is tagged for the G3-PLC+RF version
 * only. Its constructor builds a single editable value whose editor limits come from ConstantsCco.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.NetworkNodeManagement;

/// <summary>
/// Beacon re-registration setting bounded 0 to 1440, so zero is allowed.
/// </summary>
[AtLibraryKey("CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER")]
[AtCaptionLocalizationKey("CE841_RE_REGESTRATION_NODES_BEACON_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class ReRegestrationNodesBeaconParameter : Parameter
{
    public ReRegestrationNodesBeaconParameter()
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        State = ParameterState.WRITE_COMPLETED;
        // The editor's minimum and maximum are the beacon re-registration pair from ConstantsCco,
        // so changing those constants changes the accepted range; the value itself starts null.
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(Common.ConstantsCco.MinReRegistrNodeBeacon, Common.ConstantsCco.MaxReRegistrNodeBeacon),
                Value = null
            }
        };
    }
}
