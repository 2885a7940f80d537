namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.BillingPeriodDate
{
    using Oblatia.AdminTools.DataModel;
    using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
    using Oblatia.Hes.Exchanger.Core;

    /// <summary>
    /// BillingPeriodDateParameter.
    /// </summary>
    [AtLibraryKey("AT_BILLING_PERIOD_DAY")]
    [AtCaptionLocalizationKey("AT_BILLING_PERIOD_DAY_CAPTION")]
    public class BillingPeriodDateParameter : BillingPeriodDate
    {
        /// <summary>
        /// .ctor.
        /// </summary>
        /// <param name="localizer">localizer.</param>
        /// <param name="version">version.</param>
        public BillingPeriodDateParameter(ICEStringLocalizer localizer, DeviceVersion version)
            : base(localizer, version)
        {
        }
    }
}
