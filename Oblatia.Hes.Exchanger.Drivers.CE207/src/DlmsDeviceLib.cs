using System.Collections.Frozen;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE207.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE207
{
    /// <summary>
    /// Creates DL-207 devices bound to the runtime that was given when the factory was built.
    /// </summary>
    public class DlmsDeviceFactory : DeviceFactory
    {
        public Runtime _runtime;

        public DlmsDeviceFactory(Runtime runtime)
        {
            _runtime = runtime;
        }

        public override Device CreateDevice()
        {
            // Each call returns a new device, and all devices from one factory share the same
            // runtime.
            return new DlmsDevice(_runtime);
        }
    }


    /// <summary>
    /// Библиотека драйвера DL-207
    /// </summary>
    public class DlmsDeviceLib : IDeviceLibrary
    {
        static ResourceManager ResourceManager => Resources.ResourceManager;

        internal static CultureInfo Culture { get; private set; } = CultureInfo.InvariantCulture;
        /// <summary>
        /// Static and shared by every instance, so SetCulture on one library changes Name and
        /// Description for all of them.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = new StringLocalizer(Resources.ResourceManager, null);
        /// <summary>
        /// A missing resource gives an empty string rather than null. Lookups use Culture, which
        /// stays invariant unless assigned inside this class.
        /// </summary>
        internal static string GetLocalizedString(string stringName) => ResourceManager.GetString(stringName, Culture) ?? "";

        public string TagDesc { get; } = "DL-207";
        public string Symbol { get; } = "DL_CE_207";

        public DlmsDeviceLib()
        {
            // The list is fixed when the library is constructed and is the same for every
            // instance.
            AvailableMaps =
            [
                "PROTO_MAP_SPODES_CE207_V1",
                "PROTO_MAP_SMP_M_CE207_V1",
                "PROTO_MAP_SMP_M_NERO_CE207_V1"
            ];
        }

        /// <summary>
        /// Общесистемный контекст, необходимый для работы библиотеки
        /// </summary>
        public Runtime Runtime { get; set; }

        /// <summary>
        /// Версия драйвера
        /// </summary>
        public CeVersion Version => new CeVersion(1, 0, 0);

        /// <summary>
        /// Возвращает фабрику устройства, реализованную в библиотеке драйвера
        /// </summary>
        /// <returns>Фабрика устройств</returns>
        public DeviceFactory GetDeviceFactory()
        {
            // The factory captures Runtime as it is at this call, so a Runtime assigned later does
            // not reach factories already returned.
            return new DlmsDeviceFactory(Runtime);
        }

        /// <summary>
        /// Установить используемую культуру
        /// </summary>
        /// <param name="cultureInfo">Информация о культуре</param>
        public void SetCulture(CultureInfo cultureInfo) => StringLocalizer.SetCulture(cultureInfo);

        /// <summary>
        /// Настройки по умолчанию драйвера
        /// </summary>
        public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>();

        /// <summary>
        /// Схема настроек
        /// </summary>
        public SettingsForm Form { get; }

        /// <summary>
        /// Доступные карты протоколов
        /// </summary>
        public string[] AvailableMaps { get; }

        /// <summary>
        /// Локализованное название библиотеки драйвера 
        /// </summary>
        public string Name => StringLocalizer["LibName"];

        /// <summary>
        /// Локализованное описание библиотеки драйвера 
        /// </summary>
        public string Description => StringLocalizer["LibDescription"];

        /// <summary>
        /// Иконка библиотеки
        /// </summary>
        public byte[] LibraryIcon => null;
    }
}
