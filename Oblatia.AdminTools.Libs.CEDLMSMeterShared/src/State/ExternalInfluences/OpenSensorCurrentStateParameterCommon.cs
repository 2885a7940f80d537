/*
 * Read-only combo parameter that keeps only the lowest bit of a raw sensor byte and uses it to
 * select an item.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class OpenSensorCurrentStateParameterCommon : ComboBoxReadOnlyCommonParameter
    {
        public OpenSensorCurrentStateParameterCommon(ParameterItem[] items) : base(items)
        {
        }

        public override void SetValue(string val, bool setState = true)
        {
            // Example: "3" selects "1" and "2" selects "0". Text that is not a byte from 0 to 255,
            // null included, is ignored and the state does not change.
            if (byte.TryParse(val, out byte bitVal))
            {
                byte OpenSensorState = (byte)(bitVal & 0x01);
                base.SetValue(OpenSensorState.ToString(), setState);
            }
        }
    }
}
