/*
 * Abstract parameter base that builds one combo-box value slot from the given choices. With
 * onlyRead set, the parameter becomes informational and its slot non-editable; otherwise it is
 * read-write and editable. It is visible and starts in the NoValue state with a null value.
 */
#region Usings

using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;

#endregion

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    /// <summary>
    ///     ComboBox параметр с валидацией
    /// </summary>
    public abstract class ComboBoxCommonParameter : Parameter
    {
        #region Constructors

        public ComboBoxCommonParameter(object[] values, bool onlyRead = false)
        {
            Visible = true;
            // onlyRead drives both the parameter access level here and the slot's Editable flag
            // below.
            ParType = onlyRead ? ParTypes.Info : ParTypes.ReadWrite;
            State = ParStates.NoValue;
            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = !onlyRead, 
                    Value = null,
                    EditorObj = Editor.CreateCommonComboBox(values),
                }
            };
        }

        #endregion
    }
}
