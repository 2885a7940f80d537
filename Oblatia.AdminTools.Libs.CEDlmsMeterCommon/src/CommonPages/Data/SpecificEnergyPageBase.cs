/*
 * Defines a page of current values whose page data depends on a tariff count supplied by the
 * caller. The count goes from the constructor into CreatePageData, which builds tariff tag
 * categories from it and passes them beside two physical types. The common layout is then applied,
 * and reading uses one shared tag-driven strategy object.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Hes.Exchanger.Core;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data
{
    /// <summary>
    /// Current specific energy values, split into tariff categories.
    /// </summary>
    public class SpecificEnergyPageBase : DataPageBase {
        /// <summary>
        /// This class keeps no copy of tariffsAmount; the count only builds the categories, so each
        /// instance's categories are fixed when it is constructed.
        /// </summary>
        public SpecificEnergyPageBase(
                ICEStringLocalizer localizer,
                int tariffsAmount)
                : base("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE",
                        CreatePageData(localizer, tariffsAmount),
                        ReadingStrategy) {

        }

        /// <summary>
        /// ToArray copies the categories into an array before they are handed to the page data.
        /// </summary>
        private static MeasurementPageData CreatePageData(
                ICEStringLocalizer localizer,
                int tariffsAmount) {
            // Current values only: no period length is given (null), unlike the monthly pages.
            return new MeasurementPageData(
                "DT_CURRENT",
                MeasurementDateTimePeriodKind.Now,
                null,
                2,
                MeasurementChartType.Mixed,
                new[] {
                    PhysTypes.WlPwrLn.Create(localizer).Do((x) => {
                        // The same caption copy is done for both types so their labels are set the
                        // same way.
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.WlTr.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                }, Measurements.CreateTariffsTagCategories(localizer, tariffsAmount).ToArray())
                .Do((x) => {
                    // The layout is applied after both the types and the tariff categories have
                    // been passed to the page data.
                    Layouts.Common.Configure(localizer, x);
                });
        }

        /// <summary>
        /// Readings are driven by the physical type tags rather than a month-based strategy.
        /// </summary>
        private static ReadingStrategy ReadingStrategy { get; } =
                new Reading.Common.PhysTypeTagsMetaStrategy();
    }
}
