/*
 * Pairs a library version string with the attribute entries loaded from its version map. The list
 * is handed out as the same instance, so callers share it.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map
{
    public class DlmsHesVersion
    {
        private readonly List<HesDlms> objectsVersionInfo;

        public string FirmwareVersion { get; }

        public List<HesDlms> GetObjectsVersionInfo()
        {
            return objectsVersionInfo;
        }

        public DlmsHesVersion(string libVersion, List<HesDlms> dlmsVersion)
        {
            FirmwareVersion = libVersion;
            objectsVersionInfo = dlmsVersion;
        }
    }
}
