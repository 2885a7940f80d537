/*
 * Defines the device encryption key parameter by passing 16 and 16 to the password template base,
 * like the authentication and master keys.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_ENCRYPTION_KEY")]
    [AtCaptionLocalizationKey("AT_DEVICE_ENCRYPTION_KEY_CAPTION")]
    public class EncriptionKeyParameter : PasswordTemplateParameter
    {
        public EncriptionKeyParameter() : base(16, 16) { }
    }
}
