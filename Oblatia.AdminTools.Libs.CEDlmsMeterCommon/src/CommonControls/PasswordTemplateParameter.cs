/*
 * Abstract password parameter derived straight from Parameter, so tags come only from the caller
 * and no state key is read from attributes. Its single value slot starts empty, uses a password
 * editor and is checked against the given mask, failing with the fixed localMessage text. By
 * default the parameter is write-only.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public abstract class PasswordTemplateParameter : Parameter
  {

    #region Конструктор класса

    public PasswordTemplateParameter(string mask, string localMessage, Tag[] tags = null, bool onlyWrite = true)
    {
      // Значения по умолчанию
      Visible = true;
      ParameterAccessLevel = onlyWrite ? ParameterAccessLevel.WriteOnly : ParameterAccessLevel.ReadWrite;
      State = ParameterState.NotSet;
      Tags = tags == null ? (new ObservableCollection<Tag>() { }) : new ObservableCollection<Tag>(tags);
      //
      this.Values = new ObservableCollection<ParameterValue>()
      {
        // Значение
        new ParameterValue([
             Validators.MaskValidator(
              mask,
              () => localMessage
             ),
          ])
        {
          Editable = true,
          Editor = Editor.CreateCommonPasswordEditor(),
          Value = ""
        }
      };
    }

    #endregion

  }
}
