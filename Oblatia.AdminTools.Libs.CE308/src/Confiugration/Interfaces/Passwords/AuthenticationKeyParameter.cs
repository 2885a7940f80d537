/*
 * Defines the device authentication key parameter by passing 16 and 16 to the password template
 * base, matching the encryption and master key parameters.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_AUTHENTICATION_KEY")]
    [AtCaptionLocalizationKey("AT_DEVICE_AUTHENTICATION_KEY_CAPTION")]
    public class AuthenticationKeyParameter: PasswordTemplateParameter
    {
        public AuthenticationKeyParameter(): base(16,16) { }
    }
}
