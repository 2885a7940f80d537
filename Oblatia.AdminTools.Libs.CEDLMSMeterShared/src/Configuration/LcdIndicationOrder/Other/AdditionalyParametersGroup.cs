/*
 * Assembles the additional LCD indication settings group, choosing which of the supplied
 * parameters appear by testing substrings of the device version symbol. The base receives an empty
 * list, and the constructor then replaces Parameters. Parameters whose conditions do not match are
 * accepted but never added. The order of the Add calls sets their order in the list.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
  public class AdditionalyParametersGroup : OtherGroupCommon
  {
    public AdditionalyParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, IndicationPoorNetworkQualitySignParameter indicationPoorNetworkQualitySignParameter, 
      IndicationPhaseSequenceErrorIndicatorParameter indicationPhaseSequenceErrorIndicatorParameter, IndicationInactivityTimeParameter indicationInactivityTimeParameter, AllParametersByButtonsDisplayParameter allParametersByButtonsDisplayParameter, 
      SynchronizationTimeFromButtonsParameter synchronizationTimeFromButtonsParameter, LanguageTurnOnParameter languageTurnOnParameter) : base(runtime, version, localizer, localizer["IndicationAdditionaly"], [])
    {
      // The poor network quality sign is included for every version.
      Parameters = new ObservableCollection<Parameter>
      {
        indicationPoorNetworkQualitySignParameter
      };

      // Параметры доступные только в CE207 и CE307
      if (Constants.MetersPhase3General.Any(a => version.Symbol.Contains(a)))
      {
        // Needs both a match in Constants.MetersPhase3General and "CE207" or "CE307" in the
        // symbol.
        if (version.Symbol.Contains("CE207") || version.Symbol.Contains("CE307"))
          Parameters.Add(indicationPhaseSequenceErrorIndicatorParameter);
      }

      // Параметры доступные только в CE40x
      if (version.Symbol.Contains("SPODES v4"))
      {
        // Added for any symbol containing "SPODES v4", independent of the model checks.
        Parameters.Add(indicationInactivityTimeParameter);
      }

      // Параметры доступные только в CE208 и CE308
      if (version.Symbol.Contains("CE308") || version.Symbol.Contains("CE208"))
      {
        // The three button and language parameters require "CE208" or "CE308" together with
        // "SPODES v2", and are added in this order.
        if (version.Symbol.Contains("SPODES v2"))
        {
          Parameters.Add(allParametersByButtonsDisplayParameter);
          Parameters.Add(synchronizationTimeFromButtonsParameter);
          Parameters.Add(languageTurnOnParameter);
        }
      }
    }
  }
}
