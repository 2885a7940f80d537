using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01
{
    /// <summary>Communication channels of the GSM 2G module: the same settings as the other legacy modules.</summary>
    public class NetChannelsSettingsGx01 : NetChannelsSettings
    {
    }
}
