using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// The state of one module as its replies tell it, in the names the state views show.
    /// </summary>
    public partial class ModulState : ObservableObject
    {
        [ObservableProperty] private string modulType = "";
        [ObservableProperty] private int v0;
        [ObservableProperty] private string phoneNumber = "";
        [ObservableProperty] private string imei = "";
        [ObservableProperty] private string iccid = "";
        [ObservableProperty] private string ip = "";
        [ObservableProperty] private string ipv6 = "";
        [ObservableProperty] private string gprs = "";
        [ObservableProperty] private string frimwareVersion = "";
        [ObservableProperty] private string gainLevel = "";
        [ObservableProperty] private string isInetAccessed = "";
        [ObservableProperty] private string isIpExists = "";
        [ObservableProperty] private string loaderState = "";
        [ObservableProperty] private string mqtt = "";
        [ObservableProperty] private string netRegistration = "";
        [ObservableProperty] private string sysAddr = "";
        [ObservableProperty] private string transVer = "";
        [ObservableProperty] private string dalnovoConnectionState = "";
        [ObservableProperty] private string freqRange = "";
        [ObservableProperty] private string sim = "";
        [ObservableProperty] private string tcpConnectionStatus = "";
        [ObservableProperty] private string csdState = "";
        [ObservableProperty] private string secondSocketState = "";
        [ObservableProperty] private string error = "";

        /// <summary>
        /// Copies a status reply into the shown fields under the view's names, e.g. GainIp fills
        /// IsIpExists and IpDalnovo fills SysAddr. ModulType is left unchanged.
        /// </summary>
        public void Update(StatusDiscConteiner state)
        {
            // Only V0, PhoneNumber and Error get defaults when absent, a null Scope giving V0 0;
            // the other fields take the reply's value as it is, null included.
            V0 = state.Scope?.V0 ?? 0;
            PhoneNumber = state.PhoneNumber ?? "";
            Imei = state.Imei;
            Iccid = state.CCID;
            Ip = state.Ip;
            Ipv6 = state.Ipv6;
            Gprs = state.GprsState;
            FrimwareVersion = state.ModulVers;
            GainLevel = state.NetSignal;
            IsInetAccessed = state.EthernetMode;
            IsIpExists = state.GainIp;
            LoaderState = state.LoaderState;
            Mqtt = state.MQTTState;
            NetRegistration = state.RegistrationState;
            SysAddr = state.IpDalnovo;
            TransVer = state.TransiverVers;
            DalnovoConnectionState = state.DalnovoState;
            FreqRange = state.CurrentFreq;
            Sim = state.SimBalance;
            TcpConnectionStatus = state.TcpConnect;
            CsdState = state.CsdState;
            SecondSocketState = state.TcpConnectInStat;
            Error = state.Error ?? "";
        }
    }
}
