/*
 * Abstract parameter base for integer input. It creates one editable value slot, initially null,
 * whose editor is an integer number editor bounded by min and max. The parameter is visible,
 * read-write and starts in the NoValue state, so derived types inherit a ready editable slot.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Oblatia.AdminTools.DataModel;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;
using ParTypes = Oblatia.AdminTools.DataModel.ParameterAccessLevel;
using ParStates = Oblatia.AdminTools.DataModel.ParameterState;

#endregion

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public abstract class NumberEditorIntParameter : Parameter
    {
        #region Constructors

        /// <summary>
        /// min and max are passed unchanged to the editor factory; this constructor does not
        /// compare them with each other.
        /// </summary>
        public NumberEditorIntParameter(int min, int max)
        {
            Visible = true;
            ParType = ParTypes.ReadWrite;
            State = ParStates.NoValue;
            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = true, 
                    Value = null,
                    Editor = Editor.CreateCommonNumberEditorIntValue(min, max),
                }
            };
        }

        #endregion
    }
}
