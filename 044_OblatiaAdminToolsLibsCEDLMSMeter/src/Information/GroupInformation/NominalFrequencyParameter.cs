using Oblatia.AdminTools.DataModel.EventArguments;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Interfaces;
using Oblatia.AdminTools.Libs.CEDevice.Interfaces.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Interfaces;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    /// <summary>
    /// Read-only text field for the nominal frequency. It adds nothing to the base editor apart
    /// from its keys.
    /// </summary>
    [AtLibraryKey("AT_NOMINAL_FREQUENCY")]
    [AtCaptionLocalizationKey("AT_NOMINAL_FREQUENCY_CAPTION")]
    public class NominalFrequencyParameter : TextBoxEditorReadOnlyParameter
    {
        public NominalFrequencyParameter()
        {

        }
    }
}
