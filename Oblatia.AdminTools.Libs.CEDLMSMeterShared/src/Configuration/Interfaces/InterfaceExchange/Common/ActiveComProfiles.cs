/*
 * Looks up which communication profile the device reports for a given port, matching either the
 * Port enum value or its name. It also deserializes the device's JSON into the DTO these lookups
 * use. A null DTO or a port with no entry yields null, and if a port appears twice FirstOrDefault
 * returns the first entry.
 */
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common
{
    internal static class ActiveComProfiles
    {
        internal static ActiveComProfile? GetActiveComProfileForInterface(Port interfaceType, PortActiveComProfileDTO activeComProfileFromDevice)
        {
            if (activeComProfileFromDevice == null)
            {
                return null;
            }

            return activeComProfileFromDevice.PortActiveComProfile.FirstOrDefault(a => a.Port == interfaceType)?.ActiveComProfile;
        }

        internal static ActiveComProfile? GetActiveComProfileForInterface(string interfaceType, PortActiveComProfileDTO activeComProfileFromDevice)
        {
            if (activeComProfileFromDevice == null)
            {
                return null;
            }

            return activeComProfileFromDevice.PortActiveComProfile.FirstOrDefault(a => a.Port.ToString() == interfaceType)?.ActiveComProfile;
        }

        internal static PortActiveComProfileDTO? ParseActiveComProfile(string? json)
        {
            if (json is not null)
            {
                // Malformed JSON makes JsonSerializer throw, while the JSON literal null yields a
                // null DTO.
                return JsonSerializer.Deserialize<PortActiveComProfileDTO>(json);
            }
            return null;
        }
    }
}
