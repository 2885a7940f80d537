namespace Oblatia.Hes.Exchanger.Drivers.CE901.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.CE901.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не четное число байт для BCC..
        /// </summary>
        internal static string Error_BccExecution {
            get {
                return ResourceManager.GetString("Error_BccExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение прервано пользователем.
        /// </summary>
        internal static string Error_Cancel {
            get {
                return ResourceManager.GetString("Error_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения команды..
        /// </summary>
        internal static string Error_CommandExecution {
            get {
                return ResourceManager.GetString("Error_CommandExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на COM-порт закрыт. Выполнение команды сброшено..
        /// </summary>
        internal static string Error_COMPort {
            get {
                return ResourceManager.GetString("Error_COMPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки карты устройства..
        /// </summary>
        internal static string Error_DeviceMapLoading {
            get {
                return ResourceManager.GetString("Error_DeviceMapLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обработки карты устройства..
        /// </summary>
        internal static string Error_DeviceMapProcessing {
            get {
                return ResourceManager.GetString("Error_DeviceMapProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обработки типа устройств..
        /// </summary>
        internal static string Error_DeviceTypeProcessing {
            get {
                return ResourceManager.GetString("Error_DeviceTypeProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получен код NAK..
        /// </summary>
        internal static string Error_NAKReceived {
            get {
                return ResourceManager.GetString("Error_NAKReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не получен ответ от устройства..
        /// </summary>
        internal static string Error_NoResponse {
            get {
                return ResourceManager.GetString("Error_NoResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет парного устройства или режима программирования..
        /// </summary>
        internal static string Error_ProgramMode {
            get {
                return ResourceManager.GetString("Error_ProgramMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Драйвер 61107 (ГОСТ 31364) - протокол обмена для систем сбора данных приборов учета электрической энергии.
        /// </summary>
        internal static string LibDescription {
            get {
                return ResourceManager.GetString("LibDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Драйвер МЭК 61107 (ГОСТ 31364).
        /// </summary>
        internal static string LibName {
            get {
                return ResourceManager.GetString("LibName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка ..
        /// </summary>
        internal static string Log_Attempt {
            get {
                return ResourceManager.GetString("Log_Attempt", resourceCulture);
            }
        }
    }
}
