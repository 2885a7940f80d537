/*
 * Declares the encryption key as a password-style parameter. Input must be exactly 16 characters
 * from a fixed set, and the parameter is bound to the ST_ENCRYPTION_KEY tag.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    [AtLibraryKeyAttribute(@"AT_DEVICE_ENCRYPTION_KEY")]
    [AtCaptionLocalizationKeyAttribute(@"AT_DEVICE_ENCRYPTION_KEY_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_ENCRYPTION_KEY")]
    public class EncriptionKeyParameter : PasswordTemplateParameter
    {
        /// <summary>
        /// The pattern allows letters, digits, _ : ; , . @ &amp; $, backslash and hyphen. For
        /// example, AbCdEfGh12345678 matches, while 15 characters or a space do not. The 16 also
        /// fills the localized error text.
        /// </summary>
        public EncriptionKeyParameter(ICEStringLocalizer local) :
            base(@"^([A-Za-z0-9_:;,.@&$\\-]{16,16})$",
                string.Format(local[Resources.ERROR_MSG_PASSWORD_MASK], 16), new[] { CommonMethods.GetTagObis(@"ST_ENCRYPTION_KEY") }, true)
        {
        }
    }
}
