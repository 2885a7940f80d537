/*
 * Defines a visible, writable configurator parameter that chooses between two localized security
 * levels. It is bound to the ST_CONFIGURATOR_SECURITY_LEVEL tag, which matches its HES_STATE_KEY
 * meta value.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords;

using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;

[AtLibraryKey(@"AT_DEVICE_CONFIGURATOR_SECURITY_LEVEL")]
[AtCaptionLocalizationKey(@"AT_DEVICE_CONFIGURATOR_SECURITY_LEVEL_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_CONFIGURATOR_SECURITY_LEVEL")]
public class ConfiguratorSecurityLevelParameter : Parameter
{
    public ConfiguratorSecurityLevelParameter(ICEStringLocalizer local)
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.Write;
        State = ParameterState.Normal;

        Tags = new ObservableCollection<Tag>
        {
            CommonMethods.GetTagObis(@"ST_CONFIGURATOR_SECURITY_LEVEL"),
        };

        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                // The combo box holds two entries in the order High, HighGmac, and the editable
                // value starts at 0.
                Editable = true,
                Editor = Editor.CreateCommonComboBox(
                local["CONFIGURATOR_SECURE_LEVEL_High"],
                local["CONFIGURATOR_SECURE_LEVEL_HighGmac"]),
                Value = 0
            }
        };
    }
}
