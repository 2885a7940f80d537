using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>
    /// Working mode of firmware 2.20 and later (header 68): the mode, and whether a hello message is
    /// sent on connection.
    /// </summary>
    public class WorkingMode_Gx04_2_20 : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> workingModes = [];

        public WorkingMode_Gx04_2_20()
        {
            // The mode is held as a name, not a number, and is left out of Parameters; the two
            // overrides below read and write it by hand.
            SelectedWorkingMode = Param(1, "Режим работы", "SMS");
            IsSendHello = Param(2, "Отправлять приветствие", 0);
            Header = 68;
        }

        public ModulParameter SelectedWorkingMode { get; }
        public ModulParameter IsSendHello { get; }
        public ObservableCollection<ComboBoxItem> WorkingModes { get => workingModes; set => SetProperty(ref workingModes, value); }

        protected override IEnumerable<ModulParameter> Parameters => [IsSendHello];

        /// <summary>Whether the mode is sent under this header (68) rather than the old one (34).</summary>
        public bool IsNewParamsSelected() => SelectedWorkingMode.IsToSend || IsSendHello.IsToSend;

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // Keys become names, so they compare equal to SelectedWorkingMode's string value.
            WorkingModes = new(Items(model, Header, 1, locale).Select(x => new ComboBoxItem { Key = ModeName(Convert.ToInt32(x.Key)), Name = x.Name }));
            // A null value leaves the current mode as it is.
            var value = model?.GetValue(Header, 1);
            if (value != null)
                SelectedWorkingMode.Value = ModeName(Convert.ToInt32(value));
            base.UpdateFromModel(model, locale);
        }

        public override void SetGsmModel(GsmModel model)
        {
            // The mode is written after the base, as value 1 of this header.
            base.SetGsmModel(model);
            // This is the inverse of ModeName for 1, 2 and 6. Any other model value, say 3, reads
            // as "SMS" and is written back as 0.
            model.SetValue(Header, 1, (Convert.ToString(SelectedWorkingMode.Value)) switch { "ClientDALNOVO" => 1, "Server" => 2, "Client" => 6, _ => 0 });
        }

        /// <summary>
        /// Every key other than 1, 2 and 6 falls to "SMS".
        /// </summary>
        private static string ModeName(int value) => value switch { 1 => "ClientDALNOVO", 2 => "Server", 6 => "Client", _ => "SMS" };
    }
}
