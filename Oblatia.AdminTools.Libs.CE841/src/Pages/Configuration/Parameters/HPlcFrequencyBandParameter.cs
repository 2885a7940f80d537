/*
 * A combo box offering four HPLC band keys, tagged for three HPLC device versions and built by
 * MultipleListParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_HPLC_FREQUENCY_BAND_PARAMETER")]
[AtCaptionLocalizationKey("CE841_HPLC_FREQUENCY_BAND_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (HPLC+HRF)")]
[AtDeviceVersion("CE841 (HPLC+HRF) V2")]
[AtDeviceVersion("CE841 (HPLC+HRF) V3")]
public class HPlcFrequencyBandParameter : MultipleListParameter
{
    /// <summary>
    /// List positions 0 to 3 cover the same range as the values in FrequencyBandDictionary.HplcMap.
    /// </summary>
    public HPlcFrequencyBandParameter() : base("CE841_HPLC_BAND_1", "CE841_HPLC_BAND_2", "CE841_HPLC_BAND_3", "CE841_HPLC_BAND_4")
	{
	}
}
