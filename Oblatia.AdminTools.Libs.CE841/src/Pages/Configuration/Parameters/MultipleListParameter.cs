/*
 * Base class for combo-box parameters: the constructor maps each key through Main.GetString and
 * builds one editable value whose combo box lists the results in the order the keys were given.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

public abstract class MultipleListParameter : Parameter
{
    protected MultipleListParameter(params string[] objArr)
    {
        Visible = true;
        State = ParameterState.WRITE_COMPLETED;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        Editable = true;
        // Position follows argument order, so a subclass's first key always ends up as entry 0.
        object[]? editorList = objArr.Select(Main.GetString).ToArray();
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Value = null,
                Editable = true,
                Editor = Editor.CreateCommonComboBox(editorList),
                Hint = HintKey == null ? null : Main.GetString(HintKey)
            }
        };
    }

    protected virtual string? HintKey => null;
}
