/*
 * View model for a GSM module's working-mode setting. UpdateFromModel finds the model parameter
 * whose CtrlHeader matches this control's header, shows its localized title and, on the UI thread,
 * fills the option list and current selection from its value with ShowIndex 1. Changes on the
 * selected parameter object are re-raised as one general notification, and ToggleSelection only
 * sets whether the setting is sent.
 */
using Avalonia.Threading;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public class WorkingMode_ceGsmCtrl : ModulSettings
    {
        public string CtrlHeader { get; set; } = "MODE";
        private string displayName = "Режим работы модуля";
        private ModulParameter selectedWorkingMode = new ModulParameter() { Name = "Режим работы" };
        private ObservableCollection<ComboBoxItem> workingModes;

        public WorkingMode_ceGsmCtrl()
        {
            // Only the instance created by the field initializer is subscribed here, so its
            // property changes are forwarded through PropChange.
            SelectedWorkingMode.PropertyChanged += PropChange;
        }

        protected void PropChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Raises a notification named "PropChange" rather than a real property name, whatever
            // inner property changed.
            OnPropertyChanged("PropChange");
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            var parameter = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == this.CtrlHeader);
            if (parameter == null)
            {
                // With no matching parameter, the display name and option list keep their previous
                // values.
                return null;
            }

            DisplayName = parameter.Title[locale];
            // The as-cast gives null when that value is not a GsmValueFixed, and then the list and
            // selection are left untouched.
            var modeSettingParam = parameter.GsmValues.FirstOrDefault(x => x.ShowIndex == 1) as GsmValueFixed;
            if (modeSettingParam != null)
            {
                int workingModeInt = Convert.ToInt32(((GsmValueUInt8)modeSettingParam).Value);
                // Post queues the work, so the method returns before WorkingModes and the
                // selection are updated.
                Dispatcher.UIThread.Post(() =>
                {
                    var fixedValues = modeSettingParam.FixedValues;
                    WorkingModes = new ObservableCollection<ComboBoxItem>(fixedValues.Select(x =>
                    {
						// Fixed values 0 to 4 become items keyed by that number; any other value,
						// such as 7, yields an empty ComboBoxItem.
						return Convert.ToInt32(x.Value) switch
						{
							0 => new ComboBoxItem { Key = 0, Name = x.Name[locale] },
							1 => new ComboBoxItem { Key = 1, Name = x.Name[locale] },
							2 => new ComboBoxItem { Key = 2, Name = x.Name[locale] },
							3 => new ComboBoxItem { Key = 3, Name = x.Name[locale] },
							4 => new ComboBoxItem { Key = 4, Name = x.Name[locale] },
							_ => new ComboBoxItem(),
						};

					}));
					SelectedWorkingMode.Value = workingModeInt;
                    SelectedWorkingMode.Name =  ((GsmValueUInt8)modeSettingParam).ValueName[locale];
                    SelectedWorkingMode.IsToSend = parameter.Send;
                });
            }
            return parameter;
        }

        public override void ToggleSelection(bool selected)
        {
            // Only the send flag changes; the selected value stays as it is.
            SelectedWorkingMode.IsToSend = selected;
            return;
        }

        public ObservableCollection<ComboBoxItem> WorkingModes
        {
            get => workingModes;
            set => SetProperty(ref workingModes, value);
        }
        public string DisplayName
        {
            get => displayName;
            set => SetProperty(ref displayName, value);
        }
        public ModulParameter SelectedWorkingMode
        {
            get => selectedWorkingMode;
            set => SetProperty(ref selectedWorkingMode, value);
        }
    }
}
