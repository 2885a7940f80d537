/*
 * Declares a read-write integer parameter for the node monitoring timeout. It carries a library
 * key, a caption key and three device-version attributes. Its constructor builds one editable
 * value whose number editor is bounded by the ConstantsCco monitoring limits.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.NetworkNodeManagement;

/// <summary>
/// Monitoring timeout for the three HPLC device versions.
/// </summary>
[AtLibraryKey("CE841_MAX_NODE_MONITORING_TIMEOUT")]
[AtCaptionLocalizationKey("CE841_MAX_NODE_MONITORING_TIMEOUT_CAPTION")]
[AtDeviceVersion("CE841 (HPLC+HRF)")]
[AtDeviceVersion("CE841 (HPLC+HRF) V2")]
[AtDeviceVersion("CE841 (HPLC+HRF) V3")]
public class MaxNodeMonitoringTimeoutParameter : Parameter
{
    public MaxNodeMonitoringTimeoutParameter()
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        State = ParameterState.WRITE_COMPLETED;
        // Exactly one ParameterValue is created, and it starts with a null Value, so no number is
        // preset until one is assigned.
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(Common.ConstantsCco.MinSettingNodeMonitoring, Common.ConstantsCco.MaxSettingNodeMonitoring),
                Value = null
            }
        };
    }
}
