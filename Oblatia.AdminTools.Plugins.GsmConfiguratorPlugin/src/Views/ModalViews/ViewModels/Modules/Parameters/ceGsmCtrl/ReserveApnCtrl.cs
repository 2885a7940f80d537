using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>A reserve APN of the ceGSMctrl module (APN2 to APN6): the values of a reserve APN, by CtrlHeader.</summary>
    public class ReserveApnCtrl : ReserveAPN
    {
        /// <summary>
        /// The constructor gives these values Index 1 to 8 in this order, so reordering the list
        /// changes the index each value is read and written under.
        /// </summary>
        private IEnumerable<ModulParameter> Values => [AccessPoint, Login, SelectedAuthType, SelectedFlag, Mcc_mnc, Password, RegistrationTime, PacketRetries];

        public ReserveApnCtrl()
        {
            int index = 1;
            foreach (var value in Values)
                value.Index = index++;
        }

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // Returns with nothing changed when the model is null or has no parameter with this
            // CtrlHeader.
            var param = model?.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            if (param == null)
                return;
            DisplayName = param.GetTitle(locale);
            foreach (var value in Values)
            {
                // CtrlHeader is copied to each value on every update and every write, since it can
                // be set after the constructor has run.
                value.CtrlHeader = CtrlHeader;
                value.UpdateFromModel(model, locale);
            }
            SelectedForSend = param.Send;
        }

        public override void SetGsmModel(GsmModel model)
        {
            foreach (var value in Values)
            {
                value.CtrlHeader = CtrlHeader;
                model.UpdateModelCtrl(value);
            }
        }
    }
}
