/*
 * Defines a one-click list parameter named Commands, flagged as having its own button, with one
 * editable combo slot offering relay turn-on and turn-off.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;
using System.Text;
using static Oblatia.AdminTools.DataModel.ParValue;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Security.Cryptography;

namespace Oblatia.AdminTools.Libs.CE308.Pages.LoadControl.Load
{
    [AtCaptionLocalizationKey("AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER_CAPTION")]
    [AtLibraryKey("AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER")]
    public class SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER : Parameter
    {
        public SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER()
        {
            //Caption - самый первый

            Caption = Main.GetString("Commands");
            ParType = ParTypes.OneClickList;
            HasOwnButton = true;

            Values = new ObservableCollection<ParValue>{
                new ParValue(){
                    // Value 0 selects the first combo entry, so the command defaults to turn-on.
                    Editable = true,
                    Value = 0,
                    EditorObj = Editor.CreateCommonComboBox(Main.GetString("CMD_RELAY_TURN_ON"),Main.GetString("CMD_RELAY_TURN_OFF"))
                },

            };
        }
    }
}
