/*
 * Groups two phone-number whitelists into one settings block that loads them from a GsmModel,
 * writes their values and send flags back, toggles their selection together and validates them. An
 * edit in either list is raised again as a property change on the group, so one listener on the
 * group sees both.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules
{
    public partial class Gx01WhitelistSettingsGroup : ModulSettings
    {
        [ObservableProperty]
        private Gx01PhoneNumberWhiteList _whiteList1 = new Gx01PhoneNumberWhiteList(84);
        [ObservableProperty]
        private Gx01PhoneNumberWhiteList _whiteList2 = new Gx01PhoneNumberWhiteList(85);

        [ObservableProperty]
        private string _displayName = "Белые списки телефонных номеров  (доступны с версии ВПО модуля 7.0)";

        public Gx01WhitelistSettingsGroup()
        {
            WhiteList1.PropertyChanged += PropChange;
            WhiteList2.PropertyChanged += PropChange;
        }

        private void PropChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The name passed here is not a member of the group, but listeners that react to any
            // change still get notified, such as the parent's save throttle.
            OnPropertyChanged("PropChange");
        }

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The group title comes from the first group parameter that holds WhiteList1's header.
            // If none matches, or the locale has no entry and name stays null, the default
            // DisplayName is kept.
            var found = model.GroupParameters.FirstOrDefault(x => x.GroupParam.Any(p => p.Header == WhiteList1.Header));
            if (found != null)
            {
                found.Name.TryGetValue(locale, out var name);
                DisplayName = name ?? DisplayName;
            }
            WhiteList1.UpdateFromModel(model, locale);
            WhiteList2.UpdateFromModel(model, locale);
        }

        public void SetGsmModel(GsmModel model)
        {
            WhiteList1.SetGsmModel(model);
            WhiteList2.SetGsmModel(model);
        }

        public override void ToggleSelection(bool selected)
        {
            WhiteList1.SelectedForSend = selected;
            WhiteList2.SelectedForSend = selected;
        }

        public void SetGsmModelSelection(GsmModel model)
        {
            model.SetSendHeader(WhiteList1.Header, WhiteList1.SelectedForSend);
            model.SetSendHeader(WhiteList2.Header, WhiteList2.SelectedForSend);
        }

        public override ValidationResult Validate()
        {
            var errors = new System.Collections.Generic.List<ValidationResult>
            {
                WhiteList1.Validate(),
                WhiteList2.Validate()
            };
            // ValidationResult.Success is null, so this picks the first real error, with
            // WhiteList1's taking precedence over WhiteList2's. When there is no error, the null
            // falls through to Success.
            var result = errors.FirstOrDefault(x => x != ValidationResult.Success);
            return result ?? ValidationResult.Success;
        }
    }
}
