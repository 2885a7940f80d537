/*
 * Holds constants shared by the map code: library name parts, the map and association file names,
 * and the device-identifying symbols. ExtendedDictionary lists the only values LoadMap accepts for
 * each extended attribute of a map entry.
 */
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process
{
    internal static class Common
    {
        internal const string LibFolderNamePart = "Oblatia.Hes.Exchanger.Drivers";
        /// <summary>
        /// Evaluates to "Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore".
        /// </summary>
        internal const string LibCommonNamePart = LibFolderNamePart + ".DeviceDlmsCore";
        /// <summary>
        /// Expression-bodied, so every access builds a new dictionary. Changes made by a caller are
        /// not kept, and LoadMap rebuilds it for each extended attribute it checks. LoadMap
        /// compares the members by ToString, so XML values must be these enum member names.
        /// </summary>
        internal static Dictionary<MapObject.ExtendedType, HashSet<object>> ExtendedDictionary => new()
        {
            {
                MapObject.ExtendedType.View,
                new()
                {
                    MapObject.View.ProfileScaler,
                    MapObject.View.CaptureObject
                }
            },
            {
                MapObject.ExtendedType.Format,
                new()
                {
                    MapObject.Format.Ip,
                    MapObject.Format.Seconds,
                    MapObject.Format.GsmModuleState,
                    MapObject.Format.GsmModuleType,
                    MapObject.Format.GsmModule,
                    MapObject.Format.States,
                }
            },
            {
                MapObject.ExtendedType.Standart,
                new()
                {
                    MapObject.Standart.None,//<Standard v="None"/> -Этим тегом обозначают объекты, которые не отвечают никаким внешним классификаторам или спецификациям.            
                    MapObject.Standart.Internal,//<Standard v="Internal"/> -Этим тегом обозначают объекты, которые принадлежат многократно используемым библиотекам Прибора. (объекты-заменители - не используются)            
                    MapObject.Standart.Sto,//<Standard v="Sto"/> -Этим тегом обозначают объекты, которые распределены стандартом СТО 34.01-5.1-013-2019.
                }
            },
            {
                MapObject.ExtendedType.Operation,
                new()
                {
                    MapObject.Operation.Read,
                    MapObject.Operation.Write,
                }
            }
        };
        internal const string ProtoMapName = "PROTO_MAP_SPODES";
        internal const string AssociationFileNameLast = "_OBJECTS.xml";
        private static readonly string[] DeviceIdentifyingObjects = ["ST_DEVICE_TYPE", "ST_SPODES_SPECIFICATION_VERSION", "ST_INVOCATION_COUNTER", "ST_FIRMWARE"];

    }
}
