/*
 * Picks, from a map object's version table, the first entry whose SPODES name matches, whose
 * device-type list contains the device type and whose firmware pattern the device firmware
 * satisfies; null if none does.
 */
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process
{
    internal static class MapObjectCheck
    {
        internal static DlmsVersion? CheckSupportObjectInCurrentVersion(this Dictionary<DlmsVersion, string[]> Version, string spodes, FirmwareVersion version, string deviceType)
        {
            foreach (var kvp in Version)
            {
                if (kvp.Key.Spodes != spodes) continue;
                if (!kvp.Value.Contains(deviceType)) continue;
                // An empty firmware pattern accepts any firmware.
                if (string.IsNullOrEmpty(kvp.Key.Firmware)) return kvp.Key;
                var isValid = true;
                var split = kvp.Key.Firmware.Split(".");
                for (int i = 0; i < split.Count(); i++)
                {
                    var sym = split[i];
                    var forVersion = version.V.Count() > i ? version.V[i] : null;
                    // A device firmware with fewer parts than the pattern is accepted on the parts
                    // compared so far.
                    if (forVersion == null)
                    {
                        return isValid ? kvp.Key : null;
                    }
                    // A "+" part ends the check and accepts all remaining parts.
                    if (sym == "+")
                    {
                        return isValid ? kvp.Key : null;
                    }
                    else if (String.Compare(sym.PadLeft(3), forVersion.PadLeft(3)) <= 0)
                    {
                        // Parts are left-padded to three characters so numbers compare by value:
                        // pattern "1.5" against firmware "1.12" compares "  5" with " 12" and
                        // passes, while against "1.3" it fails and the next entry is tried.
                        isValid = true;
                    }
                    else
                    {
                        isValid = false;
                        break;
                    }
                }
                // A failing part stops the loop, so isValid holds the verdict for all parts.
                if (isValid) return kvp.Key;
            }
            return null;
        }
    }
}
