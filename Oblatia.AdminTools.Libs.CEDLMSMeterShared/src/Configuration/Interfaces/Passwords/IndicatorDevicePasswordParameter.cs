/*
 * Declares the indicator device password as a password-style parameter. It is checked against the
 * shared PasswordsRules.PasswordIndicatorDeviceMask pattern and bound to the
 * ST_INDICATOR_DEVICE_PASSWORD tag.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.Rules;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    /// <summary>
    /// Добавлено для CE208
    /// </summary>
    [AtLibraryKeyAttribute(@"AT_INDICATOR_DEVICE_PASSWORD")]
    [AtMeta<string>("HES_STATE_KEY", "ST_INDICATOR_DEVICE_PASSWORD")]
    public class IndicatorDevicePasswordParameter : PasswordTemplateParameter
    {
        /// <summary>
        /// The 6 is only the format argument of the localized error message and is not passed to
        /// the base on its own. The final flag is false here, whereas both key parameters pass
        /// true.
        /// </summary>
        public IndicatorDevicePasswordParameter(ICEStringLocalizer local) :
            base(PasswordsRules.PasswordIndicatorDeviceMask,
                string.Format(local[Resources.ERROR_MSG_PASSWORD_INDICATOR_MASK], 6),
                new[] { CommonMethods.GetTagObis(@"ST_INDICATOR_DEVICE_PASSWORD") }, false)
        {
        }
    }
}
