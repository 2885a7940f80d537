/*
 * Security policy for the high GMAC level, ordinals 0 to 2; the last three names are second names
 * for them.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.SecureSetup
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum HighGmacLevelSecurePolicyDTO : int
    {
        None,

        Authentication,

        AuthenticationEncryption,
        // names the driver uses
        Nothing = None,
        Authenticated = Authentication,
        Authenticated_encrypted = AuthenticationEncryption,
    }
}
