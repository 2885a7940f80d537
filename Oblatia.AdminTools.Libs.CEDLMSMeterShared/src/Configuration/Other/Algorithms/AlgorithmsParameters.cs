/*
 * Declares five measurement algorithm parameter types, each a thin subclass of CommonParameters.
 * Each constructor passes the localizer and a fixed, ordered list of string keys to the base, and
 * each class carries attributes that supply a library key and a caption localization key. The
 * power and energy variants of one quantity pass the same key list: five AlgorithmActive keys for
 * active, four AlgorithmReactive keys for reactive. The apparent power type passes sixteen
 * AlgorithmApparent keys. Within each pair, only the attributes tell the two types apart.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using ExchangerCore = Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Algorithms
{
    [AtLibraryKey("AT_ALGORITHM_ACTIVE_POWER")]
    [AtCaptionLocalizationKey("AT_ALGORITHM_ACTIVE_POWER_CAPTION")]
    public class AlgorithmActivePowerParameter : CommonParameters
    {
        /// <summary>
        /// The five keys run from AlgorithmActive_0 to AlgorithmActive_4 in order.
        /// AlgorithmActiveEnergyParameter passes the identical list, so editing only one of the two
        /// lists leaves the pair with different choices.
        /// </summary>
        public AlgorithmActivePowerParameter(ExchangerCore.ICEStringLocalizer localizer) : base(localizer,
            "AlgorithmActive_0",
            "AlgorithmActive_1",
            "AlgorithmActive_2",
            "AlgorithmActive_3",
            "AlgorithmActive_4")
        {

        }
    }

    [AtLibraryKey("AT_ALGORITHM_ACTIVE_ENERGY")]
    [AtCaptionLocalizationKey("AT_ALGORITHM_ACTIVE_ENERGY_CAPTION")]
    public class AlgorithmActiveEnergyParameter : CommonParameters
    {
        public AlgorithmActiveEnergyParameter(ExchangerCore.ICEStringLocalizer localizer) : base(localizer,
            "AlgorithmActive_0",
            "AlgorithmActive_1",
            "AlgorithmActive_2",
            "AlgorithmActive_3",
            "AlgorithmActive_4")
        {

        }
    }

    [AtLibraryKey("AT_ALGORITHM_REACTIVE_POWER")]
    [AtCaptionLocalizationKey("AT_ALGORITHM_REACTIVE_POWER_CAPTION")]
    public class AlgorithmReactivePowerParameter : CommonParameters
    {
        /// <summary>
        /// Passes four keys, AlgorithmReactive_0 to AlgorithmReactive_3, which is the same list
        /// AlgorithmReactiveEnergyParameter passes below.
        /// </summary>
        public AlgorithmReactivePowerParameter(ExchangerCore.ICEStringLocalizer localizer) : base(localizer,
            "AlgorithmReactive_0",
            "AlgorithmReactive_1",
            "AlgorithmReactive_2",
            "AlgorithmReactive_3")
        {

        }
    }

    [AtLibraryKey("AT_ALGORITHM_REACTIVE_ENERGY")]
    [AtCaptionLocalizationKey("AT_ALGORITHM_REACTIVE_ENERGY_CAPTION")]
    public class AlgorithmReactiveEnergyParameter : CommonParameters
    {
        public AlgorithmReactiveEnergyParameter(ExchangerCore.ICEStringLocalizer localizer) : base(localizer,
            "AlgorithmReactive_0",
            "AlgorithmReactive_1",
            "AlgorithmReactive_2",
            "AlgorithmReactive_3")
        {

        }
    }


    [AtLibraryKey("AT_ALGORITHM_APPARENT_POWER")]
    [AtCaptionLocalizationKey("AT_ALGORITHM_APPARENT_POWER_CAPTION")]
    public class AlgorithmApparentPowerParameter : CommonParameters
    {
        /// <summary>
        /// Passes sixteen keys, AlgorithmApparent_0 through AlgorithmApparent_15, numbered without
        /// gaps and in ascending order.
        /// </summary>
        public AlgorithmApparentPowerParameter(ExchangerCore.ICEStringLocalizer localizer) : base(localizer,
            "AlgorithmApparent_0",
            "AlgorithmApparent_1",
            "AlgorithmApparent_2",
            "AlgorithmApparent_3",
            "AlgorithmApparent_4",
            "AlgorithmApparent_5",
            "AlgorithmApparent_6",
            "AlgorithmApparent_7",
            "AlgorithmApparent_8",
            "AlgorithmApparent_9",
            "AlgorithmApparent_10",
            "AlgorithmApparent_11",
            "AlgorithmApparent_12",
            "AlgorithmApparent_13",
            "AlgorithmApparent_14",
            "AlgorithmApparent_15")
        {

        }
    }
}
