/*
 * Defines a read-only status parameter, tagged with a library key and a caption localization key,
 * whose constructor sets its identity, visibility and user access level and creates five empty
 * text values.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.DirectAccess.DirectAccessCommand;

[AtLibraryKey("AT_DIRECT_ACCESS_STATUS")]
[AtCaptionLocalizationKey("AT_DIRECT_ACCESS_STATUS_PARAMETER_CAPTION")]
public class DirectAccessStatusParameter : Parameter
{
    /// <summary>
    /// Инициализация.
    /// </summary>
    public DirectAccessStatusParameter()
    {
        // The type name plus a fresh Guid makes each instance's symbol distinct, so two instances
        // never share one.
        Symbol = $"{nameof(DirectAccessStatusParameter)}_{Guid.NewGuid()}";
        Visible = true;
        State = ParameterState.Readonly;
        ParameterAccessLevel = ParameterAccessLevel.User;
        Editable = true;
        // Five value slots, each starting as null, shown through a common text editor and marked
        // not editable at the value level.
        Values = [
            new ParameterValue {
                Editable = false,
                Editor =  Editor.CreateCommonTextEditor(),
                Value = null 
            },
            new ParameterValue {
                Editable = false,
                Editor =  Editor.CreateCommonTextEditor(),
                Value = null 
            },
            new ParameterValue {
                Editable = false,
                Editor =  Editor.CreateCommonTextEditor(),
                Value = null 
            },
            new ParameterValue {
                Editable = false,
                Editor =  Editor.CreateCommonTextEditor(),
                Value = null 
            },
            new ParameterValue {
                Editable = false,
                Editor =  Editor.CreateCommonTextEditor(),
                Value = null 
            }
        ];
    }
}
