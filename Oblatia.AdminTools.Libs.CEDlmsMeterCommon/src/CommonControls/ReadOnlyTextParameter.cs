/*
 * Display-only text parameter that can be created directly. It is typed as Info and is
 * non-editable at both the parameter and the value level. It starts in the Ok state with an empty
 * string, and every instance shows its text through one shared text editor.
 */
#region Usings

using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;
using ParTypes = Oblatia.AdminTools.DataModel.ParameterAccessLevel;
using ParStates = Oblatia.AdminTools.DataModel.ParameterState;

#endregion

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    /// <summary>
    ///     Параметр только для просмотра: текстовое окно
    /// </summary>
    public class ReadOnlyTextParameter : Parameter
    {

        #region Static and constant fields

        /// <summary>
        /// Created once when the type is initialized and reused by every instance, so any change
        /// made to this editor object is seen by all ReadOnlyTextParameter values.
        /// </summary>
        private static readonly Editor _editor = Editor.CreateCommonTextEditor();
        #endregion

        #region Constructors

        public ReadOnlyTextParameter()
        {
            Visible = true;
            Editable = false;
            ParType = ParTypes.Info;
            // Unlike the editable parameter bases, this starts as Ok with an empty string rather
            // than NoValue with null.
            State = ParStates.Ok;
            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Value = "",
                    Editable = false,
                    Editor = _editor,
                }
            };
        }

        #endregion

    }
}
