/*
 * Byte permission levels that are serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Authorization
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum UserPermissions : byte
    {
        /// <summary>
        /// Numbering starts at 1, so Admin is 2 and SystemAdmin is 3.
        /// </summary>
        User = 1,
        Admin,
        SystemAdmin,
    }
}
