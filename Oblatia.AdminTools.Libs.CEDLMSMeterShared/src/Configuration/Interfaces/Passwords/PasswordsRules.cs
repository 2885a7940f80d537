namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    /// <summary>
    /// Masks of the meter passwords the password parameters check before writing.
    /// </summary>
    public static class PasswordsRules
    {
        /// <summary>
        /// The indicator (display) password: six digits.
        /// </summary>
        public const string PasswordIndicatorDeviceMask = @"^\d{6}$";
    }
}
