using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>
    /// A ceGSMctrl setting chosen from the named values of its parameter (CtrlHeader, first value);
    /// the derived classes give the choice and its list the names their views bind.
    /// </summary>
    public abstract class CtrlChoiceSettings : ModulSettings
    {
        private string displayName = "";
        private ObservableCollection<ComboBoxItem> choices = [];

        protected CtrlChoiceSettings(string ctrlHeader, string name)
        {
            CtrlHeader = ctrlHeader;
            Choice = new ModulParameter { Name = name, CtrlHeader = ctrlHeader, Index = 1, Value = 0 };
            // An empty property name announces that every property changed, so all bindings
            // refresh.
            Choice.PropertyChanged += (_, _) => OnPropertyChanged(string.Empty);
        }

        public string CtrlHeader { get; set; }
        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }
        protected ModulParameter Choice { get; }
        /// <summary>
        /// Unlike SetProperty, this setter always notifies, even when it is given the same
        /// collection.
        /// </summary>
        protected ObservableCollection<ComboBoxItem> Choices { get => choices; set { choices = value; OnPropertyChanged(string.Empty); } }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // When the model has no parameter with this CtrlHeader, null is returned and every
            // current value is kept.
            var param = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            if (param == null)
                return null;
            DisplayName = param.GetTitle(locale);
            // The list and value change only when the entry at ShowIndex 1 is a fixed-value entry;
            // the send flag is updated in either case.
            if (param.GsmValues.FirstOrDefault(x => x.ShowIndex == 1) is GsmValueFixed values)
            {
                // A name missing for the locale becomes empty. Convert.ToInt32 throws on text that
                // is not a number.
                Choices = new(values.FixedValues.Select(x => new ComboBoxItem { Key = Convert.ToInt32(x.Value), Name = x.Name.TryGetValue(locale, out var n) ? n : "" }));
                Choice.Value = Convert.ToInt32(values.Value);
                // Without a name for the locale, the name set in the constructor is kept.
                Choice.Name = values.ValueName.TryGetValue(locale, out var name) ? name : Choice.Name;
            }
            Choice.IsToSend = param.Send;
            return param;
        }

        public override void ToggleSelection(bool selected) => Choice.IsToSend = selected;
    }
}
