/*
 * Holds the resource keys and flags for one physical quantity and turns them into a localized
 * MeasurementPhysType. Missing caption keys are derived from Symbol, and a missing localizer or
 * translation falls back to the raw key text.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
    public class PhysTypeDefinition
    {
        public PhysTypeDefinition(
                string Symbol,
                string UnitCaptionKey = "MEAS_U_NONE",
                string CaptionKey = null,
                string ShortCaptionKey = null,
                bool AllowMetricPrefixUsage = true,
                string AdditionalIdentifier = null)
        {
            this.Symbol = Symbol;
            this.UnitCaptionKey = UnitCaptionKey;
            this.CaptionKey = CaptionKey;
            this.ShortCaptionKey = ShortCaptionKey;
            this.AllowMetricPrefixUsage = AllowMetricPrefixUsage;
            this.AdditionalIdentifier = AdditionalIdentifier;
        }

        public string Symbol { get; init; }

        public string UnitCaptionKey { get; init; }

        public string CaptionKey { get; init; }

        public string ShortCaptionKey { get; init; }

        public bool AllowMetricPrefixUsage { get; init; }

        public string AdditionalIdentifier { get; init; }

        public MeasurementPhysType Create(
                ICEStringLocalizer localizer,
                bool selected = false)
        {
            // With no CaptionKey the symbol itself is the key; when both are null the key is "".
            string captionKey = CaptionKey ?? Symbol ?? "";
            // For example, Symbol "P" gives "P.short"; a null Symbol gives ".short".
            string shortCaptionKey = ShortCaptionKey ?? (Symbol + ".short");

            // When the localizer is null, or its lookup returns null, the key itself becomes the
            // displayed text.
            return new MeasurementPhysType
            {
                Symbol = Symbol,
                Caption = localizer?[captionKey] ?? captionKey,
                ShortCaption = localizer?[shortCaptionKey] ?? shortCaptionKey,
                Unit = (UnitCaptionKey == null) ? null : (localizer?[UnitCaptionKey] ?? UnitCaptionKey),
                AdditionalIdentifier = AdditionalIdentifier,
                AllowMetricPriffixUsage = AllowMetricPrefixUsage,
                Selected = selected
            };
        }
    }
}
