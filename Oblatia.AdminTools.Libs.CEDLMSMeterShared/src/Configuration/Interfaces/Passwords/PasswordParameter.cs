/*
 * Declares three password-style parameters: the reader password, the configurator password and the
 * authentication key. Each one is bound through attributes to a library key, a caption key and an
 * HES state key. Each passes to PasswordTemplateParameter a validation pattern, an error message
 * built with the required length, and the OBIS tag for its state key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_READER_PASSWORD")]
    [AtCaptionLocalizationKey("AT_DEVICE_READER_PASSWORD_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_ACCESS_PASSWORD_LEVEL_READER")]
    public class PasswordParameter : PasswordTemplateParameter
    {
        /// <summary>
        /// The pattern accepts exactly 8 characters, drawn from letters, digits and a fixed set of
        /// punctuation. The same 8 is put into the localized error message.
        /// </summary>
        public PasswordParameter(ICEStringLocalizer local) : base(@"^([A-Za-z0-9_:;,.@&$\\-]{8,8})$",
            string.Format(local[Resources.ERROR_MSG_PASSWORD_MASK], 8),
            new[]
            {
                CommonMethods.GetTagObis("ST_ACCESS_PASSWORD_LEVEL_READER")
            },
            true)
        {
        }
    }

    [AtLibraryKey("AT_DEVICE_CONFIGURATOR_PASSWORD")]
    [AtCaptionLocalizationKey("AT_DEVICE_CONFIGURATOR_PASSWORD_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR")]
    public class ConfiguratorPasswordParameter : PasswordTemplateParameter
    {
        /// <summary>
        /// The same character set as the reader password, but exactly 16 characters are required.
        /// </summary>
        public ConfiguratorPasswordParameter(ICEStringLocalizer local) : base(@"^([A-Za-z0-9_:;,.@&$\\-]{16,16})$",
            string.Format(local[Resources.ERROR_MSG_PASSWORD_MASK], 16),
            new[]
            {
                CommonMethods.GetTagObis("ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR")
            },
            true)
        {
        }
    }

    [AtLibraryKey("AT_DEVICE_AUTHENTICATION_KEY")]
    [AtCaptionLocalizationKey("AT_DEVICE_AUTHENTICATION_KEY_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_AUTHENTICATION_KEY")]
    public class AuthenticationKeyParameter : PasswordTemplateParameter
    {
        /// <summary>
        /// The same 16-character rule as the configurator password. This matches KeysAction, which
        /// refuses key values whose length is not 16.
        /// </summary>
        public AuthenticationKeyParameter(ICEStringLocalizer local) : base(@"^([A-Za-z0-9_:;,.@&$\\-]{16,16})$",
            string.Format(local[Resources.ERROR_MSG_PASSWORD_MASK], 16),
            new[]
            {
                CommonMethods.GetTagObis("ST_AUTHENTICATION_KEY")
            },
            true)
        {
        }
    }
}
