using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01
{
    /// <summary>
    /// Balance control of the SIM (header 60): on/off, USSD request, threshold, re-inform period and
    /// the texts of a positive and a negative balance.
    /// </summary>
    public class BalanceControl : ModulParamsSettings
    {
        public BalanceControl()
        {
            IsEnabled = Param(1, "Включено", false);
            UssdRequest = Param(2, "USSD запрос", "*100#");
            // Threshold 0 to 65535; re-inform period in hours, 0 to 255, 24 by default.
            Threshold = Param(3, "Порог", 0, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
            ReInformPeriod = Param(4, "Период повторного информирования, ч", 24, o => DataValidators.ValidationInt(o, 0, 0xFF));
            // Both patterns use index 5, the balance template value, and sit outside Parameters,
            // so base loading, writing, validation and selection skip them.
            PosBalancePattern = Param(5, "Шаблон положительного баланса", "", DataValidators.ValidationBalacePattern);
            NegBalancePattern = Param(5, "Шаблон отрицательного баланса", "", DataValidators.ValidationBalacePattern);
            Header = 60;
        }

        public ModulParameter IsEnabled { get; }
        public ModulParameter UssdRequest { get; }
        public ModulParameter Threshold { get; }
        public ModulParameter ReInformPeriod { get; }
        public ModulParameter PosBalancePattern { get; }
        public ModulParameter NegBalancePattern { get; }

        protected override IEnumerable<ModulParameter> Parameters => [UssdRequest, Threshold, ReInformPeriod];
        protected override IEnumerable<ModulParameter> Flags => [IsEnabled];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            base.UpdateFromModel(model, locale);
            // Patterns are read after the base values; a missing template leaves them unchanged.
            var template = model?.GetParametrs().FirstOrDefault(x => x.Header == Header)?.GsmValues.FirstOrDefault(x => x.ShowIndex == 5) as GsmValueBalanceTemplate;
            if (template == null)
                return;
            PosBalancePattern.Value = template.TemplatePlusValue;
            NegBalancePattern.Value = template.TemplateMinusValue;
        }

        public override void SetGsmModel(GsmModel model)
        {
            base.SetGsmModel(model);
            // Both patterns are written together as one template after the plain values.
            model.UpdateModelBalanceTemlate(PosBalancePattern, NegBalancePattern);
        }
    }
}
