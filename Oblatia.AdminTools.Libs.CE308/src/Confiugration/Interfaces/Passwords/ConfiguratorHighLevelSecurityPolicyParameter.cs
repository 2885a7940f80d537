/*
 * Defines the configurator's high-level GMAC security policy parameter. It is a visible,
 * basic-state, user-enum parameter with one editable value chosen from a three-entry localized
 * combo box.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_CONFIGURATOR_HIGH_LEVEL_GMAC_SECURITY_POLICY")]
    [AtCaptionLocalizationKey("AT_DEVICE_CONFIGURATOR_HIGH_LEVEL_GMAC_SECURITY_POLICY_CAPTION")]
    public class ConfiguratorHighLevelSecurityPolicyParameter : global::AtDataModel.Parameter
    {
        public ConfiguratorHighLevelSecurityPolicyParameter()
        {
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            // The value starts at 0 rather than null as in the per-port parameters; the localized
            // entries are passed as none, authentication, then authentication with encryption.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(Main.GetString("HIGH_LEVEL_GMAC_SECURE_POLICY_None"),
                    Main.GetString("HIGH_LEVEL_GMAC_SECURE_POLICY_Authentication"),
                    Main.GetString("HIGH_LEVEL_GMAC_SECURE_POLICY_AuthenticationEncryption")),
                    Value = 0,
                }
            };
        }
    }
}
