/*
 * Shows one device setting as a two-option choice. UpdateFromModel finds the parameter whose
 * CtrlHeader matches. It then takes the localized title, rebuilds CrcSmsTypes from the fixed value
 * shown at index 1, and copies the current value, its name and the send flag into SelectedCrcSms.
 * Changes raised by SelectedCrcSms are passed on as a notification named PropChange until Dispose
 * removes the handler.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    public class CrcSmsCtrl : ModulSettings
    {
        public string CtrlHeader { get; set; } = "CrcOutSms";

        private string displayName = "CRC в исходящее SMS";

        private System.Collections.ObjectModel.ObservableCollection<ComboBoxItem> crcSmsTypes;

        /// <summary>
        /// One instance is kept for the object's lifetime. UpdateFromModel and ToggleSelection
        /// change its properties in place, so the handler attached in the constructor stays on it.
        /// </summary>
        private ModulParameter selectedCrcSms = new ModulParameter()
        {
            Name = "CRC в исходящее SMS",
        };


        public CrcSmsCtrl()
        {
            SelectedCrcSms.PropertyChanged += PropChange;
        }

        protected void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            var param = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            // If no parameter carries this CtrlHeader, the method returns null and no property
            // changes.
            if (param == null)
                return null;

            DisplayName = param.Title[locale];

            // The `as` yields null when the value with ShowIndex 1 is missing or is not a
            // GsmValueFixed. The list and the selection then keep their old contents, but param is
            // still returned.
            var values = param.GsmValues.FirstOrDefault(x => x.ShowIndex == 1) as GsmValueFixed;
            if (values != null)
            {
                // The explicit cast throws if the fixed value is not a GsmValueUInt8.
                var value = Convert.ToInt32(((GsmValueUInt8)values).Value);

                // Values other than 0 and 1 still add an item with default Key and Name, so the
                // list has one entry per fixed value. For example, fixed values 0, 1 and 2 give
                // three items, and the third is blank.
                CrcSmsTypes = new(values.FixedValues.Select(x => Convert.ToInt32(x.Value) switch
                {
                    0 => new ComboBoxItem { Key = 0, Name = x.Name[locale] },
                    1 => new ComboBoxItem { Key = 1, Name = x.Name[locale] },
                    _ => new ComboBoxItem()
                }));

                SelectedCrcSms.Value = value;
                SelectedCrcSms.Name = ((GsmValueUInt8)values).ValueName[locale];
                SelectedCrcSms.IsToSend = param.Send;
            }

            return param;
        }

        public override void ToggleSelection(bool selected)
        {
            SelectedCrcSms.IsToSend = selected;
        }

        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }

        public ModulParameter SelectedCrcSms { get => selectedCrcSms; set => SetProperty(ref selectedCrcSms, value); }

        public System.Collections.ObjectModel.ObservableCollection<ComboBoxItem> CrcSmsTypes { get => crcSmsTypes; set => SetProperty(ref crcSmsTypes, value); }

        public void Dispose()
        {
            SelectedCrcSms.PropertyChanged -= PropChange;
        }
    }
}
