using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// A module setting that is one legacy parameter (Header): its values are ModulParameters with
    /// the value's ShowIndex as Index; flags are stored as 1 (on) and 255 (off).
    /// </summary>
    public abstract class ModulParamsSettings : ModulSettings
    {
        private byte header;
        private string displayName = "";

        public byte Header
        {
            get => header;
            // Setting the header pushes it to every value and flag, so subclasses set it only
            // after their parameters exist; a null entry or list here would throw.
            set
            {
                SetProperty(ref header, value);
                foreach (var parameter in Parameters.Concat(Flags))
                    parameter.Header = value;
            }
        }

        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }

        /// <summary>
        /// Two hex digits of the header: header 61 shows as "3D".
        /// </summary>
        public string ParamHeader => Header.ToString("X2");

        /// <summary>The values of the parameter.</summary>
        protected abstract IEnumerable<ModulParameter> Parameters { get; }

        /// <summary>The values that are on/off flags.</summary>
        protected virtual IEnumerable<ModulParameter> Flags => [];

        /// <summary>Makes the parameters with their index, watched for changes.</summary>
        protected ModulParameter Param(int index, string name, object value, ModulParameter.ValidationDelegate validation = null)
        {
            var parameter = new ModulParameter { Index = index, Name = name, Value = value, Validation = validation };
            // Any change of a value is raised as a change of Parameters, which outer settings pass
            // on as a change of themselves.
            parameter.PropertyChanged += (_, _) => OnPropertyChanged(nameof(Parameters));
            return parameter;
        }

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // A null model or a header the model lacks leaves the values, the name and the send
            // choice unchanged.
            if (model == null)
                return;
            var parameter = model.GetParametrs().FirstOrDefault(x => x.Header == Header);
            if (parameter == null)
                return;
            DisplayName = parameter.GetTitle(locale);
            foreach (var value in Parameters)
            {
                value.Header = Header;
                value.UpdateFromModel(model, locale);
            }
            foreach (var flag in Flags)
            {
                flag.Header = Header;
                // Flags are read through the enable-flag path, unlike plain values.
                flag.UpdateEnableFlagFromModel(model, locale);
            }
            // The send choice comes from the model's parameter, after its values are read.
            SelectedForSend = parameter.Send;
        }

        /// <summary>The items of the fixed value at the index, keyed by their values.</summary>
        protected static ObservableCollection<ComboBoxItem> Items(GsmModel model, byte header, int index, string locale)
        {
            // A null model, a missing header or a value that is not fixed gives an empty list; a
            // name missing for the locale shows as empty, and a value that does not convert to int
            // throws.
            var value = model?.GetParametrs().FirstOrDefault(x => x.Header == header)?.GsmValues.FirstOrDefault(x => x.ShowIndex == index) as GsmValueFixed;
            return new((value?.FixedValues ?? []).Select(x => new ComboBoxItem { Key = Convert.ToInt32(x.Value), Name = x.Name.TryGetValue(locale, out var n) ? n : "" }));
        }

        public virtual void SetGsmModel(GsmModel model)
        {
            // The model is dereferenced, so it must not be null; values are written before flags.
            foreach (var value in Parameters)
                model.UpdateModel(value);
            foreach (var flag in Flags)
                model.UpdateModelEnableFlag(flag);
        }

        public override void ToggleSelection(bool selected)
        {
            // Marks each value and flag for sending; this object's own SelectedForSend is left as
            // is.
            foreach (var value in Parameters.Concat(Flags))
                value.IsToSend = selected;
        }

        /// <summary>
        /// Returns the first failure in Parameters order; values after it are not checked, and
        /// flags are never checked.
        /// </summary>
        public override ValidationResult Validate() =>
            Parameters.Select(x => x.Validate(x.Value)).FirstOrDefault(x => x != ValidationResult.Success) ?? ValidationResult.Success;
    }
}
