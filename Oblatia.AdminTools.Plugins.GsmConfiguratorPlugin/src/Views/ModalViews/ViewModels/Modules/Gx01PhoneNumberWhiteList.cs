using System.Collections.ObjectModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules
{
    /// <summary>A white list of phone numbers of the GSM 2G module (firmware 7.0): on/off and three numbers.</summary>
    public class Gx01PhoneNumberWhiteList : ModulParamsSettings
    {
        public Gx01PhoneNumberWhiteList(byte header)
        {
            IsEnabled = Param(1, "Включено", false);
            // Indexes 2, 3 and 4, shown as numbers 1 to 3; index 1 is the on/off flag.
            NumberList = new(Enumerable.Range(2, 3).Select(i => Param(i, $"Номер {i - 1}", "", DataValidators.ValidationPhoneNumberInternNullable)));
            // Set last: the header setter walks NumberList, which must exist by then.
            Header = header;
        }

        public ModulParameter IsEnabled { get; }
        public ObservableCollection<ModulParameter> NumberList { get; }

        protected override IEnumerable<ModulParameter> Parameters => NumberList;
        protected override IEnumerable<ModulParameter> Flags => [IsEnabled];
    }
}
