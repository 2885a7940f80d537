using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01
{
    /// <summary>
    /// General settings of GSM 2G modules before firmware 7.0: auto inform, balance control,
    /// position, NarodMon, and the user number and password (header 59).
    /// </summary>
    public class Gx01Before_7_0GeneralSettings : ModulParamsSettings
    {
        public Gx01Before_7_0GeneralSettings()
        {
            UserPassword = Param(1, "Пароль пользователя", "");
            UserNumber = Param(2, "Номер пользователя", "", DataValidators.ValidationPhoneNumberInternNullable);
            Header = 59;
            AutoInform.PropertyChanged += (_, _) => OnPropertyChanged(nameof(AutoInform));
            BalanceControl.PropertyChanged += (_, _) => OnPropertyChanged(nameof(BalanceControl));
            Geo.PropertyChanged += (_, _) => OnPropertyChanged(nameof(Geo));
            NarodMon.PropertyChanged += (_, _) => OnPropertyChanged(nameof(NarodMon));
        }

        public ModulParameter UserPassword { get; }
        public ModulParameter UserNumber { get; }
        public AutoInform AutoInform { get; } = new();
        public BalanceControl BalanceControl { get; } = new();
        public Geo Geo { get; } = new();
        public NarodMon NarodMon { get; } = new();

        /// <summary>
        /// Each part keeps its own header (61, 60, 44 and NarodMon's); this object's own is 59.
        /// </summary>
        private IEnumerable<ModulParamsSettings> Parts => [AutoInform, BalanceControl, Geo, NarodMon];

        /// <summary>
        /// ToggleSelection is inherited, so it marks only the password and number, not the parts.
        /// </summary>
        protected override IEnumerable<ModulParameter> Parameters => [UserPassword, UserNumber];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // Own values first, then each part against the same model.
            base.UpdateFromModel(model, locale);
            foreach (var part in Parts)
                part.UpdateFromModel(model, locale);
        }

        public override void SetGsmModel(GsmModel model)
        {
            base.SetGsmModel(model);
            foreach (var part in Parts)
                part.SetGsmModel(model);
        }

        public void SetGsmModelSelection(GsmModel model)
        {
            // Each header gets the send choice of its own part, not of this object.
            model.SetSendHeader(Header, SelectedForSend);
            foreach (var part in Parts)
                model.SetSendHeader(part.Header, part.SelectedForSend);
        }

        /// <summary>
        /// Own values first, then the parts in order; parts after the first failure are not
        /// validated.
        /// </summary>
        public override ValidationResult Validate() =>
            new[] { base.Validate() }.Concat(Parts.Select(x => x.Validate())).FirstOrDefault(x => x != ValidationResult.Success) ?? ValidationResult.Success;
    }
}
