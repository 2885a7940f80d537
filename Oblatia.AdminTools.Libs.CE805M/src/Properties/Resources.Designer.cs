namespace Oblatia.AdminTools.Libs.CE805M.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан системой StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str, или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.AdminTools.Libs.CE805M.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Параметры УСПД.
        /// </summary>
        internal static string _1AT_LIB_NODE_CONFIGURATE_PAGE {
            get {
                return ResourceManager.GetString("1AT_LIB_NODE_CONFIGURATE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние реле.
        /// </summary>
        internal static string _1AT_LIB_NODE_READ_RELAY_STATE_PAGE {
            get {
                return ResourceManager.GetString("1AT_LIB_NODE_READ_RELAY_STATE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры задания.
        /// </summary>
        internal static string _1AT_LIB_NODE_TASK_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("1AT_LIB_NODE_TASK_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группы учета.
        /// </summary>
        internal static string _2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE {
            get {
                return ResourceManager.GetString("2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление реле.
        /// </summary>
        internal static string _2AT_LIB_NODE_RELAY_CONTROL_PAGE {
            get {
                return ResourceManager.GetString("2AT_LIB_NODE_RELAY_CONTROL_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры сети.
        /// </summary>
        internal static string _3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результаты выполнения команд.
        /// </summary>
        internal static string _3AT_LIB_NODE_RESULTS_COMMAND_EXECUTE_PAGE {
            get {
                return ResourceManager.GetString("3AT_LIB_NODE_RESULTS_COMMAND_EXECUTE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Собранные события.
        /// </summary>
        internal static string _4AT_LIB_NODE_COLLECTED_EVENTS_PAGE {
            get {
                return ResourceManager.GetString("4AT_LIB_NODE_COLLECTED_EVENTS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типы данных.
        /// </summary>
        internal static string _5AT_LIB_NODE_DATA_TYPES_PAGE {
            get {
                return ResourceManager.GetString("5AT_LIB_NODE_DATA_TYPES_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Абонентский номер.
        /// </summary>
        internal static string AbonentNumber {
            get {
                return ResourceManager.GetString("AbonentNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выше порога.
        /// </summary>
        internal static string AboveThreshold {
            get {
                return ResourceManager.GetString("AboveThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль доступа.
        /// </summary>
        internal static string AccessControl {
            get {
                return ResourceManager.GetString("AccessControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя точки доступа.
        /// </summary>
        internal static string AccessPointName {
            get {
                return ResourceManager.GetString("AccessPointName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытая.
        /// </summary>
        internal static string AccessPointOpen {
            get {
                return ResourceManager.GetString("AccessPointOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на WPA2 PSK.
        /// </summary>
        internal static string AccessPointWpa2Psk {
            get {
                return ResourceManager.GetString("AccessPointWpa2Psk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на WPA PSK.
        /// </summary>
        internal static string AccessPointWpaPsk {
            get {
                return ResourceManager.GetString("AccessPointWpaPsk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1.
        /// </summary>
        internal static string AccGroup1 {
            get {
                return ResourceManager.GetString("AccGroup1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 2.
        /// </summary>
        internal static string AccGroup2 {
            get {
                return ResourceManager.GetString("AccGroup2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 3.
        /// </summary>
        internal static string AccGroup3 {
            get {
                return ResourceManager.GetString("AccGroup3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 4.
        /// </summary>
        internal static string AccGroup4 {
            get {
                return ResourceManager.GetString("AccGroup4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 5.
        /// </summary>
        internal static string AccGroup5 {
            get {
                return ResourceManager.GetString("AccGroup5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 6.
        /// </summary>
        internal static string AccGroup6 {
            get {
                return ResourceManager.GetString("AccGroup6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 7.
        /// </summary>
        internal static string AccGroup7 {
            get {
                return ResourceManager.GetString("AccGroup7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 8.
        /// </summary>
        internal static string AccGroup8 {
            get {
                return ResourceManager.GetString("AccGroup8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учета.
        /// </summary>
        internal static string AccountingGroup {
            get {
                return ResourceManager.GetString("AccountingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группы учета.
        /// </summary>
        internal static string AccountingGroups {
            get {
                return ResourceManager.GetString("AccountingGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 1 (0.1.C.7.0.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup1 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 2 (0.1.C.7.1.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup2 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 3 (0.1.C.7.2.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup3 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 4 (0.1.C.7.3.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup4 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 5 (0.1.C.7.4.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup5 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 6 (0.1.C.7.5.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup6 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 7 (0.1.C.7.6.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup7 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа учёта 8 (0.1.C.7.7.255).
        /// </summary>
        internal static string AccountingGroups_AccountingGroup8 {
            get {
                return ResourceManager.GetString("AccountingGroups_AccountingGroup8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная энергия прямого направления.
        /// </summary>
        internal static string ActiveEnergyDirectDirection {
            get {
                return ResourceManager.GetString("ActiveEnergyDirectDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность (P).
        /// </summary>
        internal static string ActivePower {
            get {
                return ResourceManager.GetString("ActivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность.
        /// </summary>
        internal static string ActivePower_NetworkParameterList {
            get {
                return ResourceManager.GetString("ActivePower_NetworkParameterList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность P1, (0.0.0.3.2.255).
        /// </summary>
        internal static string ActivePowerA {
            get {
                return ResourceManager.GetString("ActivePowerA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность P2, (0.0.0.3.3.255).
        /// </summary>
        internal static string ActivePowerB {
            get {
                return ResourceManager.GetString("ActivePowerB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность P3, (0.0.0.3.4.255).
        /// </summary>
        internal static string ActivePowerC {
            get {
                return ResourceManager.GetString("ActivePowerC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность, потребленная из сети(прямое направление).
        /// </summary>
        internal static string ActivePowerConsumed {
            get {
                return ResourceManager.GetString("ActivePowerConsumed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент активной мощности COS ϕ Σ, (0.1.0.3.30.255).
        /// </summary>
        internal static string ActivePowerFactor {
            get {
                return ResourceManager.GetString("ActivePowerFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент активной мощности COS ϕ1, (0.1.0.3.2.255).
        /// </summary>
        internal static string ActivePowerFactorA {
            get {
                return ResourceManager.GetString("ActivePowerFactorA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент активной мощности COS ϕ2, (0.1.0.3.3.255).
        /// </summary>
        internal static string ActivePowerFactorB {
            get {
                return ResourceManager.GetString("ActivePowerFactorB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент активной мощности COS ϕ3, (0.1.0.3.4.255).
        /// </summary>
        internal static string ActivePowerFactorC {
            get {
                return ResourceManager.GetString("ActivePowerFactorC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность потерь ΔP1, (0.1.0.1.2.255).
        /// </summary>
        internal static string ActivePowerLosses {
            get {
                return ResourceManager.GetString("ActivePowerLosses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность потерь ΔP1, (0.1.0.1.2.255).
        /// </summary>
        internal static string ActivePowerLossesA {
            get {
                return ResourceManager.GetString("ActivePowerLossesA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность потерь ΔP2, (0.1.0.1.3.255).
        /// </summary>
        internal static string ActivePowerLossesB {
            get {
                return ResourceManager.GetString("ActivePowerLossesB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность потерь ΔP3, (0.1.0.1.4.255).
        /// </summary>
        internal static string ActivePowerLossesC {
            get {
                return ResourceManager.GetString("ActivePowerLossesC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная мощность, переданная в сеть(обратное направление).
        /// </summary>
        internal static string ActivePowerReleased {
            get {
                return ResourceManager.GetString("ActivePowerReleased", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные таймауты.
        /// </summary>
        internal static string AdditionalTimeoutsGroup {
            get {
                return ResourceManager.GetString("AdditionalTimeoutsGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индивидуальный адрес, (0.0.96.1.1.255).
        /// </summary>
        internal static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ адресации приборов учета.
        /// </summary>
        internal static string AddressingDevicesMethod {
            get {
                return ResourceManager.GetString("AddressingDevicesMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список адресов.
        /// </summary>
        internal static string AddressingMethod_AddressList {
            get {
                return ResourceManager.GetString("AddressingMethod_AddressList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на комбинированный.
        /// </summary>
        internal static string AddressingMethod_Combined {
            get {
                return ResourceManager.GetString("AddressingMethod_Combined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Plug and play.
        /// </summary>
        internal static string AddressingMethod_PlugAndPlay {
            get {
                return ResourceManager.GetString("AddressingMethod_PlugAndPlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Администратор.
        /// </summary>
        internal static string Admin {
            get {
                return ResourceManager.GetString("Admin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Высота (над уровнем моря).
        /// </summary>
        internal static string Altitude {
            get {
                return ResourceManager.GetString("Altitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между током и напряжением σi (cosσi).
        /// </summary>
        internal static string AngleCurrentVoltage {
            get {
                return ResourceManager.GetString("AngleCurrentVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между током и напряжением 1 фазы (cosσ1), (0.0.0.3.5.255).
        /// </summary>
        internal static string AngleCurrentVoltageA {
            get {
                return ResourceManager.GetString("AngleCurrentVoltageA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между током и напряжением 2 фазы (cosσ2), (0.0.0.3.6.255).
        /// </summary>
        internal static string AngleCurrentVoltageB {
            get {
                return ResourceManager.GetString("AngleCurrentVoltageB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между током и напряжением 3 фазы (cosσ3), (0.0.0.3.7.255).
        /// </summary>
        internal static string AngleCurrentVoltageC {
            get {
                return ResourceManager.GetString("AngleCurrentVoltageC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между векторами напряжения фазы А и фазы В (φUAB).
        /// </summary>
        internal static string AngleVoltageAB {
            get {
                return ResourceManager.GetString("AngleVoltageAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между векторами напряжения фазы B и фазы C (φUBC).
        /// </summary>
        internal static string AngleVoltageBC {
            get {
                return ResourceManager.GetString("AngleVoltageBC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол между векторами напряжения фазы C и фазы A (φUCA).
        /// </summary>
        internal static string AngleVoltageCA {
            get {
                return ResourceManager.GetString("AngleVoltageCA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить.
        /// </summary>
        internal static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить изменения.
        /// </summary>
        internal static string ApplyChanges {
            get {
                return ResourceManager.GetString("ApplyChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить заводские настройки УСПД.
        /// </summary>
        internal static string ApplyManufactoryConfiguration {
            get {
                return ResourceManager.GetString("ApplyManufactoryConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Как есть.
        /// </summary>
        internal static string AsIs {
            get {
                return ResourceManager.GetString("AsIs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сборка PDU приложения.
        /// </summary>
        internal static string AT_APPLICATION_ASSEMBLY_PDU_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_APPLICATION_ASSEMBLY_PDU_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сборка части ПО прикладного уровня.
        /// </summary>
        internal static string AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корректировка времени.
        /// </summary>
        internal static string AT_COMMAND_CORRECT_TIME {
            get {
                return ResourceManager.GetString("AT_COMMAND_CORRECT_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорректировать дату и время на компоненте коммуникации.
        /// </summary>
        internal static string AT_COMMAND_CORRECT_TIME_DESCRIPTION {
            get {
                return ResourceManager.GetString("AT_COMMAND_CORRECT_TIME_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка времени.
        /// </summary>
        internal static string AT_COMMAND_SET_TIME {
            get {
                return ResourceManager.GetString("AT_COMMAND_SET_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить соответствующее компоненте коммуникации время.
        /// </summary>
        internal static string AT_COMMAND_SET_TIME_DESCRIPTION {
            get {
                return ResourceManager.GetString("AT_COMMAND_SET_TIME_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурировать.
        /// </summary>
        internal static string AT_CONFIGURATE_COMMAND {
            get {
                return ResourceManager.GetString("AT_CONFIGURATE_COMMAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коммерческий профиль.
        /// </summary>
        internal static string AT_DATA_TYPES_COMMERCIAL_PROFILE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DATA_TYPES_COMMERCIAL_PROFILE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущие значения.
        /// </summary>
        internal static string AT_DATA_TYPES_CURRENT_READINGS_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DATA_TYPES_CURRENT_READINGS_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры сети прибора учета.
        /// </summary>
        internal static string AT_DATA_TYPES_NETWORK_PARAMETERS_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DATA_TYPES_NETWORK_PARAMETERS_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Технологический профиль загрузки.
        /// </summary>
        internal static string AT_DATA_TYPES_TECHNICAL_LOAD_PROFILE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DATA_TYPES_TECHNICAL_LOAD_PROFILE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить данные УСПД.
        /// </summary>
        internal static string AT_DELETE_DATA_COMMAND {
            get {
                return ResourceManager.GetString("AT_DELETE_DATA_COMMAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие режима прямого доступа.
        /// </summary>
        internal static string AT_DIRECT_ACCESS_ACTION_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DIRECT_ACCESS_ACTION_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут прямого доступа между байтами.
        /// </summary>
        internal static string AT_DIRECT_ACCESS_INTER_BYTE_INTERVAL_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DIRECT_ACCESS_INTER_BYTE_INTERVAL_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут режим прямого доступа при бездействии.
        /// </summary>
        internal static string AT_DIRECT_ACCESS_SET_TIME_OF_INACTIVITY_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DIRECT_ACCESS_SET_TIME_OF_INACTIVITY_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс подчиненного устройства.
        /// </summary>
        internal static string AT_DIRECT_ACCESS_SLAVE_INTERFACE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DIRECT_ACCESS_SLAVE_INTERFACE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние режима прямого доступа.
        /// </summary>
        internal static string AT_DIRECT_ACCESS_STATUS_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_DIRECT_ACCESS_STATUS_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список сборок, соответствующих версиям встроенного ПО.
        /// </summary>
        internal static string AT_FIRMWARE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_FIRMWARE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последний конфигурированный прибор учета.
        /// </summary>
        internal static string AT_LAST_CONFIGURED_METER_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_CONFIGURED_METER_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Журналы.
        /// </summary>
        internal static string AT_LIB_JOURNALS {
            get {
                return ResourceManager.GetString("AT_LIB_JOURNALS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароли доступа.
        /// </summary>
        internal static string AT_LIB_NODE_ACCESS_PASSWORDS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_ACCESS_PASSWORDS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считывание настроек ЦИПФ.
        /// </summary>
        internal static string AT_LIB_NODE_CIPF_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CIPF_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команды.
        /// </summary>
        internal static string AT_LIB_NODE_COMMANDS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_COMMANDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команды.
        /// </summary>
        internal static string AT_LIB_NODE_COMMANDS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_COMMANDS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка параметров обмена по каналу связи.
        /// </summary>
        internal static string AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запросы состояния.
        /// </summary>
        internal static string AT_LIB_NODE_CONDITION {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CONDITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация.
        /// </summary>
        internal static string AT_LIB_NODE_CONFIGURATION {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CONFIGURATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущие.
        /// </summary>
        internal static string AT_LIB_NODE_CURRENT {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CURRENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные.
        /// </summary>
        internal static string AT_LIB_NODE_DATA {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа мгновенных параметров.
        /// </summary>
        internal static string AT_LIB_NODE_DATA_INSTANT_GROUP {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_INSTANT_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интегральные профили.
        /// </summary>
        internal static string AT_LIB_NODE_DATA_INTEGRAL {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_INTEGRAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервальные профили.
        /// </summary>
        internal static string AT_LIB_NODE_DATA_INTERVAL {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_INTERVAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типы данных.
        /// </summary>
        internal static string AT_LIB_NODE_DATA_TYPE_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_TYPE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить данные УСПД.
        /// </summary>
        internal static string AT_LIB_NODE_DELETE_DATA_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DELETE_DATA_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим прямого доступа к интерфейсам.
        /// </summary>
        internal static string AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим прямого доступа к интерфейсам.
        /// </summary>
        internal static string AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Записи профиля DLMS on day metering.
        /// </summary>
        internal static string AT_LIB_NODE_END_OF_DAY {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_END_OF_DAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Записи профиля DLMS on month metering.
        /// </summary>
        internal static string AT_LIB_NODE_END_OF_MONTH {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_END_OF_MONTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка параметров интерфейса «Ethernet».
        /// </summary>
        internal static string AT_LIB_NODE_ETHERNET_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_ETHERNET_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка общих параметров интерфейсов ввода-вывода.
        /// </summary>
        internal static string AT_LIB_NODE_GENERAL_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_GENERAL_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейсы GSM/GPRS УСПД.
        /// </summary>
        internal static string AT_LIB_NODE_GSM_GPRS_INTERFACES_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_GSM_GPRS_INTERFACES_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка интерфейса «GSM/GPRS».
        /// </summary>
        internal static string AT_LIB_NODE_GSM_GPRS_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_GSM_GPRS_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        internal static string AT_LIB_NODE_INFORMATION {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информационные параметры.
        /// </summary>
        internal static string AT_LIB_NODE_INFORMATION_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INFORMATION_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИУ.
        /// </summary>
        internal static string AT_LIB_NODE_METERS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_METERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список теневых приборов учета.
        /// </summary>
        internal static string AT_LIB_NODE_METERS_LIST_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_METERS_LIST_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетевые интерфейсы.
        /// </summary>
        internal static string AT_LIB_NODE_NETWORK_INTERFACES {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_NETWORK_INTERFACES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        internal static string AT_LIB_NODE_PARAMETERS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_PARAMETERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профиль.
        /// </summary>
        internal static string AT_LIB_NODE_PROFILE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Реле.
        /// </summary>
        internal static string AT_LIB_NODE_RELAYS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат обмена МДИ.
        /// </summary>
        internal static string AT_LIB_NODE_RESULT_OF_EXCHANGE_MDI_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RESULT_OF_EXCHANGE_MDI_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные параметры.
        /// </summary>
        internal static string AT_LIB_NODE_SPECIAL_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_SPECIAL_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояния.
        /// </summary>
        internal static string AT_LIB_NODE_STATE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние интерфейса GSM/GPRS.
        /// </summary>
        internal static string AT_LIB_NODE_STATUS_GSM_GPRS_INTERFACE_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATUS_GSM_GPRS_INTERFACE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние режима прямого доступа.
        /// </summary>
        internal static string AT_LIB_NODE_STATUS_OF_DIRECT_ACCESS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATUS_OF_DIRECT_ACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры задачи.
        /// </summary>
        internal static string AT_LIB_NODE_TASK_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TASK_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователи.
        /// </summary>
        internal static string AT_LIB_NODE_USERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_USERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Журналы УСПД.
        /// </summary>
        internal static string AT_LIB_NODE_USPD_JOURNALS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_USPD_JOURNALS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка параметров интерфейса «Wi-Fi».
        /// </summary>
        internal static string AT_LIB_NODE_WIFI_PARAMETERS_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_WIFI_PARAMETERS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество теневых приборов учета.
        /// </summary>
        internal static string AT_NUMBER_OF_METERS_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_NUMBER_OF_METERS_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серийный номер.
        /// </summary>
        internal static string AT_SERIAL_NUMBER_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_SERIAL_NUMBER_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя типа связного устройства.
        /// </summary>
        internal static string AT_TYPE_NAME_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_TYPE_NAME_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аутентификация.
        /// </summary>
        internal static string Authentication {
            get {
                return ResourceManager.GetString("Authentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аутентификация и шифрование.
        /// </summary>
        internal static string AuthenticationAndEncryption {
            get {
                return ResourceManager.GetString("AuthenticationAndEncryption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авто.
        /// </summary>
        internal static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступные обновления ключей.
        /// </summary>
        internal static string AvailableKeyUpdates {
            get {
                return ResourceManager.GetString("AvailableKeyUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Баланс лицевого счета, (0.3.0.36.0.255).
        /// </summary>
        internal static string Balance {
            get {
                return ResourceManager.GetString("Balance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Напряжение батарее(RVB).
        /// </summary>
        internal static string BatteryVoltage {
            get {
                return ResourceManager.GetString("BatteryVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ниже порога.
        /// </summary>
        internal static string BelowThreshold {
            get {
                return ResourceManager.GetString("BelowThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BER (Коэффициент битовых ошибок).
        /// </summary>
        internal static string BitErrorRate {
            get {
                return ResourceManager.GetString("BitErrorRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прозрачный (64000).
        /// </summary>
        internal static string BitTransparent_64000 {
            get {
                return ResourceManager.GetString("BitTransparent_64000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расчет контрольной суммы ответа.
        /// </summary>
        internal static string CalculateResponseChecksum {
            get {
                return ResourceManager.GetString("CalculateResponseChecksum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс A.
        /// </summary>
        internal static string CE_A {
            get {
                return ResourceManager.GetString("CE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол интерфейса A.
        /// </summary>
        internal static string CE_A_Protocol {
            get {
                return ResourceManager.GetString("CE_A_Protocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить изменение адреса по интерфейсу A.
        /// </summary>
        internal static string CEAR_ADDR_ORIGIN_CONTROL {
            get {
                return ResourceManager.GetString("CEAR_ADDR_ORIGIN_CONTROL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использование событий по низкому напряжению батареи часов при синхронизации дата-времени.
        /// </summary>
        internal static string CEAR_BATT_EVENTS_FILT {
            get {
                return ResourceManager.GetString("CEAR_BATT_EVENTS_FILT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение на изменение времени и даты часов прибора учета и УСПД.
        /// </summary>
        internal static string CEAR_CHANGE_DATE_PERM {
            get {
                return ResourceManager.GetString("CEAR_CHANGE_DATE_PERM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разряд батареи.
        /// </summary>
        internal static string CEAR_DIMS_RTC_SYNC_PARS_BATTERY_DISCHARGED {
            get {
                return ResourceManager.GetString("CEAR_DIMS_RTC_SYNC_PARS_BATTERY_DISCHARGED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не синхр. УСПД.
        /// </summary>
        internal static string CEAR_DIMS_RTC_SYNC_PARS_NO_SYNC {
            get {
                return ResourceManager.GetString("CEAR_DIMS_RTC_SYNC_PARS_NO_SYNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ аутентификации для входа УСПД в DLMS-сеанс.
        /// </summary>
        internal static string CEAR_DLMS_PARAMS_AUTH_KEY {
            get {
                return ResourceManager.GetString("CEAR_DLMS_PARAMS_AUTH_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ шифрования для входа УСПД в DLMS-сеанс.
        /// </summary>
        internal static string CEAR_DLMS_PARAMS_ENCRYPTION_KEY {
            get {
                return ResourceManager.GetString("CEAR_DLMS_PARAMS_ENCRYPTION_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Политика доступа устройств верхнего уровня по DLMS-протоколу.
        /// </summary>
        internal static string CEAR_DLMS_PARAMS_SECURITY_POLICY {
            get {
                return ResourceManager.GetString("CEAR_DLMS_PARAMS_SECURITY_POLICY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использование алгоритма GMAC при вычислении аутентификации УСПД.
        /// </summary>
        internal static string CEAR_DLMS_PARAMS_USAGE_GMAC {
            get {
                return ResourceManager.GetString("CEAR_DLMS_PARAMS_USAGE_GMAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DNS сервер 1.
        /// </summary>
        internal static string CEAR_ETHERNET_PARAMETERS_DNS_SERVER_1 {
            get {
                return ResourceManager.GetString("CEAR_ETHERNET_PARAMETERS_DNS_SERVER_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DNS сервер 2.
        /// </summary>
        internal static string CEAR_ETHERNET_PARAMETERS_DNS_SERVER_2 {
            get {
                return ResourceManager.GetString("CEAR_ETHERNET_PARAMETERS_DNS_SERVER_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шлюз.
        /// </summary>
        internal static string CEAR_ETHERNET_PARAMETERS_GATEWAY {
            get {
                return ResourceManager.GetString("CEAR_ETHERNET_PARAMETERS_GATEWAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP-адрес.
        /// </summary>
        internal static string CEAR_ETHERNET_PARAMETERS_IP_ADDRESS {
            get {
                return ResourceManager.GetString("CEAR_ETHERNET_PARAMETERS_IP_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры канала связи.
        /// </summary>
        internal static string CEAR_ETHERNET_PARAMETERS_IP_PARAMETERS {
            get {
                return ResourceManager.GetString("CEAR_ETHERNET_PARAMETERS_IP_PARAMETERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска сети.
        /// </summary>
        internal static string CEAR_ETHERNET_PARAMETERS_SUBNET_MASK {
            get {
                return ResourceManager.GetString("CEAR_ETHERNET_PARAMETERS_SUBNET_MASK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время блокировки после неудачной попытки идентификации.
        /// </summary>
        internal static string CEAR_INTERFACES_LOCKING_BLOCK_UNSUCCESSFUL_ATTEMPTS {
            get {
                return ResourceManager.GetString("CEAR_INTERFACES_LOCKING_BLOCK_UNSUCCESSFUL_ATTEMPTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество неудачных попыток идентификации за период.
        /// </summary>
        internal static string CEAR_INTERFACES_MAX_NUMBER_UNSUCCESSFUL_ATTEMPTS {
            get {
                return ResourceManager.GetString("CEAR_INTERFACES_MAX_NUMBER_UNSUCCESSFUL_ATTEMPTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период времени и количество неудачных попыток идентификации.
        /// </summary>
        internal static string CEAR_INTERFACES_PERIOD_TIME_UNSUCCESSFUL_ATTEMPTS {
            get {
                return ResourceManager.GetString("CEAR_INTERFACES_PERIOD_TIME_UNSUCCESSFUL_ATTEMPTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Временной интервал для неудачных попыток идентификации.
        /// </summary>
        internal static string CEAR_INTERFACES_TIME_INTERVAL_UNSUCCESSFUL_ATTEMPTS {
            get {
                return ResourceManager.GetString("CEAR_INTERFACES_TIME_INTERVAL_UNSUCCESSFUL_ATTEMPTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры управления подинтервалами профиля нагрузки.
        /// </summary>
        internal static string CEAR_LOAD_PROF_INTER_CTRL {
            get {
                return ResourceManager.GetString("CEAR_LOAD_PROF_INTER_CTRL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление времени и даты в профиль данных.
        /// </summary>
        internal static string CEAR_LOGGING_PARAMETERS_DATETIME_OFF {
            get {
                return ResourceManager.GetString("CEAR_LOGGING_PARAMETERS_DATETIME_OFF", resourceCulture);
            }
        }
    }
}
