/*
 * Base for display-only text parameters that hold one empty, non-editable value until it is
 * filled.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Count;

public class ReadOnlyTextParameter : Parameter
{
    private static readonly Editor _editor = Editor.CreateCommonTextEditor();

    public ReadOnlyTextParameter() : base()
    {
        Visible = true;
        Editable = false;
        ParameterAccessLevel = ParameterAccessLevel.None;
        // Starting as Requested makes CountPage's Exchange read the device for this parameter.
        State = ParameterState.Requested;
        Values = new ObservableCollection<ParameterValue>() {
            new(null){ Value = "", Editable = false, Editor = _editor }
        };
    }
}
