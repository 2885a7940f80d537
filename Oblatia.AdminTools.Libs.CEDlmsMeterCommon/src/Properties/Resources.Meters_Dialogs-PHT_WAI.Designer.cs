namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Включить/отключить реле..
        /// </summary>
        public static string Meters_Dialogs_TurnOnRelay_SettingsTitle {
            get {
                return ResourceManager.GetString("Meters.Dialogs.TurnOnRelay.SettingsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Включить/отключить реле.
        /// </summary>
        public static string Meters_Dialogs_TurnOnRelay_Title {
            get {
                return ResourceManager.GetString("Meters.Dialogs.TurnOnRelay.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Тип учётного прибора.
        /// </summary>
        public static string MeterType {
            get {
                return ResourceManager.GetString("MeterType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Январь.
        /// </summary>
        public static string MONTH_1 {
            get {
                return ResourceManager.GetString("MONTH_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Октябрь.
        /// </summary>
        public static string MONTH_10 {
            get {
                return ResourceManager.GetString("MONTH_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ноябрь.
        /// </summary>
        public static string MONTH_11 {
            get {
                return ResourceManager.GetString("MONTH_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Декабрь.
        /// </summary>
        public static string MONTH_12 {
            get {
                return ResourceManager.GetString("MONTH_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Февраль.
        /// </summary>
        public static string MONTH_2 {
            get {
                return ResourceManager.GetString("MONTH_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Март.
        /// </summary>
        public static string MONTH_3 {
            get {
                return ResourceManager.GetString("MONTH_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Апрель.
        /// </summary>
        public static string MONTH_4 {
            get {
                return ResourceManager.GetString("MONTH_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Май.
        /// </summary>
        public static string MONTH_5 {
            get {
                return ResourceManager.GetString("MONTH_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Июнь.
        /// </summary>
        public static string MONTH_6 {
            get {
                return ResourceManager.GetString("MONTH_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Июль.
        /// </summary>
        public static string MONTH_7 {
            get {
                return ResourceManager.GetString("MONTH_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Август.
        /// </summary>
        public static string MONTH_8 {
            get {
                return ResourceManager.GetString("MONTH_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сентябрь.
        /// </summary>
        public static string MONTH_9 {
            get {
                return ResourceManager.GetString("MONTH_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Не установлен&gt;.
        /// </summary>
        public static string MONTH_None {
            get {
                return ResourceManager.GetString("MONTH_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to От внутренного источника (от ТИ).
        /// </summary>
        public static string NetworkSinchronizationNone {
            get {
                return ResourceManager.GetString("NetworkSinchronizationNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to От Фазы А.
        /// </summary>
        public static string NetworkSinchronizationPhaseA {
            get {
                return ResourceManager.GetString("NetworkSinchronizationPhaseA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to От Фазы B.
        /// </summary>
        public static string NetworkSinchronizationPhaseB {
            get {
                return ResourceManager.GetString("NetworkSinchronizationPhaseB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to От Фазы C.
        /// </summary>
        public static string NetworkSinchronizationPhaseC {
            get {
                return ResourceManager.GetString("NetworkSinchronizationPhaseC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Аварийная ситуация.
        /// </summary>
        public static string OUTPUT_MESSAGE_REASON_EmergencySituation {
            get {
                return ResourceManager.GetString("OUTPUT_MESSAGE_REASON_EmergencySituation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нет.
        /// </summary>
        public static string OUTPUT_MESSAGE_REASON_None {
            get {
                return ResourceManager.GetString("OUTPUT_MESSAGE_REASON_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Была перерывы в питании.
        /// </summary>
        public static string OUTPUT_MESSAGE_REASON_PowerInterruption {
            get {
                return ResourceManager.GetString("OUTPUT_MESSAGE_REASON_PowerInterruption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отключение.
        /// </summary>
        public static string OUTPUT_MESSAGE_REASON_TurnOff {
            get {
                return ResourceManager.GetString("OUTPUT_MESSAGE_REASON_TurnOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Признак выходного сообщения.
        /// </summary>
        public static string OUTPUT_MESSAGE_SIGN {
            get {
                return ResourceManager.GetString("OUTPUT_MESSAGE_SIGN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Тип выходного сообщения.
        /// </summary>
        public static string OUTPUT_MESSAGE_TYPE {
            get {
                return ResourceManager.GetString("OUTPUT_MESSAGE_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Паритет.
        /// </summary>
        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фаза 1.
        /// </summary>
        public static string PHASE_1 {
            get {
                return ResourceManager.GetString("PHASE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фаза 2.
        /// </summary>
        public static string PHASE_2 {
            get {
                return ResourceManager.GetString("PHASE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фаза 3.
        /// </summary>
        public static string PHASE_3 {
            get {
                return ResourceManager.GetString("PHASE_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фаза A.
        /// </summary>
        public static string PHASE_A {
            get {
                return ResourceManager.GetString("PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фаза B.
        /// </summary>
        public static string PHASE_B {
            get {
                return ResourceManager.GetString("PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фаза C.
        /// </summary>
        public static string PHASE_C {
            get {
                return ResourceManager.GetString("PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Прямое.
        /// </summary>
        public static string PhaseSequenceControl_Direct {
            get {
                return ResourceManager.GetString("PhaseSequenceControl_Direct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не определён.
        /// </summary>
        public static string PhaseSequenceControl_NotDefined {
            get {
                return ResourceManager.GetString("PhaseSequenceControl_NotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обратное.
        /// </summary>
        public static string PhaseSequenceControl_Reverse {
            get {
                return ResourceManager.GetString("PhaseSequenceControl_Reverse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток заряда АКБ.
        /// </summary>
        public static string PHT_BatteryChargingCurrent {
            get {
                return ResourceManager.GetString("PHT_BatteryChargingCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток разряда АКБ.
        /// </summary>
        public static string PHT_BatteryDischargingCurrent {
            get {
                return ResourceManager.GetString("PHT_BatteryDischargingCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Температура АКБ.
        /// </summary>
        public static string PHT_BatteryTemperature {
            get {
                return ResourceManager.GetString("PHT_BatteryTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Напряжение АКБ.
        /// </summary>
        public static string PHT_BatteryVoltage {
            get {
                return ResourceManager.GetString("PHT_BatteryVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Паказания сложных счётчиков электрической энергии.
        /// </summary>
        public static string PHT_CAT_EL_COMPLEX {
            get {
                return ResourceManager.GetString("PHT_CAT_EL_COMPLEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Паказания счётчиков электрической энергии.
        /// </summary>
        public static string PHT_CAT_EL_ENERGY {
            get {
                return ResourceManager.GetString("PHT_CAT_EL_ENERGY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметры режимов энергопотребления.
        /// </summary>
        public static string PHT_CAT_EL_PARAMETERS {
            get {
                return ResourceManager.GetString("PHT_CAT_EL_PARAMETERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Электрическая мощность и электропотребление.
        /// </summary>
        public static string PHT_CAT_EL_POWER {
            get {
                return ResourceManager.GetString("PHT_CAT_EL_POWER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Электрическая телеметрия.
        /// </summary>
        public static string PHT_CAT_EL_TELEMETRY {
            get {
                return ResourceManager.GetString("PHT_CAT_EL_TELEMETRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cos.
        /// </summary>
        public static string PHT_cos {
            get {
                return ResourceManager.GetString("PHT_cos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cos фазы A.
        /// </summary>
        public static string PHT_cos_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_cos_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cosA.
        /// </summary>
        public static string PHT_cos_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_cos_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cos фазы B.
        /// </summary>
        public static string PHT_cos_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_cos_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cosB.
        /// </summary>
        public static string PHT_cos_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_cos_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cos фазы C.
        /// </summary>
        public static string PHT_cos_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_cos_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cosС.
        /// </summary>
        public static string PHT_cos_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_cos_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cos.
        /// </summary>
        public static string PHT_cos_short {
            get {
                return ResourceManager.GetString("PHT_cos.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Значение электрического счётчика в резервном АЦП.
        /// </summary>
        public static string PHT_ElectricityMeterBackupValue {
            get {
                return ResourceManager.GetString("PHT_ElectricityMeterBackupValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Значение электрического счётчика.
        /// </summary>
        public static string PHT_ElectricityMeterValue {
            get {
                return ResourceManager.GetString("PHT_ElectricityMeterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Частота.
        /// </summary>
        public static string PHT_f {
            get {
                return ResourceManager.GetString("PHT_f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to f.
        /// </summary>
        public static string PHT_f_short {
            get {
                return ResourceManager.GetString("PHT_f.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток.
        /// </summary>
        public static string PHT_I {
            get {
                return ResourceManager.GetString("PHT_I", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток фазы A.
        /// </summary>
        public static string PHT_I_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_I_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IA.
        /// </summary>
        public static string PHT_I_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_I_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток фазы B.
        /// </summary>
        public static string PHT_I_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_I_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IB.
        /// </summary>
        public static string PHT_I_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_I_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток фазы C.
        /// </summary>
        public static string PHT_I_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_I_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IС.
        /// </summary>
        public static string PHT_I_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_I_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I.
        /// </summary>
        public static string PHT_I_short {
            get {
                return ResourceManager.GetString("PHT_I.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток и напряжение.
        /// </summary>
        public static string PHT_I_U {
            get {
                return ResourceManager.GetString("PHT_I_U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток и напряжение фазы А.
        /// </summary>
        public static string PHT_I_U_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_I_U_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I,UА.
        /// </summary>
        public static string PHT_I_U_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_I_U_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток и напряжение фазы B.
        /// </summary>
        public static string PHT_I_U_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_I_U_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I,UВ.
        /// </summary>
        public static string PHT_I_U_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_I_U_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток и напряжение фазы C.
        /// </summary>
        public static string PHT_I_U_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_I_U_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I,UС.
        /// </summary>
        public static string PHT_I_U_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_I_U_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I,U.
        /// </summary>
        public static string PHT_I_U_short {
            get {
                return ResourceManager.GetString("PHT_I_U.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток в нейтрализаторе.
        /// </summary>
        public static string PHT_I0 {
            get {
                return ResourceManager.GetString("PHT_I0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I0.
        /// </summary>
        public static string PHT_I0_short {
            get {
                return ResourceManager.GetString("PHT_I0.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Диффенциальный ток.
        /// </summary>
        public static string PHT_IDiff {
            get {
                return ResourceManager.GetString("PHT_IDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IDiff.
        /// </summary>
        public static string PHT_IDiff_short {
            get {
                return ResourceManager.GetString("PHT_IDiff.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Относительный дифференциальный ток.
        /// </summary>
        public static string PHT_IDiffRel {
            get {
                return ResourceManager.GetString("PHT_IDiffRel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IDiffRel.
        /// </summary>
        public static string PHT_IDiffRel_short {
            get {
                return ResourceManager.GetString("PHT_IDiffRel.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток зоны обхода (зоны L).
        /// </summary>
        public static string PHT_L {
            get {
                return ResourceManager.GetString("PHT_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток зоны обхода фазы А (зоны L).
        /// </summary>
        public static string PHT_L_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_L_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IL(A).
        /// </summary>
        public static string PHT_L_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_L_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток зоны обхода фазы B (зоны L).
        /// </summary>
        public static string PHT_L_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_L_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IL(B).
        /// </summary>
        public static string PHT_L_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_L_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток зоны обхода фазы C (зоны L).
        /// </summary>
        public static string PHT_L_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_L_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IL(C).
        /// </summary>
        public static string PHT_L_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_L_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IL.
        /// </summary>
        public static string PHT_L_short {
            get {
                return ResourceManager.GetString("PHT_L.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Линейное напряжения.
        /// </summary>
        public static string PHT_LineVoltage {
            get {
                return ResourceManager.GetString("PHT_LineVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Линейное напряжения резервного АЦП.
        /// </summary>
        public static string PHT_LineVoltageBackup {
            get {
                return ResourceManager.GetString("PHT_LineVoltageBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ток потребления.
        /// </summary>
        public static string PHT_LoadDCCurrent {
            get {
                return ResourceManager.GetString("PHT_LoadDCCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Напряжение потребления.
        /// </summary>
        public static string PHT_LoadDCVoltage {
            get {
                return ResourceManager.GetString("PHT_LoadDCVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Температура модема.
        /// </summary>
        public static string PHT_ModemTemperature {
            get {
                return ResourceManager.GetString("PHT_ModemTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Наработка до порогового значения мощности.
        /// </summary>
        public static string PHT_OperatingTimeThreshold {
            get {
                return ResourceManager.GetString("PHT_OperatingTimeThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Общая наработка.
        /// </summary>
        public static string PHT_OperatingTimeTotal {
            get {
                return ResourceManager.GetString("PHT_OperatingTimeTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходной ток.
        /// </summary>
        public static string PHT_OutputCurrent {
            get {
                return ResourceManager.GetString("PHT_OutputCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходная мощность.
        /// </summary>
        public static string PHT_OutputPower {
            get {
                return ResourceManager.GetString("PHT_OutputPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходное напряжение.
        /// </summary>
        public static string PHT_OutputVoltage {
            get {
                return ResourceManager.GetString("PHT_OutputVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Активная мощность.
        /// </summary>
        public static string PHT_P {
            get {
                return ResourceManager.GetString("PHT_P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Активная мощность фазы фазы А.
        /// </summary>
        public static string PHT_P_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_P_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PА.
        /// </summary>
        public static string PHT_P_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_P_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Активная мощность фазы B.
        /// </summary>
        public static string PHT_P_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_P_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PВ.
        /// </summary>
        public static string PHT_P_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_P_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Активная мощность фазы C.
        /// </summary>
        public static string PHT_P_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_P_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PС.
        /// </summary>
        public static string PHT_P_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_P_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P.
        /// </summary>
        public static string PHT_P_short {
            get {
                return ResourceManager.GetString("PHT_P.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Среднее значение мощности за месяц.
        /// </summary>
        public static string PHT_PavgMonth {
            get {
                return ResourceManager.GetString("PHT_PavgMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P avg month.
        /// </summary>
        public static string PHT_PavgMonthPeak {
            get {
                return ResourceManager.GetString("PHT_PavgMonthPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Экспортируемая активная электрическая энергия.
        /// </summary>
        public static string PHT_Pe {
            get {
                return ResourceManager.GetString("PHT_Pe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+.
        /// </summary>
        public static string PHT_Pe_short {
            get {
                return ResourceManager.GetString("PHT_Pe.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Импортируемая активная электрическая энергия.
        /// </summary>
        public static string PHT_Pi {
            get {
                return ResourceManager.GetString("PHT_Pi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pi max.
        /// </summary>
        public static string PHT_PI_max {
            get {
                return ResourceManager.GetString("PHT_PI_max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА-.
        /// </summary>
        public static string PHT_Pi_short {
            get {
                return ResourceManager.GetString("PHT_Pi.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимальная мощность за месяц.
        /// </summary>
        public static string PHT_Pmax {
            get {
                return ResourceManager.GetString("PHT_Pmax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P max day peak.
        /// </summary>
        public static string PHT_PmaxDayPeak {
            get {
                return ResourceManager.GetString("PHT_PmaxDayPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимум активной мощности на интервале.
        /// </summary>
        public static string PHT_PmaxPeriod {
            get {
                return ResourceManager.GetString("PHT_PmaxPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Минимум активной мощности на интервале.
        /// </summary>
        public static string PHT_PminPeriod {
            get {
                return ResourceManager.GetString("PHT_PminPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Электрохимический потенциал анода относительно электрода сравнения.
        /// </summary>
        public static string PHT_PotentialPolar {
            get {
                return ResourceManager.GetString("PHT_PotentialPolar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Электрохимический потенциал подземного металлического сооружения относительно электрода сравнения.
        /// </summary>
        public static string PHT_PotentialProtect {
            get {
                return ResourceManager.GetString("PHT_PotentialProtect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Электрохимический потенциал анода относительно подземного металлического сооружения, Uвкл.
        /// </summary>
        public static string PHT_PotentialSum {
            get {
                return ResourceManager.GetString("PHT_PotentialSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Активная мощность.
        /// </summary>
        public static string PHT_PowerActive {
            get {
                return ResourceManager.GetString("PHT_PowerActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Полная мощность.
        /// </summary>
        public static string PHT_PowerFull {
            get {
                return ResourceManager.GetString("PHT_PowerFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реактивная мощность.
        /// </summary>
        public static string PHT_PowerReactive {
            get {
                return ResourceManager.GetString("PHT_PowerReactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимальная мощность.
        /// </summary>
        public static string PHT_Ppeak {
            get {
                return ResourceManager.GetString("PHT_Ppeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 220 В РМС.
        /// </summary>
        public static string PHT_PsACVrms {
            get {
                return ResourceManager.GetString("PHT_PsACVrms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходной ток.
        /// </summary>
        public static string PHT_PsDCCurrent {
            get {
                return ResourceManager.GetString("PHT_PsDCCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходная мощность.
        /// </summary>
        public static string PHT_PsDCPower {
            get {
                return ResourceManager.GetString("PHT_PsDCPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходное напряжение.
        /// </summary>
        public static string PHT_PsDCVoltage {
            get {
                return ResourceManager.GetString("PHT_PsDCVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реактивная мощность.
        /// </summary>
        public static string PHT_Q {
            get {
                return ResourceManager.GetString("PHT_Q", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реативная мощность фазы А.
        /// </summary>
        public static string PHT_Q_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_Q_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QA.
        /// </summary>
        public static string PHT_Q_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_Q_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реактивная мощность фазы B.
        /// </summary>
        public static string PHT_Q_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_Q_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QB.
        /// </summary>
        public static string PHT_Q_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_Q_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реактивная мощность фазы C.
        /// </summary>
        public static string PHT_Q_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_Q_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QC.
        /// </summary>
        public static string PHT_Q_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_Q_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q.
        /// </summary>
        public static string PHT_Q_short {
            get {
                return ResourceManager.GetString("PHT_Q.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Экспортируемая реактивная электрическая энергия.
        /// </summary>
        public static string PHT_Qe {
            get {
                return ResourceManager.GetString("PHT_Qe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭR+.
        /// </summary>
        public static string PHT_Qe_short {
            get {
                return ResourceManager.GetString("PHT_Qe.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Импортируемая реактивная электрическая энергия.
        /// </summary>
        public static string PHT_Qi {
            get {
                return ResourceManager.GetString("PHT_Qi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭR-.
        /// </summary>
        public static string PHT_Qi_short {
            get {
                return ResourceManager.GetString("PHT_Qi.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимум реактивной мощности на интервале.
        /// </summary>
        public static string PHT_QmaxPeriod {
            get {
                return ResourceManager.GetString("PHT_QmaxPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Минимум реактивной мощности на интервале.
        /// </summary>
        public static string PHT_QminPeriod {
            get {
                return ResourceManager.GetString("PHT_QminPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Полная мощность.
        /// </summary>
        public static string PHT_S {
            get {
                return ResourceManager.GetString("PHT_S", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Полная мощность фазы А.
        /// </summary>
        public static string PHT_S_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_S_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA.
        /// </summary>
        public static string PHT_S_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_S_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Полная мощность фазы B.
        /// </summary>
        public static string PHT_S_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_S_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SB.
        /// </summary>
        public static string PHT_S_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_S_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Полная мощность фазы C.
        /// </summary>
        public static string PHT_S_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_S_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SС.
        /// </summary>
        public static string PHT_S_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_S_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.
        /// </summary>
        public static string PHT_S_short {
            get {
                return ResourceManager.GetString("PHT_S.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уставка тока.
        /// </summary>
        public static string PHT_SetpointCurrent {
            get {
                return ResourceManager.GetString("PHT_SetpointCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уставка потенциалов.
        /// </summary>
        public static string PHT_SetpointPotential {
            get {
                return ResourceManager.GetString("PHT_SetpointPotential", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Установка выходного напряжения.
        /// </summary>
        public static string PHT_SettingOutputVoltage {
            get {
                return ResourceManager.GetString("PHT_SettingOutputVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Установка поляризовочного потенциала анода.
        /// </summary>
        public static string PHT_SettingPolarPotential {
            get {
                return ResourceManager.GetString("PHT_SettingPolarPotential", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Установка суммарного потенциала анода.
        /// </summary>
        public static string PHT_SettingSumPotential {
            get {
                return ResourceManager.GetString("PHT_SettingSumPotential", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sin().
        /// </summary>
        public static string PHT_sin {
            get {
                return ResourceManager.GetString("PHT_sin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимум полной мощности на интервале.
        /// </summary>
        public static string PHT_SmaxPeriod {
            get {
                return ResourceManager.GetString("PHT_SmaxPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Минимум полной мощности на интервале.
        /// </summary>
        public static string PHT_SminPeriod {
            get {
                return ResourceManager.GetString("PHT_SminPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tg.
        /// </summary>
        public static string PHT_tg {
            get {
                return ResourceManager.GetString("PHT_tg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tg фазы А.
        /// </summary>
        public static string PHT_tg_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_tg_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tgA.
        /// </summary>
        public static string PHT_tg_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_tg_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tg фазы B.
        /// </summary>
        public static string PHT_tg_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_tg_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tgB.
        /// </summary>
        public static string PHT_tg_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_tg_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tg фазы B.
        /// </summary>
        public static string PHT_tg_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_tg_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tgС.
        /// </summary>
        public static string PHT_tg_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_tg_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tg.
        /// </summary>
        public static string PHT_tg_short {
            get {
                return ResourceManager.GetString("PHT_tg.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Среднее значение tgø за текущие сутки.
        /// </summary>
        public static string PHT_tgAvg {
            get {
                return ResourceManager.GetString("PHT_tgAvg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимальное значение tgø за текущие сутки.
        /// </summary>
        public static string PHT_tgMax {
            get {
                return ResourceManager.GetString("PHT_tgMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Час интервала с максимальным tgø за текущие сутки.
        /// </summary>
        public static string PHT_tgMaxHourInterval {
            get {
                return ResourceManager.GetString("PHT_tgMaxHourInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Напряжение.
        /// </summary>
        public static string PHT_U {
            get {
                return ResourceManager.GetString("PHT_U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Напряжение фазы А.
        /// </summary>
        public static string PHT_U_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_U_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UA.
        /// </summary>
        public static string PHT_U_PHASE_A_short {
            get {
                return ResourceManager.GetString("PHT_U_PHASE_A.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Напряжение фазы B.
        /// </summary>
        public static string PHT_U_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_U_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UB.
        /// </summary>
        public static string PHT_U_PHASE_B_short {
            get {
                return ResourceManager.GetString("PHT_U_PHASE_B.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Напряжение фазы C.
        /// </summary>
        public static string PHT_U_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_U_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UС.
        /// </summary>
        public static string PHT_U_PHASE_C_short {
            get {
                return ResourceManager.GetString("PHT_U_PHASE_C.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to U.
        /// </summary>
        public static string PHT_U_short {
            get {
                return ResourceManager.GetString("PHT_U.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фазное напряжение между фазой А и фазой В сети бесконечной мощности.
        /// </summary>
        public static string PHT_Ua_Ub {
            get {
                return ResourceManager.GetString("PHT_Ua_Ub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ua_Ub.
        /// </summary>
        public static string PHT_Ua_Ub_short {
            get {
                return ResourceManager.GetString("PHT_Ua_Ub.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фазное напряжение между фазой А и фазой В объекта (сети).
        /// </summary>
        public static string PHT_Uab1 {
            get {
                return ResourceManager.GetString("PHT_Uab1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uабо.
        /// </summary>
        public static string PHT_Uab1_short {
            get {
                return ResourceManager.GetString("PHT_Uab1.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Потенциал Uab.
        /// </summary>
        public static string PHT_UabDevNg {
            get {
                return ResourceManager.GetString("PHT_UabDevNg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фазное напряжение между фазой В и фазой С сети бесконечной мощности.
        /// </summary>
        public static string PHT_Ub_Uc {
            get {
                return ResourceManager.GetString("PHT_Ub_Uc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ub_Uc.
        /// </summary>
        public static string PHT_Ub_Uc_short {
            get {
                return ResourceManager.GetString("PHT_Ub_Uc.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фазное напряжение между фазой В и фазой С объекта (сети).
        /// </summary>
        public static string PHT_Ubc1 {
            get {
                return ResourceManager.GetString("PHT_Ubc1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uвсо.
        /// </summary>
        public static string PHT_Ubc1_short {
            get {
                return ResourceManager.GetString("PHT_Ubc1.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фазное напряжение между фазой С и фазой А сети бесконечной мощности.
        /// </summary>
        public static string PHT_Uc_Ua {
            get {
                return ResourceManager.GetString("PHT_Uc_Ua", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uc_Ua.
        /// </summary>
        public static string PHT_Uc_Ua_short {
            get {
                return ResourceManager.GetString("PHT_Uc_Ua.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фазное напряжение между фазой С и фазой А объекта (сети).
        /// </summary>
        public static string PHT_Uca1 {
            get {
                return ResourceManager.GetString("PHT_Uca1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uсао.
        /// </summary>
        public static string PHT_Uca1_short {
            get {
                return ResourceManager.GetString("PHT_Uca1.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Энергетический потенциал передачи, соответствующий мощности, переданной активной электрической энергии.
        /// </summary>
        public static string PHT_Vwe {
            get {
                return ResourceManager.GetString("PHT_Vwe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Энергетический потенциал приема, соответствующий мощности, полученной активной электрической энергии.
        /// </summary>
        public static string PHT_Vwi {
            get {
                return ResourceManager.GetString("PHT_Vwi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Экспортированная активная электрическая энергия.
        /// </summary>
        public static string PHT_WAE {
            get {
                return ResourceManager.GetString("PHT_WAE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Экспортированная активная электрическая энергия фазы А.
        /// </summary>
        public static string PHT_WAE_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_WAE_PHASE_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Экспортированная активная электрическая энергия фазы B.
        /// </summary>
        public static string PHT_WAE_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_WAE_PHASE_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Экспортированная активная электрическая энергия фазы C.
        /// </summary>
        public static string PHT_WAE_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_WAE_PHASE_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+.
        /// </summary>
        public static string PHT_WAE_short {
            get {
                return ResourceManager.GetString("PHT_WAE.short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Итого (T0).
        /// </summary>
        public static string PHT_WAE_T0 {
            get {
                return ResourceManager.GetString("PHT_WAE_T0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №1.
        /// </summary>
        public static string PHT_WAE_T1 {
            get {
                return ResourceManager.GetString("PHT_WAE_T1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №2.
        /// </summary>
        public static string PHT_WAE_T2 {
            get {
                return ResourceManager.GetString("PHT_WAE_T2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №3.
        /// </summary>
        public static string PHT_WAE_T3 {
            get {
                return ResourceManager.GetString("PHT_WAE_T3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №4.
        /// </summary>
        public static string PHT_WAE_T4 {
            get {
                return ResourceManager.GetString("PHT_WAE_T4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №5.
        /// </summary>
        public static string PHT_WAE_T5 {
            get {
                return ResourceManager.GetString("PHT_WAE_T5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №6.
        /// </summary>
        public static string PHT_WAE_T6 {
            get {
                return ResourceManager.GetString("PHT_WAE_T6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №7.
        /// </summary>
        public static string PHT_WAE_T7 {
            get {
                return ResourceManager.GetString("PHT_WAE_T7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №8.
        /// </summary>
        public static string PHT_WAE_T8 {
            get {
                return ResourceManager.GetString("PHT_WAE_T8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Итого (T0, Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T0 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №1 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T1 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №2 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T2 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №3 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T3 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №4 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T4 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №5 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T5 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №6 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T6 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №7 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T7 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭА+, Активный тариф №8 (Предыдущие сутки).
        /// </summary>
        public static string PHT_WAEprev_T8 {
            get {
                return ResourceManager.GetString("PHT_WAEprev_T8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Импортированная активная электрическая энергия.
        /// </summary>
        public static string PHT_WAI {
            get {
                return ResourceManager.GetString("PHT_WAI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Импортированная активная электрическая энергия фазы А.
        /// </summary>
        public static string PHT_WAI_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_WAI_PHASE_A", resourceCulture);
            }
        }
    }
}
