namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants
{
    /// <summary>
    /// Library-wide names, masks and version bytes for the SPODES driver.
    /// </summary>
    internal static class LibConstants
    {
        /// <summary>
        /// Имя либы, относительно которой будет проводиться поиск файлов в хранилище
        /// </summary>
        internal const string LibNamePart = "Oblatia.Hes.Exchanger.Drivers";
        /// <summary>
        /// Имя файла, карты обекта элемента прокола
        /// </summary>
        internal const string ProtoMapName = "PROTO_MAP_SPODES";
        /// <summary>
        /// Поддерживаемая версии либы Сподес v2.0
        /// </summary>
        public const byte SupportedLibraryVersionSpodes2 = 0x0A;
        /// <summary>
        /// Поддерживаемая версии либы Сподес v4.0
        /// </summary>
        public const byte SupportedLibraryVersionSpodes4 = 0x0C;
        /// <summary>
        /// Маска модели устройства с полной версией
        /// </summary>
        internal const string DeviceTypeFullMask = @"^(CE)([0-9]{0,1})((207)|(208)|(307)|(308))([0-9]{0,1})$";
        /// <summary>
        /// Заранее подготовленная маска
        /// </summary>
        internal const string DeviceTypePureMask = @"^(CE)((207)|(208)|(307)|(308))$";
        /// <summary>
        /// Маска версии Сподес
        /// </summary>
        internal const string SpodesMask = @"^([0-9]{1,2}).([0-9]{1,2})$";
        /// <summary>
        /// Модели устройств, которые необходимо проверять на соответствие допустимой команде выбора телеметрии                              
        /// </summary>
        internal static string[] StatesForNeedCheckRelay = new string[] { DeviceStates.ST_ARBITRATOR, DeviceStates.DioTelemetryMode, DeviceStates.DioControlMode, 
            DeviceStates.StRelaySignalContactState, "ST_DIO_" };
        /// <summary>
        /// Параметры в профилях, для маркировки мгновенных статусов - они чисто для регистров и в 0.0.
        /// </summary>
        public enum PhysTypesForCallAsRegisters
        {
            /// <summary>
            /// Physical types in this list are read as plain registers rather than through
            /// profiles.
            /// </summary>
            PHT_WlPwrLn_T0,
            PHT_WlPwrLn_T1,
            PHT_WlPwrLn_T2,
            PHT_WlPwrLn_T3,
            PHT_WlPwrLn_T4,
            PHT_WlPwrLn_T5,
            PHT_WlPwrLn_T6,
            PHT_WlPwrLn_T7,
            PHT_WlPwrLn_T8,
            PHT_WlTr_T0,
            PHT_WlTr_T1,
            PHT_WlTr_T2,
            PHT_WlTr_T3,
            PHT_WlTr_T4,
            PHT_WlTr_T5,
            PHT_WlTr_T6,
            PHT_WlTr_T7,
            PHT_WlTr_T8,
            PHT_tgAvg,
            PHT_tgMax,
            PHT_QminPeriod,
            PHT_QmaxPeriod,
            PHT_PminPeriod,
            PHT_PmaxPeriod,
            PHT_SminPeriod,
            PHT_SmaxPeriod,
            PHT_PavgMonth,
            PHT_PavgMonthPeak,
            PHT_Pmax,
            PHT_PmaxDayPeak,
            PHT_WAI,
            PHT_WAE,
            PHT_WRI,
            PHT_WRE,
            PHT_PI_prev_avg,
            PHT_PI_curr_avg,
            PHT_PI_max,
        }
        /// <summary>
        /// Параметры, при вычитывании которых нужно проверять статус на флаг Unreliable
        /// </summary>
        internal enum PhysTypesWithStatusUnreliableForCE401
        {
            /// <summary>
            /// For these phase values, the status has to be checked for the Unreliable flag when
            /// they are read.
            /// </summary>
            PHT_P_PHASE_A,
            PHT_P_PHASE_B,
            PHT_P_PHASE_C,
            PHT_Q_PHASE_A,
            PHT_Q_PHASE_B,
            PHT_Q_PHASE_C,
            PHT_S_PHASE_A,
            PHT_S_PHASE_B,
            PHT_S_PHASE_C,
            PHT_Ua_Ub,
            PHT_Ub_Uc,
            PHT_Uc_Ua,
            PHT_I_U_PHASE_A,
            PHT_I_U_PHASE_B,
            PHT_I_U_PHASE_C,
            PHT_U_PHASE_A,
            PHT_U_PHASE_B,
            PHT_U_PHASE_C
        }


    }
}
