/*
 * Defines the tariff-schedule activate command under the key "TariffCommandActivate", with a
 * localized caption and description and the activate icon.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.Commands
{
    /// <summary>
    /// Команда, активирующая тарифное расписание.
    /// </summary>
    public class TariffCommandActivate : AtCommand
    {
        public TariffCommandActivate(ICEStringLocalizer localizer)
            : base("TariffCommandActivate")
        {
            Caption = localizer["Activate"];
            Description = localizer["ActivateTariffSchedule"];
            CommandIcon = Resources.Ico_Command_Activate;
        }
    }
}
