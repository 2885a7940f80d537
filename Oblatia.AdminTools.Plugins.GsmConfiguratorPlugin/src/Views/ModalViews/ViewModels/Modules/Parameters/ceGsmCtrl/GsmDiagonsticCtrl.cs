using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>GSM diagnostics read from the module (D47): registration, operator, circuit and packet
    /// state, cell, area, signal, error rate, MCC, MNC and channel.</summary>
    public class GsmDiagonsticCtrl : ModulSettings
    {
        /// <summary>
        /// These stay null until the first update that finds D47; after it they are never null,
        /// since V returns "" for a gap.
        /// </summary>
        private string modemRegistrationStatus, networkOperatorName, currentCurcuitStatus, packetStatus, cellId, locationId,
            signalQuality, ber, mcc, mnc, channelNumber;
        /// <summary>
        /// This carries only the send flag; it holds no diagnostic value.
        /// </summary>
        private ModulParameter currentValue = new();

        public string CtrlHeader { get; set; } = "D47";
        /// <summary>
        /// The setter replaces the whole object, and ToggleSelection then acts on the new instance.
        /// </summary>
        public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }
        public string ModemRegistrationStatus { get => modemRegistrationStatus; set => SetProperty(ref modemRegistrationStatus, value); }
        public string NetworkOperatorName { get => networkOperatorName; set => SetProperty(ref networkOperatorName, value); }
        public string CurrentCurcuitStatus { get => currentCurcuitStatus; set => SetProperty(ref currentCurcuitStatus, value); }
        public string PacketStatus { get => packetStatus; set => SetProperty(ref packetStatus, value); }
        public string CellId { get => cellId; set => SetProperty(ref cellId, value); }
        public string LocationId { get => locationId; set => SetProperty(ref locationId, value); }
        public string SignalQuality { get => signalQuality; set => SetProperty(ref signalQuality, value); }
        public string Ber { get => ber; set => SetProperty(ref ber, value); }
        public string Mcc { get => mcc; set => SetProperty(ref mcc, value); }
        public string Mnc { get => mnc; set => SetProperty(ref mnc, value); }
        public string ChannelNumber { get => channelNumber; set => SetProperty(ref channelNumber, value); }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // When the model has no D47 parameter, null is returned and the last values shown are
            // kept.
            var param = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            if (param == null)
                return null;
            // V gives "" when index i is past the end or the value converts to null. With nine
            // values, for example, Mnc (index 9) and ChannelNumber (index 10) come out empty.
            string V(int i) => param.GsmValues.Count > i ? Convert.ToString(param.GsmValues[i].Value) ?? "" : "";
            // The value positions 0 to 10 are fixed, so reordering these lines would shift every
            // field.
            ModemRegistrationStatus = V(0);
            NetworkOperatorName = V(1);
            CurrentCurcuitStatus = V(2);
            PacketStatus = V(3);
            CellId = V(4);
            LocationId = V(5);
            SignalQuality = V(6);
            Ber = V(7);
            Mcc = V(8);
            Mnc = V(9);
            ChannelNumber = V(10);
            // Only the send flag is taken from the parameter; these values are shown but never
            // written back here.
            CurrentValue.IsToSend = param.Send;
            return param;
        }

        public override void ToggleSelection(bool selected) => CurrentValue.IsToSend = selected;
    }
}
