/*
 * Defines the configurator security level parameter as a visible, basic-state, user-enum
 * parameter. Its one editable value is picked from a two-entry localized combo box of high and
 * high GMAC levels.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_CONFIGURATOR_SECURITY_LEVEL")]
    [AtCaptionLocalizationKey("AT_DEVICE_CONFIGURATOR_SECURITY_LEVEL_CAPTION")]
    public class ConfiguratorSecurityLevelParameter : global::AtDataModel.Parameter
    {
        public ConfiguratorSecurityLevelParameter()
        {
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            // The value starts at 0 instead of null, unlike the per-port interface parameters, so
            // the parameter carries a value from construction onward.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(Main.GetString("CONFIGURATOR_SECURE_LEVEL_High"),
                    Main.GetString("CONFIGURATOR_SECURE_LEVEL_HighGmac")),
                    Value = 0,
                }
            };
        }
    }
}
