/*
 * Builds preset ParameterValue objects for the UI, each pairing an editor from an Editor factory
 * method with flags. Every preset is visible. Only the plain text and label presets are read-only.
 * The combo box preset stores the selected index in Value. The integer preset also attaches a
 * range validator whose localized error text is looked up when the value is built.
 */
using Oblatia.AdminTools.DataModel;
using System.Diagnostics.CodeAnalysis;
using Oblatia.AdminTools.Libs.CE805M.Common;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers
{
    public static class CreateParValueHelper
    {
        public static ParameterValue CreateDefaultPars()
        {
            return new ParameterValue()
            {
                Editable = false,
                Editor = Editor.CreateCommonTextEditor(),
                Visible = true
            };
        }

        public static ParameterValue CreateDefaultLabel()
        {
            return new ParameterValue()
            {
                Editable = false,
                Editor = Editor.CreateLabel(),
                Visible = true
            };
        }

        /// <summary>
        /// Null limits pass through as null, and non-null limits are narrowed from long to int
        /// before reaching the text editor.
        /// </summary>
        public static ParameterValue CreateDefaultEditablePars(long? minLength = null, long? maxLength = null)
        {
            return new ParameterValue()
            {
                Editable = true,
                Editor = Editor.CreateCommonTextEditor((int?)minLength, (int?)maxLength),
                Visible = true
            };
        }

        public static ParameterValue CreateCheckBoxPars()
        {
            return new ParameterValue()
            {
                Editable = true,
                Editor = Editor.CreateCheckbox(),
                Visible = true
            };
        }

        /// <summary>
        /// Value holds an index into elementsList rather than the element text, so the default 0
        /// selects the first element.
        /// </summary>
        public static ParameterValue CreateComboBoxPars(string[] elementsList, int defaultIndex = 0)
        {
            return new ParameterValue()
            {
                Editable = true,
                Editor = Editor.CreateCommonComboBox(elementsList),
                Visible = true,
                Value = defaultIndex
            };
        }

        /// <summary>
        /// The same min and max feed both the validator and the number editor, so the editor's
        /// range and the validation rule always agree.
        /// </summary>
        public static ParameterValue CreateDefaultEditableIntPars(long min, long max)
        {
            var validators = new System.Collections.Generic.List<ParameterValue.ValidationDelegate>();
            validators?.Add(Validators.MinMaxNullableValidator(min, max, Main.GetString("ErrorInvalidParameterValue")));

            return new ParameterValue(validators?.Count == 0 ? null : validators)
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(min, max),
                Visible = true,
            };
        }

        public static ParameterValue CreateDefaultListBox(string[] elementsList)
        {
            return new ParameterValue()
            {
                Editable = true,
                Editor = Editor.CreateCommonListBox(elementsList),
                Visible = true
            };
        }

        public static ParameterValue CreateDefaultPasswordPars()
        {
            return new ParameterValue()
            {
                Editable = true,
                Editor = Editor.CreateCommonPasswordEditor(),
                Visible = true
            };
        }
    }
}
