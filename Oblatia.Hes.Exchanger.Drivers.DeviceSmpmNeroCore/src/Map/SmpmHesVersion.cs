/*
 * Pairs a version string with the list of HesSmpm entries read from a version map.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Map;

public class SmpmHesVersion
    {
        private readonly List<HesSmpm> objectsVersionInfo; //Все объекты с типом VERSION в конфигурации.
        public string FirmwareVersion { get; }

        /// <summary>
        /// Returns the stored list itself, so changes made by callers are visible here.
        /// </summary>
        public List<HesSmpm> GetObjectsVersionInfo()
        {
            return this.objectsVersionInfo;
        }

        public SmpmHesVersion(string libVersion, List<HesSmpm> smpmVersion)
        {
            FirmwareVersion = libVersion;

            this.objectsVersionInfo = smpmVersion;
        }
    }
