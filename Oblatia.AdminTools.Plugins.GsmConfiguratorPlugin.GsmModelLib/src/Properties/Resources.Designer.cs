namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder",
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры не сконфигурированы.
        /// </summary>
        public static string Error_Param_NotConfigured {
            get {
                return ResourceManager.GetString("Error_Param_NotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер буфера памяти слишком мал.
        /// </summary>
        public static string Exception_TooSmallBuffLenght {
            get {
                return ResourceManager.GetString("Exception_TooSmallBuffLenght", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет поиск сети.
        /// </summary>
        public static string StatusModem_NetSearch {
            get {
                return ResourceManager.GetString("StatusModem_NetSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет SIM карты.
        /// </summary>
        public static string StatusModem_NoSim {
            get {
                return ResourceManager.GetString("StatusModem_NoSim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выключено.
        /// </summary>
        public static string StatusModem_NotRegistered {
            get {
                return ResourceManager.GetString("StatusModem_NotRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль с SIM картой не зарегестрирован в сети.
        /// </summary>
        public static string StatusModem_NotRegisteredYet {
            get {
                return ResourceManager.GetString("StatusModem_NotRegisteredYet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарегистрирован в сети.
        /// </summary>
        public static string StatusModem_Registered {
            get {
                return ResourceManager.GetString("StatusModem_Registered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарегестрирован в домашней сети.
        /// </summary>
        public static string StatusModem_RegisteredHomeNetwork {
            get {
                return ResourceManager.GetString("StatusModem_RegisteredHomeNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарегестрирован в роуминге.
        /// </summary>
        public static string StatusModem_RegisteredRoaming {
            get {
                return ResourceManager.GetString("StatusModem_RegisteredRoaming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрация запещена.
        /// </summary>
        public static string StatusModem_RegistrationDenied {
            get {
                return ResourceManager.GetString("StatusModem_RegistrationDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неопределенно.
        /// </summary>
        public static string StatusModem_Unknown {
            get {
                return ResourceManager.GetString("StatusModem_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная ошибка.
        /// </summary>
        public static string StatusModem_UnknownError {
            get {
                return ResourceManager.GetString("StatusModem_UnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активен.
        /// </summary>
        public static string SwitchedStatus_Active {
            get {
                return ResourceManager.GetString("SwitchedStatus_Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не активен.
        /// </summary>
        public static string SwitchedStatus_Inactive {
            get {
                return ResourceManager.GetString("SwitchedStatus_Inactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входящий вызов.
        /// </summary>
        public static string SwitchedStatus_IncomingCall {
            get {
                return ResourceManager.GetString("SwitchedStatus_IncomingCall", resourceCulture);
            }
        }
    }
}
