namespace Oblatia.Hes.Exchanger.Drivers.CE841.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.CE841.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Ошибка добавления узла:.
        /// </summary>
        internal static string Error_AddNode {
            get {
                return ResourceManager.GetString("Error_AddNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все попытки выполнить команду не удались ({0} раз)..
        /// </summary>
        internal static string Error_AllAttemptsFailed {
            get {
                return ResourceManager.GetString("Error_AllAttemptsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка пакетной отправки:.
        /// </summary>
        internal static string Error_BatchSending {
            get {
                return ResourceManager.GetString("Error_BatchSending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка отмены: {0}.
        /// </summary>
        internal static string Error_Cancel {
            get {
                return ResourceManager.GetString("Error_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка связи: {0}.
        /// </summary>
        internal static string Error_Channel {
            get {
                return ResourceManager.GetString("Error_Channel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут от устройства.
        /// </summary>
        internal static string Error_DeviceTimeout {
            get {
                return ResourceManager.GetString("Error_DeviceTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения команды:.
        /// </summary>
        internal static string Error_ExecuteCommand {
            get {
                return ResourceManager.GetString("Error_ExecuteCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректные адреса.
        /// </summary>
        internal static string Error_InvalidAddresses {
            get {
                return ResourceManager.GetString("Error_InvalidAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: текущий адрес мастера не совпадает с target_address команды.
        /// </summary>
        internal static string Error_MasterAddress {
            get {
                return ResourceManager.GetString("Error_MasterAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: size пакетов не совпадает с фактической полезной нагрузкой списка АТ.
        /// </summary>
        internal static string Error_Payload {
            get {
                return ResourceManager.GetString("Error_Payload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: L пакетов не совпадает с фактической полезной нагрузкой списка АТ.
        /// </summary>
        internal static string Error_PayloadLength {
            get {
                return ResourceManager.GetString("Error_PayloadLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка удаления узла:.
        /// </summary>
        internal static string Error_RemoveNode {
            get {
                return ResourceManager.GetString("Error_RemoveNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка запуска сеанса:.
        /// </summary>
        internal static string Error_StartSession {
            get {
                return ResourceManager.GetString("Error_StartSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка состояния:.
        /// </summary>
        internal static string Error_State {
            get {
                return ResourceManager.GetString("Error_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Непредвиденная ошибка:.
        /// </summary>
        internal static string Error_Unexpected {
            get {
                return ResourceManager.GetString("Error_Unexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавляем корректные адреса: {0}.
        /// </summary>
        internal static string Info_AddCorrectAddresses {
            get {
                return ResourceManager.GetString("Info_AddCorrectAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка.
        /// </summary>
        internal static string Info_Attempt {
            get {
                return ResourceManager.GetString("Info_Attempt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняем пакетную отправку.
        /// </summary>
        internal static string Info_BatchSending {
            get {
                return ResourceManager.GetString("Info_BatchSending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершение пакетной отправки: успешно.
        /// </summary>
        internal static string Info_BatchSendingSuccess {
            get {
                return ResourceManager.GetString("Info_BatchSendingSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаляем корректные адреса: {0}.
        /// </summary>
        internal static string Info_RemoveCorrectAddresses {
            get {
                return ResourceManager.GetString("Info_RemoveCorrectAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Драйвер обмена с устройствами.
        /// </summary>
        internal static string LibDescription {
            get {
                return ResourceManager.GetString("LibDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Драйвер ПУ СЕ841.
        /// </summary>
        internal static string LibName {
            get {
                return ResourceManager.GetString("LibName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция выполнена успешно!.
        /// </summary>
        internal static string Version_Success {
            get {
                return ResourceManager.GetString("Version_Success", resourceCulture);
            }
        }
    }
}
