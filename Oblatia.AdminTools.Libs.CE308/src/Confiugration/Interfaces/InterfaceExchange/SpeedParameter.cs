/*
 * Defines the shared setup for a per-port baud-rate setting. Each derived class, such as the
 * optical one, supplies only its port name. The constructor gives every instance the same visible,
 * basic-level parameter with one editable combo box and no initial selection.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Base for the per-port speed choice. It offers ten baud rates in ascending order, from 300 to
    /// 115200.
    /// </summary>
    [AtCaptionLocalizationKey("AT_INTERFACES_COMM_SPEED_CAPTION")]
    public abstract class SpeedParameter : global::AtDataModel.Parameter
    {
        public string Port { get; }

        public SpeedParameter(string port)
        {
            // The port string is stored as given, and no port gets a different speed list.
            Port = port;
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            // Values holds exactly one entry. Its selection is stored as a position in the list
            // below, so 0 means 300 baud and 9 means 115200. Inserting or reordering items shifts
            // what a saved selection means.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    // The list runs 300, 600, 1200 and so on, doubling up to 38400, then 57600 and
                    // 115200. It is not a doubling series at the top.
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(Main.GetString("COMM_SPEED_Baud300"),
                                                            Main.GetString("COMM_SPEED_Baud600"),
                                                            Main.GetString("COMM_SPEED_Baud1200"),
                                                            Main.GetString("COMM_SPEED_Baud2400"),
                                                            Main.GetString("COMM_SPEED_Baud4800"),
                                                            Main.GetString("COMM_SPEED_Baud9600"),
                                                            Main.GetString("COMM_SPEED_Baud19200"),
                                                            Main.GetString("COMM_SPEED_Baud38400"),
                                                            Main.GetString("COMM_SPEED_Baud57600"),
                                                            Main.GetString("COMM_SPEED_Baud115200")),
                    Value = null,

                }
            };
        }
    }
}
