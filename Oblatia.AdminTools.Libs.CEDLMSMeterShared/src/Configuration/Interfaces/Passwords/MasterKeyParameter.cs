/*
 * Declares the master key as a password-style parameter, bound to the ST_MASTER_KEY tag, with its
 * own library and caption keys.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    [AtLibraryKeyAttribute(@"AT_DEVICE_MASTER_KEY")]
    [AtCaptionLocalizationKeyAttribute(@"AT_DEVICE_MASTER_KEY_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_MASTER_KEY")]
    public class MasterKeyParameter : PasswordTemplateParameter
    {
        /// <summary>
        /// Uses the same 16-character pattern, error text and true flag as the encryption key
        /// parameter. Only the tag and the attribute keys differ.
        /// </summary>
        public MasterKeyParameter(ICEStringLocalizer local) :
            base(@"^([A-Za-z0-9_:;,.@&$\\-]{16,16})$", string.Format(local[Resources.ERROR_MSG_PASSWORD_MASK], 16),
                new[] { CommonMethods.GetTagObis(@"ST_MASTER_KEY") }, true)
        {
        }
    }
}
