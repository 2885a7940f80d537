using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
    /// <summary>
    /// The authentication level for how to connect to the management server.
    /// </summary>
    public enum DlmsAuthentication
    {
        /// <summary>
        /// There is no authentication.
        /// </summary>
        None = 0,

        /// <summary>
        /// Authentication uses plain text or hashed password.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        Low = 1,

        /// <summary>
        /// Hash is used for password.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        High = 2,

        /// <summary>
        /// Hash is used for password and GMAC block cipher method is used to verify password.
        /// </summary>
        HighGmac = 3
    }
}
