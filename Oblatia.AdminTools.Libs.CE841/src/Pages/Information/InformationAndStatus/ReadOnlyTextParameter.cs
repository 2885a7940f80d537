/*
 * Serves as the base for the CE841 information parameters: each is visible, not editable, valid
 * and holds one empty text value.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Shared;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

public class ReadOnlyTextParameter : Parameter
{


    /// <summary>
    /// This field is static, so every instance and subclass shares one editor.
    /// </summary>
    static readonly Editor _editor = Editor.CreateCommonTextEditor();
    public ReadOnlyTextParameter()
    {
        Visible = true;
        // Editing is turned off both here and on the single value below.
        Editable = false;
        ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
        // The parameter starts valid even though its value is empty.
        State = ParameterState.Valid;
        Values = new ObservableCollection<ParameterValue>
        {
            new ParameterValue
            {
                Value = string.Empty,
                Editable = false,
                Editor = _editor
            }
        };
    }
}
