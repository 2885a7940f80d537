/*
 * A combo box of the two PLC band keys, in the same order as FrequencyBandDictionary.PlcMap, for
 * the G3-PLC+RF device.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_PLC_FREQUENCY_BAND_PARAMETER")]
[AtCaptionLocalizationKey("CE841_PLC_FREQUENCY_BAND_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class PlcFrequencyBandParameter : MultipleListParameter
{
    public PlcFrequencyBandParameter() : base( "FCC", "CEN-A")
    {
    }
}
