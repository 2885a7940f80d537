/*
 * Builds the editor controls that the USPD data page displays and that its callbacks and sync
 * handlers share. The constructor splits the supplied tag categories. The category with symbol
 * TAG_CAT_MDI becomes the enumeration list, every other category becomes its own list, and a
 * separate one-tag category backs the serial-number list. The mode combo box is explicitly
 * visible, while the enumeration, serial-number, text-input and button controls start hidden.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas
{
    public class Controls
    {
        /// <summary>
        /// These fields are assigned once in the constructor and shared by reference, so every
        /// holder of this Controls sees the same editors.
        /// </summary>
        public ParameterValue MdiType;
        public ParameterValue PtWidget;
        public ParameterValue MdiEnumeration;
        public ParameterValue MdiSerialNumber;
        public ParameterValue MdiInput;

        public List<ParameterValue> Categories;
        public AtPushButton DataReceiptButton;

        /// <summary>
        /// Because this is a static initializer, the four mode captions are localized once, when
        /// the type is first used. Their order defines the combo indices, and index 0 is the
        /// initial selection in CreateMdiType.
        /// </summary>
        private static List<string> SelectFromMdi = [Main.GetString("CountAllConnectedDevices"), Main.GetString("SelectFromFullListMdi"), Main.GetString("SelectFromListMdiWithSerialNumbers"), Main.GetString("EnteringValuesIntoTextField")];

        public Controls(IEnumerable<MeasurementTagCategory> tagCategories, MeasurementPhysType[] physTypes)
        {
            // This category is not part of tagCategories, so CreateCategories never lists it. It
            // holds a single tag so that the serial-number list box is built with one entry.
            var tagCategorySn = new MeasurementTagCategory("SERIAL_NUMBER_CATEGORY")
            {
                Tags = [new MeasurementDataTag("") { Caption = "" }],
            };
            MdiType = CreateMdiType();
            PtWidget = CreatePtWidget(physTypes);
            MdiEnumeration = CreateMdiCategory(tagCategories);
            MdiSerialNumber = CreateMdiSerialNumber(tagCategorySn);
            MdiInput = CreateMdiInput();
            Categories = CreateCategories(tagCategories);
            DataReceiptButton = CreateDataReceiptButton();
        }

        private static ParameterValue CreateMdiType()
        {
            var mdiType = new ParameterValue
            {
                Editor = Editor.CreateCommonComboBox([.. SelectFromMdi]),
                Symbol = "mdiType",
                Visible = true,
                Value = 0
            };
            return mdiType;
        }

        private static ParameterValue CreatePtWidget(MeasurementPhysType[] physTypes)
        {
            return new ParameterValue()
            {
                Caption = Main.GetString("PhysType"),
                Editor = Editor.CreateCommonListBoxObjectValue(physTypes.ToArray<object>()),
                Tag = physTypes,
                Symbol = "physType"
            };
        }

        /// <summary>
        /// Each control keeps its source category in Tag and reuses its symbol. For example, input
        /// categories TAG_CAT_MDI and TAG_CAT_TARIFF yield one control, for the tariff category.
        /// </summary>
        private static List<ParameterValue> CreateCategories(IEnumerable<MeasurementTagCategory> tagCategories)
        {
            var cats =
                from cat in tagCategories
                where cat.Symbol != "TAG_CAT_MDI"
                select new ParameterValue
                {
                    Caption = cat.Caption,
                    Editor = Editor.CreateCommonListBoxObjectValue(cat.Tags.ToArray<object>()),
                    Tag = cat,
                    Symbol = cat.Symbol
                };
            return cats.ToList();
        }

        private static ParameterValue CreateMdiCategory(IEnumerable<MeasurementTagCategory> tagCategories)
        {
            // This requires a category with symbol TAG_CAT_MDI. Without one, FirstOrDefault
            // returns null and the property reads below throw NullReferenceException.
            var mdiCategory = tagCategories.FirstOrDefault(x => x.Symbol == "TAG_CAT_MDI");
            return new ParameterValue
            {
                Caption = mdiCategory.Caption,
                Editor = Editor.CreateCommonListBoxObjectValue(mdiCategory.Tags.ToArray<object>()),
                Tag = mdiCategory,
                Symbol = mdiCategory.Symbol,
                Visible = false
            };
        }

        /// <summary>
        /// Unlike the other factories, this one is public. It starts both hidden and disabled.
        /// </summary>
        public static ParameterValue CreateMdiSerialNumber(MeasurementTagCategory tagCategory)
        {
            return new ParameterValue
            {
                Caption = Main.GetString("MDI"),
                Editor = Editor.CreateCommonListBoxObjectValue(tagCategory.Tags.ToArray<object>()),
                Tag = tagCategory,
                Symbol = tagCategory.Symbol,
                Visible = false,
                IsEnabled = false
            };
        }

        private static AtPushButton CreateDataReceiptButton()
        {
            return new AtPushButton 
            { 
                Caption = Main.GetString("ReadSn"),
                Visible = false,
            };
        }

        private static ParameterValue CreateMdiInput()
        {
            return new ParameterValue
            {
                Editor = Editor.CreateCommonTextEditor(null, null),
                Visible = false
            };
        }
    }
}
