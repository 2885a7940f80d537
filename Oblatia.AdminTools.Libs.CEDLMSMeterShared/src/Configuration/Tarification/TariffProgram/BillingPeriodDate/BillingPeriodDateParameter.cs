/*
 * Declares the billing period date as a meter parameter bound to the ST_BILLING_PERIOD_END_TIME
 * device state key, which the group exchange code reads through GetStateKey.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.BillingPeriodDate;

/// <summary>
/// All behaviour comes from BillingPeriodDate; this subclass only adds the library and caption
/// keys.
/// </summary>
[AtLibraryKey("AT_BILLING_PERIOD_DAY")]
[AtCaptionLocalizationKey("AT_BILLING_PERIOD_DAY_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_BILLING_PERIOD_END_TIME")]
public class BillingPeriodDateParameter : 
    BillingPeriodDate
{
    /// <summary>
    /// Passes both arguments unchanged to the base constructor and adds no setup, so the editor,
    /// values and initial state all come from the base.
    /// </summary>
    public BillingPeriodDateParameter(
        ICEStringLocalizer localizer,
        DeviceVersion version) : base(localizer, version)
    {      
    }    
}
