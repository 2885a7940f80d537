using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>Firmware update server (FotaSrv): address, port, file, user and password.</summary>
    public class FotaSrv : ModulSettings
    {
        public FotaSrv()
        {
            // Every field raises one change named "FotaSrv", so a listener cannot tell which field
            // changed.
            foreach (var p in new[] { SelectedFotaSrv, IpAddressUpdateServer, PortUpdateServer, UpdateFileName, UserNameUpdateServer, PasswordUpdateServer })
                p.PropertyChanged += (_, _) => OnPropertyChanged(nameof(FotaSrv));
        }

        public string CtrlHeader { get; set; } = "FotaSrv";
        /// <summary>
        /// This has no index and carries only the send flag of the whole parameter.
        /// </summary>
        public ModulParameter SelectedFotaSrv { get; } = new() { Name = "Сервер обновления", CtrlHeader = "FotaSrv" };
        /// <summary>
        /// Indices 1 to 5 select the values of the FotaSrv parameter; the Nullable validator is
        /// used for the address.
        /// </summary>
        public ModulParameter IpAddressUpdateServer { get; } = new() { Name = "Адрес", CtrlHeader = "FotaSrv", Index = 1, Value = "", Validation = DataValidators.ValidationIpOrDnsNullable };
        /// <summary>
        /// The default port 21 lies inside the 0 to 65535 range.
        /// </summary>
        public ModulParameter PortUpdateServer { get; } = new() { Name = "Порт", CtrlHeader = "FotaSrv", Index = 2, Value = 21, Validation = o => DataValidators.ValidationInt(o, 0, 0xFFFF) };
        public ModulParameter UpdateFileName { get; } = new() { Name = "Файл", CtrlHeader = "FotaSrv", Index = 3, Value = "" };
        public ModulParameter UserNameUpdateServer { get; } = new() { Name = "Пользователь", CtrlHeader = "FotaSrv", Index = 4, Value = "" };
        public ModulParameter PasswordUpdateServer { get; } = new() { Name = "Пароль", CtrlHeader = "FotaSrv", Index = 5, Value = "" };

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // When the model has no FotaSrv parameter, null is returned and every field is left
            // untouched.
            var param = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            if (param == null)
                return null;
            // Each field reloads through its own UpdateFromModel; SelectedFotaSrv takes only the
            // send flag from the parameter.
            foreach (var p in new[] { IpAddressUpdateServer, PortUpdateServer, UpdateFileName, UserNameUpdateServer, PasswordUpdateServer })
                p.UpdateFromModel(model, locale);
            SelectedFotaSrv.IsToSend = param.Send;
            return param;
        }

        public override void ToggleSelection(bool selected) => SelectedFotaSrv.IsToSend = selected;
    }
}
