/*
 * Defines the IEC address parameter with administrator access, visible by default. It holds one
 * editable value that starts as null and accepts integers from 1 to 999999999.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Configuration
{
    [AtLibraryKey("CE100_DEVICE_ADDRESS_IEC_PARAMETER")]
    [AtCaptionLocalizationKey("CE100_DEVICE_ADDRESS_IEC_PARAMETER_CAPTION")]
    public class DeviceAddressIecParameter
       : Parameter
    {
        public DeviceAddressIecParameter()
        {
            this.Visible = true;
            this.ParameterAccessLevel = ParameterAccessLevel.Administrator;
            this.State = ParameterState.Visibled;
            this.Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    // Because it starts as null, a write made before the user enters an address
                    // fails in ConfigurationPage.
                    Value = null!,
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(1, 999999999)
                }
            };
        }
    }
}
