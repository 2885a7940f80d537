/*
 * A read-write parameter that holds one value, starting as null, and edits it as free text; it is
 * the only concrete parameter here without a device version attribute.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_MASTER_NODE_ADDRESS_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MASTER_NODE_ADDRESS_PARAMETER_CAPTION")]
public class MasterNodeAddressParameter : Parameter
{
    public MasterNodeAddressParameter()
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        State = ParameterState.WRITE_COMPLETED;
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Value = null,
                Editable = true,
                Editor = Editor.CreateCommonTextEditor(null, null)
            }
        };
    }
}
