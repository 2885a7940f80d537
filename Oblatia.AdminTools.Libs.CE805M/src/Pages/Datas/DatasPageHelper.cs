/*
 * Static helpers for the data pages. They build MDI and tariff tag categories from number arrays,
 * pull tags out of an object array, and wrap a control in a captioned vertical panel. MdiTagSymbol
 * has the same value Controls uses to pick out the MDI category.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas
{
    public class DatasPageHelper
    {
        public const string MdiTagSymbol = "TAG_CAT_MDI";
        public const string TariffTagSymbol = "TAG_CAT_TARIFF";

        public static MeasurementTagCategory CreateMdiEnumCategory(int[] mdiNumbers, string tagName = MdiTagSymbol)
        {
            string mdiCaption = Main.GetString("MDI");

            // Captions are 1-based while symbols keep the raw number. For example, mdiNumbers [0,
            // 3] yields captions of the localized MDI text followed by 1 and 4, with symbols "0"
            // and "3". An empty array gives a category with no tags.
            var mdiTags = mdiNumbers.Select((mdi, index) => new MeasurementDataTag
            {
                Caption = $"{mdiCaption} {mdi + 1}",
                Symbol = $"{mdi}"
            });

            return new MeasurementTagCategory
            {
                Caption = mdiCaption,
                Symbol = tagName,
                Tags = new System.Collections.ObjectModel.ObservableCollection<MeasurementDataTag>(mdiTags)
            };
        }

        public static MeasurementTagCategory CreateTariffs(int[] tariffNumbers)
        {
            // The same string serves as both symbol and localization key. For example, [1, 2]
            // yields symbols "T1" and "T2", with captions looked up under those keys.
            var tariffs = tariffNumbers.Select((tariff, index) => new MeasurementDataTag
            {
                Caption = Main.GetString($"T{tariff}"),
                Symbol = $"T{tariff}"
            });

            return new MeasurementTagCategory
            {
                Caption = Main.GetString("Tariff"),
                Symbol = TariffTagSymbol,
                Tags = new System.Collections.ObjectModel.ObservableCollection<MeasurementDataTag>(tariffs)
            };
        }

        /// <summary>
        /// obj must be an object[]. Any other type throws InvalidCastException, and null makes
        /// OfType throw ArgumentNullException. Elements that are not tags are dropped, so [tag,
        /// "x"] returns one tag.
        /// </summary>
        public static MeasurementDataTag[] GetObjectTags(object obj)
        {
            return [.. ((object[])obj).OfType<MeasurementDataTag>()];
        }

        /// <summary>
        /// Returns a downward stack containing a label with pv's caption, then pv itself, then an
        /// empty label. pv's width is forced to 140, which overrides any width set before wrapping.
        /// </summary>
        public static ILayout CreateLabeled(ParameterValue pv)
        {
            {
                var label = new ParameterValue()
                {
                    Value = pv.Caption,
                    Editor = Editor.CreateLabel(),
                };

                var newPanel = new AtStackPanel()
                {
                    Orientation = PanelOrientation.Down,
                    Children =
                    {
                        label,
                        pv,
                        new ParameterValue()
                        {
                            Value = "",
                            Editor = Editor.CreateLabel(),
                        }
                    }
                };
                {
                    label.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
                    label.SetProperty<Margin, Space>(new Space(0, 0, 5, 0));
                    label.SetProperty<ForegroundColor, Color>(new Color("#BABABA"));
                }
                {
                    pv.SetProperty<Width, double>(140);
                    pv.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
                }
                {
                    ((ParameterValue)newPanel.Children[2]).SetProperty<Margin, Space>(new Space(0, 1, 0, 0));
                }

                {
                    newPanel.SetProperty<Margin, Space>(new Space(5, 0));
                }
                return newPanel;
            }
        }
    }
}
