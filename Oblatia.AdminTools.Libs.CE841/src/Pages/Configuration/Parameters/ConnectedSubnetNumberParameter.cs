/*
 * A read-write parameter that holds one value, starting as null, and edits it with an integer
 * number editor bounded by the subnet limits in Common.ConstantsCco.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;


namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_NET_PAN_ID_PARAMETER")]
[AtCaptionLocalizationKey("CE841_NET_PAN_ID_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class ConnectedSubnetNumberParameter : Parameter
{
    public ConnectedSubnetNumberParameter()
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        State = ParameterState.WRITE_COMPLETED;
        // There is exactly one ParameterValue, with a null constructor argument and a null Value,
        // so the field starts empty.
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Value = null,
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(Common.ConstantsCco.MinSubnetNumber, Common.ConstantsCco.MaxSubnetNumber)
            }
        };
    }
}
