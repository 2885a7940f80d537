/*
 * Defines the device master key parameter by passing 16 and 16 to the password template base, as
 * the other keys do.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_MASTER_KEY")]
    [AtCaptionLocalizationKey("AT_DEVICE_MASTER_KEY_CAPTION")]
    public class MasterKeyParameter : PasswordTemplateParameter
    {
        public MasterKeyParameter() : base(16, 16) { }
    }
}
