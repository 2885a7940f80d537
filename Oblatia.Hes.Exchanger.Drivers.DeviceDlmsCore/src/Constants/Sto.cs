/*
 * Holds fixed values for standard device objects: buffer and password lengths, the parameter names
 * for the active-power limiter monitor, and the association that stands for the access level.
 */
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants
{
    /// <summary>
    /// Страндартные объекты
    /// </summary>
    public static class Sto
    {
        public const int DevicePointDataSize = 64;
        public static string[] LimiterActivePowerMonitor = new string[] {
            "PHT_Ps",
            "PHT_P", 
            "PHT_Pe" 
    };
        public const int PasswordReaderLengh = 8;
        public const int PasswordConfiguratorLengh = 16;
        /// <summary>
        /// Перечень ассоциаций, где символическа ссылка является обозначением уровня доступа
        /// </summary>
        public struct CurrentAssociation
        {
            /// <summary>
            /// The values are private constants that the properties only return. Every instance,
            /// including default(CurrentAssociation), therefore reports the same logical name, data
            /// type and index.
            /// </summary>
            private const string logicalName = "0.0.40.0.0.255";
            private const int index = 0x01;
            private const DataType type = DataType.String;
            public string LogicalName
            {
                get { return logicalName; }
            }
            public DataType Type
            {
                get { return type; }
            }
            public int Index
            {
                get { return index; }
            }
        }

    }
 
}
