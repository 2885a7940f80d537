/*
 * Read-only selector showing which client receives push messages. SetValue parses a
 * ConnectionTypes name and stores its position in Enum.GetValues, which lists members sorted by
 * value, as the selected index. A parse failure, an unknown value or an exception calls
 * SetState(false).
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Settings;

/// <summary>
/// Клиент, которому отправляются инициативные сообщения
/// </summary>
[AtLibraryKey("AT_PUSH_CLIENT_NAME")]
[AtCaptionLocalizationKey("AT_PUSH_CLIENT_NAME_CAPTION")]  
public class PushClientNameParameter : CommonReadParameter
{
    public PushClientNameParameter(ICEStringLocalizer localizer)
    {
        Visible = true;
        ParType = ParTypes.Selector;
        State = ParStates.NotInRange;

        var parameters = new ObservableCollection<ParValue>();

        parameters.Add(new ParValue
        {
            Editable = false,
            EditorObj = Editor.CreateCommonComboBox(
                localizer["CLIENT_NAME_PublicClient"],
                localizer["CLIENT_NAME_Reader"],
                localizer["CLIENT_NAME_Configurator"],
                localizer["CLIENT_NAME_Initiative"]),
            Value = null
        });

        Values = parameters;
    }

    public override void SetValue(string? val, bool setState = true)
    {
        try
        {
            // Enum.TryParse is case-sensitive here and also accepts numeric strings.
            if (val is not null && Enum.TryParse<ConnectionTypes>(val, out var result))
            {
                // This is a position, not the numeric value: the smallest-valued member gives 0,
                // the next gives 1, and so on.
                int index = Array.IndexOf(Enum.GetValues<ConnectionTypes>(), result);
                // A numeric string that names no declared member, such as "99", still parses but
                // is absent from the array, so the index is -1.
                if (index == -1)
                {
                    _ = SetState(false);
                }
                else
                {
                    Values[0].Value = index;
                    _ = SetState(true);
                }
            }
            else
            {
                _ = SetState(false);
            }
        }
        catch
        {
            _ = SetState(false);
        }
    }
}
