/*
 * Defines the Activate button command offered on the passive tariff schedule page, with a
 * localized caption and description, an icon and a fixed background colour.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffScheduler.Commands
{
    public class TariffCommandActivate : AtCommand
    {
        /// <summary>
        /// The identifier and the Button type go to the base. The passive page recognises this
        /// command by its type, not by this identifier.
        /// </summary>
        public TariffCommandActivate()
            : base("TariffCommandActivate", AtCommandType.Button)
        {
            Caption = Main.StringLocalizer["Activate"];
            Description = Main.StringLocalizer["ActivateTariffSchedule"];
            CommandIcon = Resources.Ico_Command_Activate;
            BackgroundColor = "#A5C183";
        }
    }
}
