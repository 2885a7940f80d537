/*
 * Defines a view-only text parameter holding one non-editable empty value, which starts in the
 * Awaiting state.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;
using ParTypes = Oblatia.AdminTools.DataModel.ParameterAccessLevel;
using ParStates = Oblatia.AdminTools.DataModel.ParameterState;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    public class ReadOnlyTextParameter : Parameter
    {
        /// <summary>
        /// Static, so one text editor instance is shared by every ReadOnlyTextParameter.
        /// </summary>
        private static readonly Editor _editor = Editor.CreateCommonTextEditor();

        public ReadOnlyTextParameter()
        {
            Visible = true;
            Editable = false;
            ParType = ParTypes.View;
            State = ParStates.Awaiting;

            Values = new ObservableCollection<ParValue> { new ParValue() { Value = "", Editable = false, Editor = _editor } };
        }
    }
}
