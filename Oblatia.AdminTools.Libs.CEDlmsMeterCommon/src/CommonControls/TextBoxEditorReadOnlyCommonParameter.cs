/*
 * Read-only text parameter that shows the last string it received; its value slot starts as null
 * and cannot be edited.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class TextBoxEditorReadOnlyCommonParameter : CommonReadParameter
  {

    #region Конструктор класса

		public TextBoxEditorReadOnlyCommonParameter(string relaytionKey = null, Tag[] tags = null) : base(relaytionKey, tags)
		{
			// Значения по умолчанию
			Visible = true;
			State = ParameterState.NotSet;
			ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
			// Editable is cleared on the parameter as well as on its value slot.
			Editable = false;
			//
			this.Values = new ObservableCollection<ParameterValue>()
			{
				// Значение
				new ParameterValue()
				{
					Editable = false,
					Editor = Editor.CreateCommonTextEditor(null, null),
					Value = null
				}
			};
		}

    #endregion

    /// <summary>
    /// Установить состояние параметра
    /// </summary>
    /// <param name="val"></param>
    public override void SetValue(string val, bool setState = true)
    {
      // ExecState is written on both branches without checking setState; a null val keeps the
      // previous text and only records Fail.
      if (val is not null)
      {
        this.Values[0].Value = val;
        this.ExecState = ParameterExecutionState.Success;
      }
      else
      {
        this.ExecState = ParameterExecutionState.Fail;
      }
    }

  }
}
