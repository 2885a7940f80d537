/*
 * Presets a display-only, user-level, valid parameter holding one blank text value.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

using System.Collections.ObjectModel;

using Oblatia.AdminTools.DataModel;

public class ReadOnlyTextParameter : Parameter
{
    public ReadOnlyTextParameter()
    {
        Visible = true;
        Editable = false;
        ParameterAccessLevel = ParameterAccessLevel.USER;
        State = ParameterState.VALID;

        // Each instance gets its own collection and entry; only the static editor, which is
        // initialized before any instance is built, is shared.
        Values = new ObservableCollection<ParameterValue>()
        {
            new ParameterValue()
            {
                Value = "",
                Editable = false,
                Editor = _editor
            }
        };
    }

    private static readonly Editor _editor = Editor.CreateCommonTextEditor();
}
