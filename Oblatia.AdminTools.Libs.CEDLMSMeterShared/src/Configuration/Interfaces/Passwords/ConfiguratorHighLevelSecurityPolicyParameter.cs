/*
 * Defines a visible, writable configurator parameter that selects the high-level GMAC security
 * policy. It is bound to the ST_HIGH_GMAC_LEVEL_SECURITY_POLICY tag and state key. Its single
 * value is edited through a combo box of three localized options.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords;

using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;

[AtLibraryKey(@"AT_DEVICE_CONFIGURATOR_HIGH_LEVEL_GMAC_SECURITY_POLICY")]
[AtCaptionLocalizationKey(@"AT_DEVICE_CONFIGURATOR_HIGH_LEVEL_GMAC_SECURITY_POLICY_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_HIGH_GMAC_LEVEL_SECURITY_POLICY")]
public class ConfiguratorHighLevelSecurityPolicyParameter : Parameter
{
    public ConfiguratorHighLevelSecurityPolicyParameter(ICEStringLocalizer local)
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.Write;
        State = ParameterState.Normal;

        // The one tag is built by CommonMethods.GetTagObis from the same key string as the
        // HES_STATE_KEY meta attribute above.
        Tags = new ObservableCollection<Tag>
        {
            CommonMethods.GetTagObis(@"ST_HIGH_GMAC_LEVEL_SECURITY_POLICY"),
        };

        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                // The options are listed in the order None, Authentication,
                // AuthenticationEncryption, and Value starts at 0. The ParameterValue itself is
                // constructed with a null argument.
                Editable = true,
                Editor = Editor.CreateCommonComboBox(
                local["HIGH_LEVEL_GMAC_SECURE_POLICY_None"],
                local["HIGH_LEVEL_GMAC_SECURE_POLICY_Authentication"],
                local["HIGH_LEVEL_GMAC_SECURE_POLICY_AuthenticationEncryption"]),
                Value = 0
            }
        };
    }
}
