/*
 * Declares seven two-column voltage deviation parameters, each of which passes a positive and a
 * negative deviation HES symbol to TwoColumnCommonParameter. Three cover line-to-line pairs AB, BC
 * and CA, three cover phases A, B and C, and one covers the aggregate voltage. The positive symbol
 * always comes first, so it fills Values[0] under the group's positive caption, and the negative
 * symbol fills Values[1]. VoltageDeviationParametersGroup decides from the device version which of
 * these seven are shown and read. None of them holds state beyond what the base constructor sets
 * up.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION_AB")]
    [AtCaptionLocalizationKey("VOLTAGE_DEVIATION_AB")]
    public class VoltageDeviationABParameter : TwoColumnCommonParameter
    {

        /// <summary>
        /// The line-to-line symbols embed the pair in the name, as in Uab. The per-phase symbols
        /// instead add a _PHASE_ suffix to the aggregate names.
        /// </summary>
        public VoltageDeviationABParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UabDevPos", "PHT_UabDevNg")
        {

        }
    }
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION_BC")]
    [AtCaptionLocalizationKey("VOLTAGE_DEVIATION_BC")]
    public class VoltageDeviationBCParameter : TwoColumnCommonParameter
    {

        public VoltageDeviationBCParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UbcDevPos", "PHT_UbcDevNg")
        {

        }
    }
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION_CA")]
    [AtCaptionLocalizationKey("VOLTAGE_DEVIATION_CA")]
    public class VoltageDeviationCAParameter : TwoColumnCommonParameter
    {
        public VoltageDeviationCAParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UcaDevPos", "PHT_UcaDevNg")
        {

        }
    }
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION")]
    [AtCaptionLocalizationKey("VoltageDeviation")]
    public class VoltageDeviationParameter : TwoColumnCommonParameter
    {
        /// <summary>
        /// This aggregate row is used only when the version symbol matches neither CE401 nor any
        /// three-phase SPODES v2 or v4 case.
        /// </summary>
        public VoltageDeviationParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UDevPos", "PHT_UDevNg")
        {

        }
    }
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION_PHASE_A")]
    [AtCaptionLocalizationKey("VOLTAGE_DEVIATION_A")]
    public class VoltageDeviationAParameter : TwoColumnCommonParameter
    {
        /// <summary>
        /// The symbols here are the aggregate ones with a phase suffix, so renaming the aggregate
        /// symbols would not rename these.
        /// </summary>
        public VoltageDeviationAParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UDevPos_PHASE_A", "PHT_UDevNg_PHASE_A")
        {

        }
    }
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION_PHASE_B")]
    [AtCaptionLocalizationKey("VOLTAGE_DEVIATION_B")]
    public class VoltageDeviationBParameter : TwoColumnCommonParameter
    {
        public VoltageDeviationBParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UDevPos_PHASE_B", "PHT_UDevNg_PHASE_B")
        {

        }
    }
    [AtLibraryKey("AT_LINE_VOLTAGE_DEVIATION_PHASE_C")]
    [AtCaptionLocalizationKey("VOLTAGE_DEVIATION_C")]
    public class VoltageDeviationCParameter : TwoColumnCommonParameter
    {
        public VoltageDeviationCParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_UDevPos_PHASE_C", "PHT_UDevNg_PHASE_C")
        {

        }
    }
}
