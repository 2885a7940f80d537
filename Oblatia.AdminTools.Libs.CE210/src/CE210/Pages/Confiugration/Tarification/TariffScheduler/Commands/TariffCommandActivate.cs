/*
 * Declares the push command that the passive tariff scheduler page matches by type to trigger
 * schedule activation. It sets a localized caption and description, an icon and a background
 * colour.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffScheduler.Commands;

public class TariffCommandActivate: AtCommand
{
    /// <summary>
    /// The command's identifier comes from nameof, so it always matches the class name.
    /// </summary>
    public TariffCommandActivate() : base(nameof(TariffCommandActivate), AtCommandType.Push)
    {
        Caption = Main.StringLocalizer["Activate"];
        Description = Main.StringLocalizer["ActivateTariffSchedule"];
        CommandIcon = Resources.Ico_Command_Activate;
        BackgroundColor = "#A5C183";
    }
}
