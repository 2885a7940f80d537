/*
 * Fills a two-option selector for the parameter with CtrlHeader "SmsCRC". UpdateFromModel sets the
 * localized DisplayName and rebuilds CrcToSmsTypes from the ShowIndex 1 fixed value. It then
 * writes the current value, its localized name and the send flag into SelectedCrcToSms. Changes on
 * SelectedCrcToSms come back out as a PropChange notification, and Dispose detaches that handler.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    public class CrcToSms : ModulSettings
    {
        public string CtrlHeader { get; set; } = "SmsCRC";

        private string displayName = "CRC to SMS";

        private System.Collections.ObjectModel.ObservableCollection<ComboBoxItem> crcToSmsTypes;

        /// <summary>
        /// This object is updated in place rather than replaced, so the subscription made in the
        /// constructor remains valid.
        /// </summary>
        private ModulParameter selectedCrcToSms = new ModulParameter()
        {
            Name = "CRC to SMS"
        };

        public CrcToSms()
        {
            SelectedCrcToSms.PropertyChanged += PropChange;
        }

        protected void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            var param = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            if (param == null)
                return null;

            DisplayName = param.Title[locale];

            // When no ShowIndex 1 value exists, or it is not a GsmValueFixed, nothing below runs.
            // The parameter is returned unchanged.
            var values = param.GsmValues.FirstOrDefault(x => x.ShowIndex == 1) as GsmValueFixed;
            if (values != null)
            {
                // A fixed value of 0 or 1 becomes an item keyed by that number. Any other value
                // becomes an empty item, so a list of 0, 1 and 5 yields three entries with the
                // last one blank.
                CrcToSmsTypes = new(values.FixedValues.Select(x => Convert.ToInt32(x.Value) switch
                {
                    0 => new ComboBoxItem { Key = 0, Name = x.Name[locale] },
                    1 => new ComboBoxItem { Key = 1, Name = x.Name[locale] },
                    _ => new ComboBoxItem()
                }));

                // The cast throws InvalidCastException if the fixed value is not a GsmValueUInt8.
                SelectedCrcToSms.Value = Convert.ToInt32(((GsmValueUInt8)values).Value);
                SelectedCrcToSms.Name = ((GsmValueUInt8)values).ValueName[locale];
                SelectedCrcToSms.IsToSend = param.Send;
            }

            return param;
        }

        /// <summary>
        /// Overrides the send flag copied from param.Send by the last UpdateFromModel.
        /// </summary>
        public override void ToggleSelection(bool selected)
        {
            SelectedCrcToSms.IsToSend = selected;
        }

        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }

        public ModulParameter SelectedCrcToSms { get => selectedCrcToSms; set => SetProperty(ref selectedCrcToSms, value); }

        public System.Collections.ObjectModel.ObservableCollection<ComboBoxItem> CrcToSmsTypes { get => crcToSmsTypes; set => SetProperty(ref crcToSmsTypes, value); }

        public void Dispose()
        {
            SelectedCrcToSms.PropertyChanged -= PropChange;
        }
    }
}
