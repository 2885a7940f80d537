namespace Oblatia.Hes.Exchanger.Drivers.Iec.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Resources"/>.
        /// </summary>
        internal Resources() {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.Iec.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть от 0 до 100000000.
        /// </summary>
        internal static string ERROR_VALIDATION_IEC_MESSAGE_DELAY {
            get {
                return ResourceManager.GetString("ERROR_VALIDATION_IEC_MESSAGE_DELAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть от 0 до 99.
        /// </summary>
        internal static string ERROR_VALIDATION_IEC_RESEND_COUNT {
            get {
                return ResourceManager.GetString("ERROR_VALIDATION_IEC_RESEND_COUNT", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение должно быть от 0 до 100000000.
        /// </summary>
        internal static string ERROR_VALIDATION_IEC_WAIT_TIME {
            get {
                return ResourceManager.GetString("ERROR_VALIDATION_IEC_WAIT_TIME", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Реализация протокола IEC для работы с приборами учета электроэнергии..
        /// </summary>
        internal static string LibDescription {
            get {
                return ResourceManager.GetString("LibDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на IEC.
        /// </summary>
        internal static string LibName {
            get {
                return ResourceManager.GetString("LibName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задержка между сообщениями при отправке.
        /// </summary>
        internal static string Settings_IEC_MESSAGE_DELAY {
            get {
                return ResourceManager.GetString("Settings_IEC_MESSAGE_DELAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество повторов выполнения команд при получении ошибки.
        /// </summary>
        internal static string Settings_IEC_RESEND_COUNT {
            get {
                return ResourceManager.GetString("Settings_IEC_RESEND_COUNT", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время ожидания ответа от устройства.
        /// </summary>
        internal static string Settings_IEC_WAIT_TIME {
            get {
                return ResourceManager.GetString("Settings_IEC_WAIT_TIME", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Основное.
        /// </summary>
        internal static string Settings_Pages_Common {
            get {
                return ResourceManager.GetString("Settings_Pages_Common", resourceCulture);
            }
        }
    }
}
