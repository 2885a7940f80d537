/*
 * Base for the information page's display fields: hidden until shown, read-only, and holding one
 * empty string value that Exchange later fills.
 */
using System.Collections.ObjectModel;

using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Information;

public class ReadOnlyTextParameter : Parameter
{
    /// <summary>
    /// One editor instance is shared by every field of this type.
    /// </summary>
    private static readonly Editor _editor = Editor.CreateCommonTextEditor(default, default);

    public ReadOnlyTextParameter()
    {
        Visible = true;
        Editable = false;
        ParameterAccessLevel = ParameterAccessLevel.Read;
        State = ParameterState.Unshow;
        Values = new ObservableCollection<ParameterValue>
        {
            new ParameterValue
            {
                Value = "",
                Editable = false,
                Editor = _editor,
            }
        };
    }
}
