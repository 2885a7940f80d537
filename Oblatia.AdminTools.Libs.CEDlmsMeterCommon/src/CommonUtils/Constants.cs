/*
 * Defines the string catalogue for meter models, protocol variants and HES symbols, plus a static
 * table that turns a symbol and a protocol version into an OBIS code, an attribute index and a
 * standard tag. A caller picks a symbol from HesSymbols and fills any "{PUSH}", "{PORT}" or
 * "{RELAY}" placeholder with the matching prefix or name. It then passes the result with a version
 * string to HesObjectInfo.GetObject or GetObjectObis. The table is a private static dictionary
 * built during HesObjectInfo's type initialization and only read by those two lookups afterwards.
 * DeviceVersions strings are composed from the Devices and Versions texts, and DeviceVersionMask
 * pulls the SPODES version number out of them. The Meters* arrays group model names by phase
 * count, tariff count and series.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
    /// <summary>
    /// Static container for every nested catalogue, so each constant is reached as Constants.X.Y
    /// and nothing here holds per-instance state. Only HesObjectInfo contains logic. The rest are
    /// literals and arrays that callers compare against or index into.
    /// </summary>
    public static class Constants
    {
        #region Версии устройств

        /// <summary>
        /// Holds the combined model-and-protocol strings: eleven SPODES variants and one SMPM
        /// variant. Each value has the shape DeviceVersionMask expects, with a model, a space and a
        /// parenthesised protocol. The strings are written as literals rather than built from
        /// Devices and Versions, so a rename in those classes must be copied here by hand.
        /// </summary>
        public static class DeviceVersions
        {
            /// <summary>
            /// Each value is a Devices name followed by a Versions name in brackets: "CE207" + " ("
            /// + "SPODES v2" + ")". Changing either part breaks equality with these strings and
            /// with the DeviceVersionMask match.
            /// </summary>
            public const string CE207v2 = "CE207 (SPODES v2)";
            /// <summary>
            /// Run through DeviceVersionMask, this gives group 1 = "4" and an empty group 4, where
            /// CE207v2 above gives "2". The leading ".*" of the mask consumes the model part, so
            /// the model is never captured.
            /// </summary>
            public const string CE207v4 = "CE207 (SPODES v4)";
            /// <summary>
            /// Its model part "CE307" is listed in MetersPhase3 and MetersPhase3General but not in
            /// MetersTariffsCount8 or MetersCEx10.
            /// </summary>
            public const string CE307v2 = "CE307 (SPODES v2)";
            /// <summary>
            /// The v4 form of CE307. DeviceVersionMask captures "4" from it, and its model belongs
            /// to the same two three-phase arrays as CE307v2.
            /// </summary>
            public const string CE307v4 = "CE307 (SPODES v4)";
            /// <summary>
            /// The model part "CE208" is in MetersTariffsCount8 and in neither three-phase array.
            /// </summary>
            public const string CE208v2 = "CE208 (SPODES v2)";
            /// <summary>
            /// The v4 counterpart of CE208v2. Only the captured group 1 differs: "4" instead of
            /// "2".
            /// </summary>
            public const string CE208v4 = "CE208 (SPODES v4)";
            /// <summary>
            /// CE308 is in MetersPhase3, MetersPhase3General and MetersTariffsCount8. It is the
            /// only model with a v2 string here that appears in all three of those arrays.
            /// </summary>
            public const string CE308v2 = "CE308 (SPODES v2)";
            /// <summary>
            /// The v4 form of CE308, for which group 1 of DeviceVersionMask is "4".
            /// </summary>
            public const string CE308v4 = "CE308 (SPODES v4)";
            /// <summary>
            /// CE210 has no v2 string in this class. Its model is in MetersCEx10 and
            /// MetersTariffsCount8 but in neither three-phase array.
            /// </summary>
            public const string CE210v4 = "CE210 (SPODES v4)";
            /// <summary>
            /// CE310 is the only model listed in all four arrays at once: MetersPhase3,
            /// MetersPhase3General, MetersTariffsCount8 and MetersCEx10.
            /// </summary>
            public const string CE310v4 = "CE310 (SPODES v4)";
            /// <summary>
            /// CE401 has only a v4 string. Its model is in MetersPhase3 and MetersTariffsCount8 but
            /// not in MetersPhase3General, and that is the single difference between the two
            /// three-phase arrays.
            /// </summary>
            public const string CE401v4 = "CE401 (SPODES v4)";
            /// <summary>
            /// The only entry in the SMPM family, and the one the DeviceVersionMask pattern does
            /// not match.
            /// </summary>
            public const string CE207Smpm = "CE207 (SMPM v1)";
        }

        #endregion

        #region Маски версии протокола

        /// <summary>
        /// Matches the protocol suffix of a DeviceVersions string and captures the major number in
        /// group 1 and an optional minor number in group 4. For "CE307 (SPODES v4)", group 1 is "4"
        /// and group 4 is empty. For a value such as "X (SPODES v2.1)", group 1 is "2" and group 4
        /// is "1". The pattern only matches the SPODES family, so "CE207 (SMPM v1)" does not match
        /// and has no version captured by it.
        /// </summary>
        public const string DeviceVersionMask = ".*\\(SPODES v(\\d+)((\\.)(\\d+))?\\)";

        #endregion

        #region Имена устройств

        /// <summary>
        /// Holds the protocol text that sits inside the parentheses of each DeviceVersions value.
        /// Joining a Devices value, " (", one of these and ")" reproduces a DeviceVersions
        /// constant. For example, CE308 + " (" + SPODESv2 + ")" gives "CE308 (SPODES v2)", which
        /// equals CE308v2.
        /// </summary>
        public static class Versions
        {
            /// <summary>
            /// DeviceVersionMask reads this as major version 2. The versioned HesObjectInfoDict
            /// rows are keyed "2.0", not "2", so the captured group on its own is not a version key
            /// and GetObject with "2" misses.
            /// </summary>
            public const string SPODESv2 = "SPODES v2";
            /// <summary>
            /// DeviceVersionMask reads this as major version 4. The matching table rows, such as
            /// those for PHT_tgMax and the deviation symbols, are keyed "4.0".
            /// </summary>
            public const string SPODESv4 = "SPODES v4";
            /// <summary>
            /// DeviceVersionMask requires the literal "SPODES v", so a string carrying this text
            /// does not match it. The family word before the space equals DeviceClass.Smpm.
            /// </summary>
            public const string SMPMv1 = "SMPM v1";
        }

        /// <summary>
        /// The seven model names. The Meters* arrays are built from these constants, so changing a
        /// value here changes every array that lists it. The DeviceVersions literals repeat the
        /// text and do not follow such a change.
        /// </summary>
        public static class Devices
        {
            /// <summary>
            /// Appears in DeviceVersions under SPODES v2, SPODES v4 and SMPM v1, and is the only
            /// model with an SMPM string. It is in none of the Meters* arrays.
            /// </summary>
            public const string CE207 = "CE207";
            /// <summary>
            /// Listed in MetersPhase3 and MetersPhase3General only.
            /// </summary>
            public const string CE307 = "CE307";
            /// <summary>
            /// Listed in MetersTariffsCount8 only, so it is absent from both three-phase arrays.
            /// </summary>
            public const string CE208 = "CE208";
            /// <summary>
            /// Listed in MetersPhase3, MetersPhase3General and MetersTariffsCount8.
            /// </summary>
            public const string CE308 = "CE308";
            /// <summary>
            /// Listed in MetersTariffsCount8 and MetersCEx10, and in no three-phase array.
            /// </summary>
            public const string CE210 = "CE210";
            /// <summary>
            /// Listed in all four Meters* arrays.
            /// </summary>
            public const string CE310 = "CE310";
            /// <summary>
            /// Listed in MetersPhase3 and MetersTariffsCount8. MetersPhase3General leaves it out.
            /// </summary>
            public const string CE401 = "CE401";
        }

        #endregion

        #region Имена класса устройств

        /// <summary>
        /// Holds device family names rather than single models. SMPM is the only entry, and the
        /// SPODES family has no constant here.
        /// </summary>
        public static class DeviceClass
        {
            /// <summary>
            /// The class name of the SMPM devices. It matches the family in CE207Smpm and
            /// Versions.SMPMv1.
            /// </summary>
            public const string Smpm = "SMPM";
        }

        #endregion

        #region Метки объектов

        /// <summary>
        /// The label used to tag an object by its OBIS code.
        /// </summary>
        public const string TagObisName = "OBIS";

        #endregion

        #region Префиксы автоматических символов

        /// <summary>
        /// Fills the "{RELAY}" placeholder in the templates below. The braces around the prefix
        /// form the text that is replaced.
        /// </summary>
        public const string SymbolPrefixRelay = "RELAY";
        /// <summary>
        /// Fills the "{PORT}" placeholder in the ST_PORT___ templates.
        /// </summary>
        public const string SymbolPrefixPort = "PORT";
        /// <summary>
        /// Fills the "{PUSH}" placeholder. The numbered forms below are the values it is replaced
        /// with. PUSH_1, PUSH_2 and PUSH_3 correspond to B fields 0, 1 and 2 in the 25.9.0 and
        /// 96.5.134 OBIS codes.
        /// </summary>
        public const string SymbolPrefixPush = "PUSH";
        /// <summary>
        /// Put in place of "{PUSH}" in ST___DELIVERY_METHOD, this gives
        /// "ST_PUSH_1_DELIVERY_METHOD", which resolves to 0.0.25.9.0.255 attribute 3. Channel 1
        /// carries B = 0.
        /// </summary>
        public const string SymbolPrefixPush_1 = "PUSH_1";
        /// <summary>
        /// Put into ST___CLIENT_NAME, this gives "ST_PUSH_2_CLIENT_NAME", which resolves to
        /// 0.1.25.9.0.255 attribute 9. The B field is one less than the channel digit.
        /// </summary>
        public const string SymbolPrefixPush_2 = "PUSH_2";
        /// <summary>
        /// Gives B = 2: "ST_PUSH_3_EVENT_SOURCE" resolves to 0.2.96.5.134.255 attribute 2. Rows
        /// exist for three channels only, so an expansion with any other number misses in
        /// GetObject.
        /// </summary>
        public const string SymbolPrefixPush_3 = "PUSH_3";

        #endregion

        #region Счетчики с 3 фазами
        /// <summary>
        /// Three-phase models, including CE401. MetersPhase3General below is the same list without
        /// CE401.
        /// </summary>
        public static string[] MetersPhase3 =
        {
            Devices.CE307,
            Devices.CE308,
            Devices.CE401,
            Devices.CE310
        };

        /// <summary>
        /// MetersPhase3 without CE401.
        /// </summary>
        public static string[] MetersPhase3General =
        {
            Devices.CE307,
            Devices.CE308,
            Devices.CE310
        };

        /// <summary>
        /// Models with eight tariffs. The tariff symbols below run from T0 to T8, where T0 is the
        /// total.
        /// </summary>
        public static string[] MetersTariffsCount8 =
        {
            Devices.CE208,
            Devices.CE308,
            Devices.CE210,
            Devices.CE310,
            Devices.CE401
        };

        /// <summary>
        /// The x10 models, CE210 and CE310. Both exist only in a SPODES v4 variant in
        /// DeviceVersions.
        /// </summary>
        public static string[] MetersCEx10 =
        {
            Devices.CE210,
            Devices.CE310
        };
        #endregion

        #region Символы энергосбытов
        /// <summary>
        /// Символы энергосбытов
        /// </summary>
        /// <remarks>
        /// Символы взяты из файла SpodesConfig.json. Где значение этих символов: SymbolForProgram. 
        /// </remarks>
        public static class HesSymbols
        {
            #region MeterDataMemberResponse
            public const string ST_ACTIVE_POWER_MEASURING_ALGORITHM = "ST_ACTIVE_POWER_MEASURING_ALGORITHM";
            /// <summary>
            /// 1.0.0.11.6.255 attribute 2, the highest E value in the algorithm group.
            /// </summary>
            public const string ST_TOTAL_ENERGY_MEASURING_ALGORITHM = "ST_TOTAL_ENERGY_MEASURING_ALGORITHM";
            /// <summary>
            /// 1.0.0.11.5.255 attribute 2. The HesObjectInfoDict key is this exact value as
            /// written, so changing one character makes GetObject miss.
            /// </summary>
            public const string ST_APPARENT_POWER_MEASUREMENT_ALGORITHM = "ST_APPARENT_POWER_MEASUREMENT_ALGORITHM";
            /// <summary>
            /// 1.0.0.11.2.255 attribute 2, Sto.
            /// </summary>
            public const string ST_ACTIVE_ENERGY_MEASURING_ALGORITHM = "ST_ACTIVE_ENERGY_MEASURING_ALGORITHM";
            /// <summary>
            /// 1.0.0.11.3.255 attribute 2, Sto.
            /// </summary>
            public const string ST_REACTIVE_POWER_MEASURING_ALGORITHM = "ST_REACTIVE_POWER_MEASURING_ALGORITHM";
            /// <summary>
            /// 1.0.0.11.4.255 attribute 2, Sto.
            /// </summary>
            public const string ST_REACTIVE_ENERGY_MEASURING_ALGORITHM = "ST_REACTIVE_ENERGY_MEASURING_ALGORITHM";
            /// <summary>
            /// Resolves to 0.0.164.200.1.255 attribute 2, tagged Standart.Internal rather than Sto.
            /// </summary>
            public const string ST_SELF_DIAGNOSTIC_LOG = "ST_SELF_DIAGNOSTIC_LOG";
            /// <summary>
            /// Shares 0.0.135.220.0.255 attribute 2 with ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER.
            /// </summary>
            public const string ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS = "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS";
            /// <summary>
            /// Attribute 8 of the clock object 0.0.1.0.0.255. Other symbols on that object are
            /// ST_DEVICE_TIME (attribute 2), offset (3), status (4), summer time (5), winter time
            /// (6) and source (9). They are told apart only by attribute.
            /// </summary>
            public const string ST_DEVICE_TIME_PERMISSION = "ST_DEVICE_TIME_PERMISSION";
            /// <summary>
            /// 1.0.12.35.0.255 attribute 2. The sag and swell thresholds below use the same C = 12
            /// with D = 31 and D = 39.
            /// </summary>
            public const string ST_VOLTAGE_MISSING_THRESHOLD = "ST_VOLTAGE_MISSING_THRESHOLD";
            /// <summary>
            /// Порог просадки напряжения(EventCode.VOLTAGE_SAG)
            /// </summary>
            public const string ST_VOLTAGE_SAG_THRESHOLD = "ST_VOLTAGE_SAG_THRESHOLD";
            /// <summary>
            /// Порог скачка напряжения (EventCode.VOLTAGE_SWELL)
            /// </summary>
            public const string ST_VOLTAGE_SWELL_THRESHOLD = "ST_VOLTAGE_SWELL_THRESHOLD";
            /// <summary>
            /// 1.0.133.35.0.255 attribute 2. ST_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD uses the same
            /// C = 133 with D = 44.
            /// </summary>
            public const string ST_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD = "ST_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD";
            public const string ST_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD = "ST_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD";
            /// <summary>
            /// 1.0.145.35.0.255 attribute 2, Sto.
            /// </summary>
            public const string ST_FREQUENCY_DEVIATION_THRESHOLD = "ST_FREQUENCY_DEVIATION_THRESHOLD";
            /// <summary>
            /// Время перехода на летнее время
            /// </summary>
            public const string ST_DEVICE_TIME_SUMMER_TIME = "ST_DEVICE_TIME_SUMMER_TIME";
            /// <summary>
            /// Время перехода на зимнее время
            /// </summary>
            public const string ST_DEVICE_TIME_WINTER_TIME = "ST_DEVICE_TIME_WINTER_TIME";
            #endregion

            #region SymbolForEsbyt
            /// <summary>
            /// This symbol has no entry in the lookup table.
            /// </summary>
            public const string FUNC_RESET_ARBITRATOR = "FUNC_RESET_ARBITRATOR";
            /// <summary>
            /// Attribute 3 of 0.0.21.0.2.255. Button groups 1 to 4 take E fields 2 to 5, one above
            /// the group number, because E = 1 belongs to ST_INDICATION_SETUP_SPODES_AUTO.
            /// </summary>
            public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1";
            /// <summary>
            /// 0.0.21.0.3.255 attribute 3.
            /// </summary>
            public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2";
            /// <summary>
            /// 0.0.21.0.4.255 attribute 3.
            /// </summary>
            public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3";
            /// <summary>
            /// 0.0.21.0.5.255 attribute 3, the last button group with a table row.
            /// </summary>
            public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4";
            /// <summary>
            /// 0.0.21.0.1.255 attribute 3. It uses the same attribute as the button groups on the
            /// neighbouring E fields.
            /// </summary>
            public const string ST_INDICATION_SETUP_SPODES_AUTO = "ST_INDICATION_SETUP_SPODES_AUTO";
            /// <summary>
            /// 0.0.96.5.133.255 attribute 2, Sto. The next codes, 96.5.134 and 96.5.135, belong to
            /// the PUSH event source and the last log entry details.
            /// </summary>
            public const string ST_INDICATION_BUTTON_INACTIVITY_TIME = "ST_INDICATION_BUTTON_INACTIVITY_TIME";
            /// <summary>
            /// 0.0.164.10.4.255 attribute 2, tagged Internal. Many indication and service settings
            /// share 0.0.164.10.E; E fields 1, 2, 3, 4, 6, 7, 8, 11, 12 and 14 all occur in the
            /// table, each with its own symbols.
            /// </summary>
            public const string ST_INDICATION_DISPLAY_TIME = "ST_INDICATION_DISPLAY_TIME";
            /// <summary>
            /// 0.0.96.4.1.255 attribute 2. The other 96.4 objects in the table are telemetry mode
            /// (96.4.2), hardware switch position (96.4.3) and signal relay contacts state
            /// (96.4.4).
            /// </summary>
            public const string ST_INDICATION_BACKLIGHT_MODE = "ST_INDICATION_BACKLIGHT_MODE";
            /// <summary>
            /// Resolves to the same 0.0.164.10.6.255 attribute 2 tuple as the button-scroll symbol
            /// next to it. GetObject therefore returns equal results for both, and only the symbol
            /// says which setting the caller means.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE = "ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE";
            /// <summary>
            /// Returns the same tuple as the autoscroll symbol above, so a caller that needs to
            /// distinguish them must keep the symbol alongside the resolved OBIS.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE = "ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE";
            /// <summary>
            /// All the ST_DISPLAY_CONDITION_* symbols resolve to 0.0.164.10.6.255 attribute 2. They
            /// are separate settings carried by one object value.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR = "ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR";
            /// <summary>
            /// 0.0.164.10.6.255 attribute 2, Internal, identical to the other display conditions.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION = "ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION";
            /// <summary>
            /// Same tuple, 0.0.164.10.6.255 attribute 2. In HesObjectInfoDict this row comes first
            /// among the display conditions. Row order does not affect a lookup.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_CLOCK_BY_GPS = "ST_DISPLAY_CONDITION_CLOCK_BY_GPS";
            /// <summary>
            /// Same tuple as the other ST_DISPLAY_CONDITION_* symbols, 0.0.164.10.6.255 attribute
            /// 2.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY = "ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY";
            /// <summary>
            /// Same tuple as the other ST_DISPLAY_CONDITION_* symbols, Internal.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON = "ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON";
            /// <summary>
            /// The last of the eight display-condition symbols that share 0.0.164.10.6.255
            /// attribute 2.
            /// </summary>
            public const string ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON = "ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON";
            /// <summary>
            /// The three CEx08 group symbols and the CEx07 autoscroll symbol all resolve to
            /// 0.0.164.10.1.255. The button-mode CEx08 entry is marked Sto, while the others are
            /// marked Internal.
            /// </summary>
            public const string ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08 = "ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08";
            /// <summary>
            /// 0.0.164.10.1.255 attribute 2, Internal.
            /// </summary>
            public const string ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08 = "ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08";
            /// <summary>
            /// 0.0.164.10.1.255 attribute 2, like its neighbours, but tagged Sto, so the std slot
            /// is the only field in which its result differs from theirs.
            /// </summary>
            public const string ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08 = "ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08";
            /// <summary>
            /// 0.0.164.10.3.255 attribute 2, Internal.
            /// </summary>
            public const string ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE = "ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE";
            /// <summary>
            /// 0.0.164.10.1.255 attribute 2, Internal. This is the same tuple as the battery-mode
            /// and auto-mode CEx08 symbols.
            /// </summary>
            public const string ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07 = "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07";
            /// <summary>
            /// 0.0.164.10.2.255 attribute 2, Internal. Unlike the CEx08 button-mode symbol, which
            /// shares E = 1 with the group settings, this one has its own E = 2.
            /// </summary>
            public const string ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07 = "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07";
            /// <summary>
            /// 0.1.164.0.5.255 attribute 2, Internal. The B field equals the COM number here, so
            /// COM1 is B = 1. ST_PORT_COM1_PROTOCOL, by contrast, uses B = 0.
            /// </summary>
            public const string ST_COMM_MODULE_STATE_PORT_COM1 = "ST_COMM_MODULE_STATE_PORT_COM1";
            /// <summary>
            /// 0.2.164.0.5.255 attribute 2.
            /// </summary>
            public const string ST_COMM_MODULE_STATE_PORT_COM2 = "ST_COMM_MODULE_STATE_PORT_COM2";
            /// <summary>
            /// 0.3.164.0.5.255 attribute 2. No OPTO form of this symbol exists in the table.
            /// </summary>
            public const string ST_COMM_MODULE_STATE_PORT_COM3 = "ST_COMM_MODULE_STATE_PORT_COM3";
            /// <summary>
            /// 1.0.0.10.2.255 attribute 2, Sto.
            /// </summary>
            public const string ST_POWER_LINE_RESISTANCE = "ST_POWER_LINE_RESISTANCE";
            /// <summary>
            /// 0.0.135.190.0.255 attribute 2. The upper, lower and averaging limits take E = 0, 1
            /// and 2. The key is this exact text, so changing the value without changing the table
            /// row makes GetObject miss.
            /// </summary>
            public const string ST_TEMPARATURE_LIMIT_UPPER = "ST_TEMPARATURE_LIMIT_UPPER";
            /// <summary>
            /// 0.0.135.190.1.255 attribute 2.
            /// </summary>
            public const string ST_TEMPARATURE_LIMIT_LOWER = "ST_TEMPARATURE_LIMIT_LOWER";
            /// <summary>
            /// 0.0.135.190.2.255 attribute 2.
            /// </summary>
            public const string ST_TEMPARATURE_LIMIT_AVERAGING = "ST_TEMPARATURE_LIMIT_AVERAGING";
            /// <summary>
            /// 1.0.164.44.0.255 attribute 2, Internal. Its A field is 1, unlike the 0.0.164 service
            /// objects that share C = 164.
            /// </summary>
            public const string ST_POWER_LIMIT_FILTERING_TIME = "ST_POWER_LIMIT_FILTERING_TIME";
            /// <summary>
            /// Пороговое значение мощности, при котором запрещается отключение нагрузки
            /// </summary>
            public const string THR_LIMITER_ACTIV_POWER_VALUE = "THR_LIMITER_ACTIV_POWER_VALUE";
            /// <summary>
            /// Признак контроля превышения порогового значения мощности
            /// </summary>
            public const string LIMITER_MONITOR_ACTIV_POWER = "LIMITER_MONITOR_ACTIV_POWER";
            /// <summary>
            /// Present only in the "2.0" and "4.0" forms, each with a different OBIS code. Look it
            /// up with a version string. Looking it up with "" misses.
            /// </summary>
            public const string ST_DEVIATIONS_VOLTAGE_DURING_MONTH_DURATION = "ST_DEVIATIONS_VOLTAGE_DURING_MONTH_DURATION";
            /// <summary>
            /// Versioned like the duration symbol: "4.0" gives 1.0.148.36.0.255 and "2.0" gives
            /// 0.0.135.21.2.255, both attribute 2. METHOD_DEVIATIONS_COUNT uses the same two codes
            /// with attribute 1.
            /// </summary>
            public const string ST_DEVIATIONS_VOLTAGE_DURING_MONTH_COUNT = "ST_DEVIATIONS_VOLTAGE_DURING_MONTH_COUNT";
            /// <summary>
            /// 0.0.96.5.1.255 attribute 2, Sto.
            /// </summary>
            public const string ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY = "ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY";
            /// <summary>
            /// 0.0.96.5.4.255 attribute 2, Sto.
            /// </summary>
            public const string ST_NETWORK_QUALITY_STATUS = "ST_NETWORK_QUALITY_STATUS";
            /// <summary>
            /// 0.0.17.0.0.255 attribute 0. No THR_* symbol reads attribute 4 of this E = 0 object;
            /// the attribute-4 THR symbols use E = 1, 2 and 4.
            /// </summary>
            public const string ST_LIMITER_ACTIVE_POWER = "ST_LIMITER_ACTIVE_POWER";
            /// <summary>
            /// 0.0.17.0.1.255 attribute 0. GetObject returns the same tuple for
            /// LIMITER_TYPE_Current, so the two names cannot be told apart by their results.
            /// </summary>
            public const string ST_LIMITER_CURRENT = "ST_LIMITER_CURRENT";
            /// <summary>
            /// 0.0.17.0.2.255 attribute 0, the object that also carries THR_NORAML_VOLTAGE_VALUE at
            /// attribute 4.
            /// </summary>
            public const string ST_LIMITER_VOLTAGE = "ST_LIMITER_VOLTAGE";
            /// <summary>
            /// 0.0.17.0.4.255 attribute 0. It is declared before the magnetic field symbol although
            /// its E field, 4, is above that symbol's 3. The E value comes from the table row, not
            /// from declaration order.
            /// </summary>
            public const string ST_LIMITER_IMBALANCE = "ST_LIMITER_IMBALANCE";
            /// <summary>
            /// 0.0.17.0.3.255 attribute 0. The key is this exact spelling, so a lookup with any
            /// other spelling misses.
            /// </summary>
            public const string ST_LIMITER_MAGNETIC_FILED_PRESENT = "ST_LIMITER_MAGNETIC_FILED_PRESENT";
            /// <summary>
            /// 0.0.17.0.5.255 attribute 0, the highest E in the limiter group.
            /// </summary>
            public const string ST_LIMITER_TEMPERATURE = "ST_LIMITER_TEMPERATURE";
            /// <summary>
            /// The value is shorter than the member name, and the lookup table is keyed by the
            /// value "PHT_UabDevPos". The same holds for the other deviation constants down to
            /// PHT_VOLTAGE_DEVIATION_PHASE_C_NEGATIVE.
            /// </summary>
            public const string PHT_LINE_VOLTAGE_DEVIATION_AB_POSITIVE = "PHT_UabDevPos";
            /// <summary>
            /// 1.0.125.128.0.255 attribute 2. The line pairs AB, BC and CA take C = 124, 125 and
            /// 126. Positive deviation uses D = 128 and negative uses D = 129.
            /// </summary>
            public const string PHT_LINE_VOLTAGE_DEVIATION_BC_POSITIVE = "PHT_UbcDevPos";
            /// <summary>
            /// 1.0.126.128.0.255 attribute 2.
            /// </summary>
            public const string PHT_LINE_VOLTAGE_DEVIATION_CA_POSITIVE = "PHT_UcaDevPos";
            /// <summary>
            /// 1.0.124.129.0.255. It has the same C as the AB positive symbol, with D raised from
            /// 128 to 129.
            /// </summary>
            public const string PHT_LINE_VOLTAGE_DEVIATION_AB_NEGATIVE = "PHT_UabDevNg";
            /// <summary>
            /// 1.0.125.129.0.255 attribute 2.
            /// </summary>
            public const string PHT_LINE_VOLTAGE_DEVIATION_BC_NEGATIVE = "PHT_UbcDevNg";
            /// <summary>
            /// 1.0.126.129.0.255 attribute 2.
            /// </summary>
            public const string PHT_LINE_VOLTAGE_DEVIATION_CA_NEGATIVE = "PHT_UcaDevNg";
            /// <summary>
            /// Отклонение положительное суммарное
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_POSITIVE = "PHT_UDevPos";
            /// <summary>
            /// Отклонение отрицательное суммарное
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_NEGATIVE = "PHT_UDevNg";
            /// <summary>
            /// 1.0.32.128.0.255 attribute 2. Phases A, B and C use C = 32, 52 and 72, the same C
            /// fields as PHT_U_PHASE_A..C, while the totals above use C = 12 like PHT_U.
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_PHASE_A_POSITIVE = "PHT_UDevPos_PHASE_A";
            /// <summary>
            /// 1.0.32.129.0.255. D = 129 marks the negative side, as in the line-voltage group.
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_PHASE_A_NEGATIVE = "PHT_UDevNg_PHASE_A";
            /// <summary>
            /// 1.0.52.128.0.255 attribute 2.
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_PHASE_B_POSITIVE = "PHT_UDevPos_PHASE_B";
            /// <summary>
            /// 1.0.52.129.0.255 attribute 2.
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_PHASE_B_NEGATIVE = "PHT_UDevNg_PHASE_B";
            /// <summary>
            /// 1.0.72.128.0.255 attribute 2.
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_PHASE_C_POSITIVE = "PHT_UDevPos_PHASE_C";
            /// <summary>
            /// 1.0.72.129.0.255 attribute 2, the last key covered by the short-value scheme.
            /// </summary>
            public const string PHT_VOLTAGE_DEVIATION_PHASE_C_NEGATIVE = "PHT_UDevNg_PHASE_C";
            /// <summary>
            /// Минимальная мощность за пред.период
            /// </summary>
            public const string PHT_PminPeriod = "PHT_PminPeriod";
            /// <summary>
            /// Максимальная мощность за пред. период
            /// </summary>
            public const string PHT_PmaxPeriod = "PHT_PmaxPeriod";
            /// <summary>
            /// Минимальная мощность реактивная за пред.период
            /// </summary>
            public const string PHT_QminPeriod = "PHT_QminPeriod";
            /// <summary>
            /// Максимальная реактивная мощность за пред.период
            /// </summary>
            public const string PHT_QmaxPeriod = "PHT_QmaxPeriod";
            /// <summary>
            /// Минимальная полная мощность за пред.период
            /// </summary>
            public const string PHT_SminPeriod = "PHT_SminPeriod";
            /// <summary>
            /// Максимальная полная мощность за пред. период
            /// </summary>
            public const string PHT_SmaxPeriod = "PHT_SmaxPeriod";
            /// <summary>
            /// Максимальная активная мощность за текущие сутки
            /// </summary>
            public const string PHT_PmaxDay = "PHT_PmaxDay";
            /// <summary>
            /// Средняя активная  мощность за текущий месяц
            /// </summary>
            public const string PHT_PavgMonth = "PHT_PavgMonth";
            /// <summary>
            /// Максимальная активная  мощность за текущие сутки в период максимума энергопотребления
            /// </summary>
            public const string PHT_PmaxDayPeak = "PHT_PmaxDayPeak";
            /// <summary>
            /// Средняя активная мощность за текущий месяц  в период максимума энергопотребления
            /// </summary>
            public const string PHT_PavgMonthPeak = "PHT_PavgMonthPeak";
            /// <summary>
            /// Средний Cos Phi (Tg F) за пред. расчетный период
            /// </summary>
            public const string PHT_tgAvg = "PHT_tgAvg";
            /// <summary>
            /// Максимальный Cos Phi (Tg F) за пред. расчетный период
            /// </summary>
            public const string PHT_tgMax = "PHT_tgMax";
            /// <summary>
            /// Tariff series from T0 to T8. These entries are marked Standart.Internal and sit on
            /// the 1.0.15.8.t OBIS codes, where t is the tariff number.
            /// </summary>
            public const string PHT_WAsum_T0 = "PHT_WAsum_T0";
            /// <summary>
            /// 1.0.15.8.1.255 attribute 2, Internal. The tariff number goes straight into E.
            /// </summary>
            public const string PHT_WAsum_T1 = "PHT_WAsum_T1";
            /// <summary>
            /// 1.0.15.8.2.255 attribute 2, Internal.
            /// </summary>
            public const string PHT_WAsum_T2 = "PHT_WAsum_T2";
            /// <summary>
            /// 1.0.15.8.3.255 attribute 2, Internal.
            /// </summary>
            public const string PHT_WAsum_T3 = "PHT_WAsum_T3";
            /// <summary>
            /// 1.0.15.8.4.255 attribute 2, Internal.
            /// </summary>
            public const string PHT_WAsum_T4 = "PHT_WAsum_T4";
            /// <summary>
            /// 1.0.15.8.5.255 attribute 2, Internal.
            /// </summary>
            public const string PHT_WAsum_T5 = "PHT_WAsum_T5";
            /// <summary>
            /// 1.0.15.8.6.255 attribute 2, Internal.
            /// </summary>
            public const string PHT_WAsum_T6 = "PHT_WAsum_T6";
            /// <summary>
            /// 1.0.15.8.7.255 attribute 2, Internal.
            /// </summary>
            public const string PHT_WAsum_T7 = "PHT_WAsum_T7";
            /// <summary>
            /// 1.0.15.8.8.255 attribute 2, the last WAsum row. A "_T9" key has no row and would
            /// miss.
            /// </summary>
            public const string PHT_WAsum_T8 = "PHT_WAsum_T8";
            /// <summary>
            /// For T0 the OBIS code ends in 101 (1.0.1.8.0.101). T1 to T8 end in 255 and share the
            /// codes of PHT_WAI_T1..T8. The WAE, WRI and WRE "prev" groups follow the same pattern.
            /// </summary>
            public const string PHT_WAIprev_T0 = "PHT_WAIprev_T0";
            /// <summary>
            /// 1.0.1.8.1.255 attribute 2, Sto. GetObject returns a tuple equal to the one for
            /// PHT_WAI_T1.
            /// </summary>
            public const string PHT_WAIprev_T1 = "PHT_WAIprev_T1";
            /// <summary>
            /// 1.0.1.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T2 = "PHT_WAIprev_T2";
            /// <summary>
            /// 1.0.1.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T3 = "PHT_WAIprev_T3";
            /// <summary>
            /// 1.0.1.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T4 = "PHT_WAIprev_T4";
            /// <summary>
            /// 1.0.1.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T5 = "PHT_WAIprev_T5";
            /// <summary>
            /// 1.0.1.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T6 = "PHT_WAIprev_T6";
            /// <summary>
            /// 1.0.1.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T7 = "PHT_WAIprev_T7";
            /// <summary>
            /// 1.0.1.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WAIprev_T8 = "PHT_WAIprev_T8";
            /// <summary>
            /// 1.0.2.8.0.101 attribute 2. The F field of 101 instead of 255 is all that separates
            /// it from PHT_WAE_T0 at 1.0.2.8.0.255.
            /// </summary>
            public const string PHT_WAEprev_T0 = "PHT_WAEprev_T0";
            /// <summary>
            /// 1.0.2.8.1.255 attribute 2, equal to PHT_WAE_T1.
            /// </summary>
            public const string PHT_WAEprev_T1 = "PHT_WAEprev_T1";
            /// <summary>
            /// 1.0.2.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T2 = "PHT_WAEprev_T2";
            /// <summary>
            /// 1.0.2.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T3 = "PHT_WAEprev_T3";
            /// <summary>
            /// 1.0.2.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T4 = "PHT_WAEprev_T4";
            /// <summary>
            /// 1.0.2.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T5 = "PHT_WAEprev_T5";
            /// <summary>
            /// 1.0.2.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T6 = "PHT_WAEprev_T6";
            /// <summary>
            /// 1.0.2.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T7 = "PHT_WAEprev_T7";
            /// <summary>
            /// 1.0.2.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WAEprev_T8 = "PHT_WAEprev_T8";
            /// <summary>
            /// 1.0.3.8.0.101 attribute 2, while PHT_WRI_T0 is 1.0.3.8.0.255.
            /// </summary>
            public const string PHT_WRIprev_T0 = "PHT_WRIprev_T0";
            /// <summary>
            /// 1.0.3.8.1.255 attribute 2, equal to PHT_WRI_T1.
            /// </summary>
            public const string PHT_WRIprev_T1 = "PHT_WRIprev_T1";
            /// <summary>
            /// 1.0.3.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T2 = "PHT_WRIprev_T2";
            /// <summary>
            /// 1.0.3.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T3 = "PHT_WRIprev_T3";
            /// <summary>
            /// 1.0.3.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T4 = "PHT_WRIprev_T4";
            /// <summary>
            /// 1.0.3.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T5 = "PHT_WRIprev_T5";
            /// <summary>
            /// 1.0.3.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T6 = "PHT_WRIprev_T6";
            /// <summary>
            /// 1.0.3.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T7 = "PHT_WRIprev_T7";
            /// <summary>
            /// 1.0.3.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WRIprev_T8 = "PHT_WRIprev_T8";
            /// <summary>
            /// 1.0.4.8.0.101 attribute 2, while PHT_WRE_T0 is 1.0.4.8.0.255.
            /// </summary>
            public const string PHT_WREprev_T0 = "PHT_WREprev_T0";
            /// <summary>
            /// 1.0.4.8.1.255 attribute 2, equal to PHT_WRE_T1.
            /// </summary>
            public const string PHT_WREprev_T1 = "PHT_WREprev_T1";
            /// <summary>
            /// 1.0.4.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WREprev_T2 = "PHT_WREprev_T2";
            /// <summary>
            /// 1.0.4.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WREprev_T3 = "PHT_WREprev_T3";
            /// <summary>
            /// 1.0.4.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WREprev_T4 = "PHT_WREprev_T4";
            /// <summary>
            /// 1.0.4.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WREprev_T5 = "PHT_WREprev_T5";
            /// <summary>
            /// 1.0.4.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WREprev_T6 = "PHT_WREprev_T6";
            /// <summary>
            /// 1.0.4.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WREprev_T7 = "PHT_WREprev_T7";
            /// <summary>
            /// 1.0.4.8.8.255 attribute 2, the last of the four prev series.
            /// </summary>
            public const string PHT_WREprev_T8 = "PHT_WREprev_T8";
            /// <summary>
            /// ST_START_DT_..._MORE_10_HOURS, ST_END_DT and ST_DURATION share their OBIS codes
            /// (96.50.26, 96.50.31 and 96.50.27) with PUSH_OBJECTS_EnergyEnterruptStart, End and
            /// Duration.
            /// </summary>
            public const string ST_START_DT_LAST_ENERGY_ENTERRUPT = "ST_START_DT_LAST_ENERGY_ENTERRUPT";
            /// <summary>
            /// 0.0.96.50.26.255 attribute 2. The PUSH_OBJECTS start symbol reads the same object
            /// with attribute 0, so the two symbols resolve to different tuples.
            /// </summary>
            public const string ST_START_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS = "ST_START_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS";
            /// <summary>
            /// 0.0.96.50.31.255 attribute 2. The end object's E = 31 is not next to the start (26)
            /// and duration (27) objects.
            /// </summary>
            public const string ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS = "ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS";
            /// <summary>
            /// 0.0.96.50.27.255 attribute 2.
            /// </summary>
            public const string ST_DURATION_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS = "ST_DURATION_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS";
            public const string ST_LAST_CONFIG_DATE_TIME = "ST_LAST_CONFIG_DATE_TIME";
            /// <summary>
            /// 0.0.96.2.5.255 attribute 2.
            /// </summary>
            public const string ST_LAST_CALIBRATION_DATE_TIME = "ST_LAST_CALIBRATION_DATE_TIME";
            /// <summary>
            /// 0.0.96.2.7.255 attribute 2.
            /// </summary>
            public const string ST_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME = "ST_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME";
            /// <summary>
            /// 0.0.96.2.12.255 attribute 2.
            /// </summary>
            public const string ST_LAST_TIME_SET_DATE_TIME = "ST_LAST_TIME_SET_DATE_TIME";
            /// <summary>
            /// 0.0.96.2.13.255 attribute 2.
            /// </summary>
            public const string ST_LAST_SOFTWARE_CHANGE_DATE_TIME = "ST_LAST_SOFTWARE_CHANGE_DATE_TIME";
            /// <summary>
            /// 0.0.96.2.0.255 attribute 2, the E = 0 member of the 96.2 group.
            /// </summary>
            public const string ST_CORRECTION_COUNTER = "ST_CORRECTION_COUNTER";
            /// <summary>
            /// 0.0.196.1.0.255 attribute 2, Internal. Module 1 is B = 0 and module 2 is B = 1, so B
            /// is the module number minus one.
            /// </summary>
            public const string ST_HIGH_VOLTAGE_IM1_SERIAL_NUMBER = "ST_HIGH_VOLTAGE_IM1_SERIAL_NUMBER";
            /// <summary>
            /// 0.1.196.1.0.255 attribute 2, Internal.
            /// </summary>
            public const string ST_HIGH_VOLTAGE_IM2_SERIAL_NUMBER = "ST_HIGH_VOLTAGE_IM2_SERIAL_NUMBER";
            /// <summary>
            /// 0.0.42.0.0.255 attribute 2. PUSH_OBJECTS_ObjectLogicalName names the same object
            /// with attribute 0.
            /// </summary>
            public const string ST_DEVICE_LOGICAL_NAME = "ST_DEVICE_LOGICAL_NAME";
            /// <summary>
            /// 0.0.96.1.10.255 attribute 2. The nameplate group 0.0.96.1.E holds serial number 0,
            /// device type 1, metrological version 2, manufacturer 3, manufacture date 4, SPODES
            /// version 6, connection scheme 7, firmware 8, model 9, point data 10 and checksum 128.
            /// </summary>
            public const string ST_DEVICE_POINT_DATA = "ST_DEVICE_POINT_DATA";
            public const string ST_AGREED_VOLTAGE_POWER_SUPPLY = "ST_AGREED_VOLTAGE_POWER_SUPPLY";
            public const string ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL = "ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL";
            /// <summary>
            /// 1.0.0.6.2.255 attribute 2.
            /// </summary>
            public const string ST_NOMINAL_FREQUENCY = "ST_NOMINAL_FREQUENCY";
            /// <summary>
            /// 0.0.96.1.8.255 attribute 2.
            /// </summary>
            public const string ST_FIRMWARE = "ST_FIRMWARE";
            /// <summary>
            /// 1.0.0.3.4.255 attribute 2. The active energy constant is the neighbouring E = 3.
            /// </summary>
            public const string ST_METER_CONSTANT_FOR_REACTIVE_ENERGY = "ST_METER_CONSTANT_FOR_REACTIVE_ENERGY";
            /// <summary>
            /// 1.0.0.3.3.255 attribute 2.
            /// </summary>
            public const string ST_METER_CONSTANT_FOR_ACTIVE_ENERGY = "ST_METER_CONSTANT_FOR_ACTIVE_ENERGY";
            /// <summary>
            /// 1.0.0.6.0.255 attribute 2.
            /// </summary>
            public const string ST_NOMINAL_VOLTAGE = "ST_NOMINAL_VOLTAGE";
            /// <summary>
            /// 1.0.0.6.1.255 attribute 2.
            /// </summary>
            public const string ST_NOMINAL_CURRENT = "ST_NOMINAL_CURRENT";
            /// <summary>
            /// 1.0.0.6.3.255 attribute 2.
            /// </summary>
            public const string ST_MAXIMUM_CURRENT = "ST_MAXIMUM_CURRENT";
            /// <summary>
            /// 1.0.0.4.3.255 attribute 2. The current ratio is E = 2 and the voltage ratio E = 3,
            /// the reverse of the declaration order.
            /// </summary>
            public const string ST_VOLTAGE_TRANSFORMATION_RATIO = "ST_VOLTAGE_TRANSFORMATION_RATIO";
            /// <summary>
            /// 1.0.0.4.2.255 attribute 2.
            /// </summary>
            public const string ST_CURRENT_TRANSFORMATION_RATIO = "ST_CURRENT_TRANSFORMATION_RATIO";
            /// <summary>
            /// 0.0.96.1.128.255 attribute 2, the only E above 10 in the 96.1 nameplate group.
            /// </summary>
            public const string ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM = "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM";
            /// <summary>
            /// 0.0.96.1.4.255 attribute 2.
            /// </summary>
            public const string ST_DEVICE_MANUFACTURE_DATE = "ST_DEVICE_MANUFACTURE_DATE";
            /// <summary>
            /// 0.0.96.1.2.255 attribute 2.
            /// </summary>
            public const string ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION = "ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION";
            /// <summary>
            /// 0.0.96.1.3.255 attribute 2.
            /// </summary>
            public const string ST_MANUFACTURER_NAME = "ST_MANUFACTURER_NAME";
            /// <summary>
            /// HesObjectInfoDict has no row for this symbol, so GetObject returns (null, 0,
            /// Standart.None). ST_SPODES_SPECIFICATION_VERSION, the next constant, does have one.
            /// </summary>
            public const string ST_SMPM_SPECIFICATION_VERSION = "ST_SMPM_SPECIFICATION_VERSION";
            /// <summary>
            /// 0.0.96.1.6.255 attribute 2, Sto.
            /// </summary>
            public const string ST_SPODES_SPECIFICATION_VERSION = "ST_SPODES_SPECIFICATION_VERSION";
            /// <summary>
            /// 0.0.96.1.9.255 attribute 2, Sto.
            /// </summary>
            public const string ST_DEVICE_MODEL = "ST_DEVICE_MODEL";

            /// <summary>
            /// The text in braces is a placeholder to be replaced with a PUSH prefix. For example,
            /// "PUSH_2" yields "ST_PUSH_2_MESSAGE_OUTPUT_PORT", which is the form the lookup table
            /// holds. The other ST___ PUSH templates below follow the same scheme.
            /// </summary>
            public const string ST___MESSAGE_OUTPUT_PORT = "ST_{PUSH}_MESSAGE_OUTPUT_PORT";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 8. The 25.9.0 object carries the object list at attribute
            /// 2, delivery method 3, transmission time 4, pseudo-random delay 5, repetitions number
            /// 6, repetition delay 7, output port 8 and client name 9. The channel picks B.
            /// </summary>
            public const string ST_PUSH_1_MESSAGE_OUTPUT_PORT = "ST_PUSH_1_MESSAGE_OUTPUT_PORT";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 8.
            /// </summary>
            public const string ST_PUSH_2_MESSAGE_OUTPUT_PORT = "ST_PUSH_2_MESSAGE_OUTPUT_PORT";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 8.
            /// </summary>
            public const string ST_PUSH_3_MESSAGE_OUTPUT_PORT = "ST_PUSH_3_MESSAGE_OUTPUT_PORT";
            /// <summary>
            /// The template itself is not a key. Expanded with PUSH_1..PUSH_3 it gives the three
            /// rows below, all attribute 3.
            /// </summary>
            public const string ST___DELIVERY_METHOD = "ST_{PUSH}_DELIVERY_METHOD";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 3.
            /// </summary>
            public const string ST_PUSH_1_DELIVERY_METHOD = "ST_PUSH_1_DELIVERY_METHOD";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 3.
            /// </summary>
            public const string ST_PUSH_2_DELIVERY_METHOD = "ST_PUSH_2_DELIVERY_METHOD";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 3.
            /// </summary>
            public const string ST_PUSH_3_DELIVERY_METHOD = "ST_PUSH_3_DELIVERY_METHOD";
            /// <summary>
            /// Expands to the event source rows, which sit on 96.5.134 rather than on the 25.9.0
            /// object used by the other PUSH templates.
            /// </summary>
            public const string ST___EVENT_SOURCE = "ST_{PUSH}_EVENT_SOURCE";
            /// <summary>
            /// 0.0.96.5.134.255 attribute 2. PUSH_1_OBJECTS_EventSource reads the same object with
            /// attribute 0.
            /// </summary>
            public const string ST_PUSH_1_EVENT_SOURCE = "ST_PUSH_1_EVENT_SOURCE";
            /// <summary>
            /// 0.1.96.5.134.255 attribute 2.
            /// </summary>
            public const string ST_PUSH_2_EVENT_SOURCE = "ST_PUSH_2_EVENT_SOURCE";
            /// <summary>
            /// 0.2.96.5.134.255 attribute 2.
            /// </summary>
            public const string ST_PUSH_3_EVENT_SOURCE = "ST_PUSH_3_EVENT_SOURCE";
            /// <summary>
            /// Expands to the client name rows, attribute 9 of 0.B.25.9.0.255.
            /// </summary>
            public const string ST___CLIENT_NAME = "ST_{PUSH}_CLIENT_NAME";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 9.
            /// </summary>
            public const string ST_PUSH_1_CLIENT_NAME = "ST_PUSH_1_CLIENT_NAME";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 9.
            /// </summary>
            public const string ST_PUSH_2_CLIENT_NAME = "ST_PUSH_2_CLIENT_NAME";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 9.
            /// </summary>
            public const string ST_PUSH_3_CLIENT_NAME = "ST_PUSH_3_CLIENT_NAME";
            /// <summary>
            /// Expands to the repetition delay rows, attribute 7 of 0.B.25.9.0.255.
            /// </summary>
            public const string ST___REPETITION_DELAY = "ST_{PUSH}_REPETITION_DELAY";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 7.
            /// </summary>
            public const string ST_PUSH_1_REPETITION_DELAY = "ST_PUSH_1_REPETITION_DELAY";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 7.
            /// </summary>
            public const string ST_PUSH_2_REPETITION_DELAY = "ST_PUSH_2_REPETITION_DELAY";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 7.
            /// </summary>
            public const string ST_PUSH_3_REPETITION_DELAY = "ST_PUSH_3_REPETITION_DELAY";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 4. No "{PUSH}" template exists for the transmission time,
            /// so callers use the numbered names directly.
            /// </summary>
            public const string ST_PUSH_1_MESSAGE_TRANSMISSION_TIME = "ST_PUSH_1_MESSAGE_TRANSMISSION_TIME";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 4.
            /// </summary>
            public const string ST_PUSH_2_MESSAGE_TRANSMISSION_TIME = "ST_PUSH_2_MESSAGE_TRANSMISSION_TIME";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 4.
            /// </summary>
            public const string ST_PUSH_3_MESSAGE_TRANSMISSION_TIME = "ST_PUSH_3_MESSAGE_TRANSMISSION_TIME";
            /// <summary>
            /// Expands to the repetitions number rows, attribute 6 of 0.B.25.9.0.255.
            /// </summary>
            public const string ST___TRANSMISSION_REPETITIONS_NUMBER = "ST_{PUSH}_TRANSMISSION_REPETITIONS_NUMBER";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 6.
            /// </summary>
            public const string ST_PUSH_1_TRANSMISSION_REPETITIONS_NUMBER = "ST_PUSH_1_TRANSMISSION_REPETITIONS_NUMBER";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 6.
            /// </summary>
            public const string ST_PUSH_2_TRANSMISSION_REPETITIONS_NUMBER = "ST_PUSH_2_TRANSMISSION_REPETITIONS_NUMBER";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 6.
            /// </summary>
            public const string ST_PUSH_3_TRANSMISSION_REPETITIONS_NUMBER = "ST_PUSH_3_TRANSMISSION_REPETITIONS_NUMBER";
            /// <summary>
            /// Expands to the pseudo-random delay rows, attribute 5 of 0.B.25.9.0.255.
            /// </summary>
            public const string ST___PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL = "ST_{PUSH}_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 5.
            /// </summary>
            public const string ST_PUSH_1_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL = "ST_PUSH_1_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 5.
            /// </summary>
            public const string ST_PUSH_2_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL = "ST_PUSH_2_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 5.
            /// </summary>
            public const string ST_PUSH_3_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL = "ST_PUSH_3_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL";
            /// <summary>
            /// 0.0.25.9.0.255 attribute 2. This has no template; PUSH_1_OBJECTS_ObjectList reads
            /// the same object with attribute 0.
            /// </summary>
            public const string ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST = "ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 2.
            /// </summary>
            public const string ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST = "ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 2.
            /// </summary>
            public const string ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST = "ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
            /// <summary>
            /// 0.0.97.98.10.255 attribute 2. PUSH_OBJECTS_OutputFilter names the same object with
            /// attribute 0.
            /// </summary>
            public const string ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER = "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER";

            // SpodesConfig не содержит SymbolForProgram для этих символов, но без них не работают расширенные уведомления
            public const string PUSH_1_OBJECTS_ObjectList = "PUSH_1_OBJECTS_ObjectList";
            /// <summary>
            /// 0.1.25.9.0.255 attribute 0, the channel 2 form.
            /// </summary>
            public const string PUSH_2_OBJECTS_ObjectList = "PUSH_2_OBJECTS_ObjectList";
            /// <summary>
            /// 0.2.25.9.0.255 attribute 0, the channel 3 form.
            /// </summary>
            public const string PUSH_3_OBJECTS_ObjectList = "PUSH_3_OBJECTS_ObjectList";
            /// <summary>
            /// 0.0.96.5.134.255 attribute 0. ST_PUSH_1_EVENT_SOURCE uses attribute 2 of the same
            /// object.
            /// </summary>
            public const string PUSH_1_OBJECTS_EventSource = "PUSH_1_OBJECTS_EventSource";
            /// <summary>
            /// 0.1.96.5.134.255 attribute 0.
            /// </summary>
            public const string PUSH_2_OBJECTS_EventSource = "PUSH_2_OBJECTS_EventSource";
            /// <summary>
            /// 0.2.96.5.134.255 attribute 0.
            /// </summary>
            public const string PUSH_3_OBJECTS_EventSource = "PUSH_3_OBJECTS_EventSource";
            /// <summary>
            /// 0.0.42.0.0.255 attribute 0, the ST_DEVICE_LOGICAL_NAME object. This and the
            /// PUSH_OBJECTS symbols below have no channel number, so one row serves all three
            /// channels.
            /// </summary>
            public const string PUSH_OBJECTS_ObjectLogicalName = "PUSH_OBJECTS_ObjectLogicalName";
            /// <summary>
            /// 0.0.96.1.0.255 attribute 0, the object that ST_SERIAL_NUMBER reads at attribute 2.
            /// </summary>
            public const string PUSH_OBJECTS_SerialNumber = "PUSH_OBJECTS_SerialNumber";
            /// <summary>
            /// 0.0.96.1.1.255 attribute 0, the object that ST_DEVICE_TYPE reads at attribute 2.
            /// </summary>
            public const string PUSH_OBJECTS_DeviceType = "PUSH_OBJECTS_DeviceType";
            /// <summary>
            /// PUSH_OBJECTS_Wai and PUSH_OBJECTS_WaiScalerUnit map to the same OBIS code with
            /// attribute 0. The pair is told apart by symbol only. The same holds for Wae, Wri and
            /// Wre.
            /// </summary>
            public const string PUSH_OBJECTS_Wai = "PUSH_OBJECTS_Wai";
            /// <summary>
            /// 1.0.1.8.0.255 attribute 0, the same object that PHT_WAI_T0 reads at attribute 2.
            /// </summary>
            public const string PUSH_OBJECTS_WaiScalerUnit = "PUSH_OBJECTS_WaiScalerUnit";
            /// <summary>
            /// 1.0.2.8.0.255 attribute 0, the PHT_WAE_T0 object.
            /// </summary>
            public const string PUSH_OBJECTS_Wae = "PUSH_OBJECTS_Wae";
            /// <summary>
            /// 1.0.2.8.0.255 attribute 0, equal to PUSH_OBJECTS_Wae.
            /// </summary>
            public const string PUSH_OBJECTS_WaeScalerUnit = "PUSH_OBJECTS_WaeScalerUnit";
            /// <summary>
            /// 1.0.3.8.0.255 attribute 0, the PHT_WRI_T0 object.
            /// </summary>
            public const string PUSH_OBJECTS_Wri = "PUSH_OBJECTS_Wri";
            /// <summary>
            /// 1.0.3.8.0.255 attribute 0, equal to PUSH_OBJECTS_Wri.
            /// </summary>
            public const string PUSH_OBJECTS_WriScalerUnit = "PUSH_OBJECTS_WriScalerUnit";
            /// <summary>
            /// 1.0.4.8.0.255 attribute 0, the PHT_WRE_T0 object.
            /// </summary>
            public const string PUSH_OBJECTS_Wre = "PUSH_OBJECTS_Wre";
            /// <summary>
            /// 1.0.4.8.0.255 attribute 0, equal to PUSH_OBJECTS_Wre.
            /// </summary>
            public const string PUSH_OBJECTS_WreScalerUnit = "PUSH_OBJECTS_WreScalerUnit";
            /// <summary>
            /// 0.0.97.98.0.255 attribute 0, the object that ST_ALARM_REGISTER reads at attribute 2.
            /// </summary>
            public const string PUSH_OBJECTS_OutputCurrentStatus = "PUSH_OBJECTS_OutputCurrentStatus";
            /// <summary>
            /// 0.0.97.98.10.255 attribute 0.
            /// </summary>
            public const string PUSH_OBJECTS_OutputFilter = "PUSH_OBJECTS_OutputFilter";
            /// <summary>
            /// 0.0.96.50.26.255 attribute 0.
            /// </summary>
            public const string PUSH_OBJECTS_EnergyEnterruptStart = "PUSH_OBJECTS_EnergyEnterruptStart";
            /// <summary>
            /// 0.0.96.50.27.255 attribute 0.
            /// </summary>
            public const string PUSH_OBJECTS_EnergyEnterruptDuration = "PUSH_OBJECTS_EnergyEnterruptDuration";
            /// <summary>
            /// 0.0.96.50.31.255 attribute 0.
            /// </summary>
            public const string PUSH_OBJECTS_EnergyEnterruptEnd = "PUSH_OBJECTS_EnergyEnterruptEnd";
            /// <summary>
            /// 0.0.96.5.135.255 attribute 0, the object next to the 96.5.134 event source.
            /// </summary>
            public const string PUSH_OBJECTS_LastLogEntryDetails = "PUSH_OBJECTS_LastLogEntryDetails";

            /// <summary>
            /// Уровень доступа по умолчанию (Reader)
            /// </summary>
            public const string ST_ACCESS_PASSWORD_LEVEL_READER = "ST_ACCESS_PASSWORD_LEVEL_READER";
            /// <summary>
            /// The authentication, encryption and master keys and the high GMAC policy all resolve
            /// to the same object and attribute, 0.0.43.0.2.255 attribute 2. The symbol is what
            /// tells them apart.
            /// </summary>
            public const string ST_AUTHENTICATION_KEY = "ST_AUTHENTICATION_KEY";
            /// <summary>
            /// Its tuple equals the authentication key's tuple, so only the symbol tells the caller
            /// which key the value holds.
            /// </summary>
            public const string ST_ENCRYPTION_KEY = "ST_ENCRYPTION_KEY";
            /// <summary>
            /// Same 0.0.43.0.2.255 attribute 2 tuple as the other keys.
            /// </summary>
            public const string ST_MASTER_KEY = "ST_MASTER_KEY";
            public const string ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR = "ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR";
            /// <summary>
            /// 0.0.164.0.2.255 attribute 2, Internal. It shares E = 2 with the security object
            /// 0.0.43.0.2 but on a different C.
            /// </summary>
            public const string ST_CONFIGURATOR_SECURITY_LEVEL = "ST_CONFIGURATOR_SECURITY_LEVEL";
            /// <summary>
            /// Resolves to the same tuple as the three key symbols above.
            /// </summary>
            public const string ST_HIGH_GMAC_LEVEL_SECURITY_POLICY = "ST_HIGH_GMAC_LEVEL_SECURITY_POLICY";
            /// <summary>
            /// Выбор профиля КОМ(рабочий)
            /// </summary>
            public const string ST_ACTIVE_COM_PROFILE = "ST_ACTIVE_COM_PROFILE";
            /// <summary>
            /// The {PORT} placeholder is replaced with a port name. The table holds the OPTO, COM1,
            /// COM2 and COM3 forms, so "COM2" gives "ST_PORT_COM2_PROTOCOL". The B field of the
            /// OBIS code does not follow one rule across ports. For COM1 the protocol is at
            /// 0.0.20.0.1.255, but the address is at 0.1.22.0.0.255. Each code has to be read from
            /// its own entry.
            /// </summary>
            public const string ST_PORT___PROTOCOL = "ST_PORT_{PORT}_PROTOCOL";
            /// <summary>
            /// On 0.B.22.0.0.255 attribute 9: OPTO is B = 0 and COM1..COM3 are B = 1..3. "COM3"
            /// gives "ST_PORT_COM3_ADDRESS", which resolves to 0.3.22.0.0.255.
            /// </summary>
            public const string ST_PORT___ADDRESS = "ST_PORT_{PORT}_ADDRESS";
            /// <summary>
            /// Attribute 2 of the same 0.B.22.0.0.255 objects as the address, with the same B per
            /// port.
            /// </summary>
            public const string ST_PORT___COMM_SPEED = "ST_PORT_{PORT}_COMM_SPEED";
            /// <summary>
            /// Attribute 8 of 0.B.22.0.0.255. "OPTO" gives 0.0.22.0.0.255.
            /// </summary>
            public const string ST_PORT___HDLC_INACTIVITY_TIMEOUT = "ST_PORT_{PORT}_HDLC_INACTIVITY_TIMEOUT";
            /// <summary>
            /// Attribute 7 of 0.B.22.0.0.255.
            /// </summary>
            public const string ST_PORT___HDLC_INTERCHARACTER_TIMEOUT = "ST_PORT_{PORT}_HDLC_INTERCHARACTER_TIMEOUT";
            /// <summary>
            /// Sits on 0.B.25.0.0.255, with B = 0 for OPTO and the COM number for COM1..COM3, like
            /// the 22.0.0 symbols.
            /// </summary>
            public const string ST_PORT___TCP_UDP_INACTIVITY_TIMEOUT = "ST_PORT_{PORT}_TCP_UDP_INACTIVITY_TIMEOUT";
            /// <summary>
            /// 0.0.164.4.1.255 attribute 2, Internal.
            /// </summary>
            public const string ST_MASTER_METER = "ST_MASTER_METER";
            /// <summary>
            /// 0.0.164.10.8.255 attribute 2, Internal. ST_DEVICE_TIME_OFFSET instead reads
            /// attribute 3 of the clock object 0.0.1.0.0.255.
            /// </summary>
            public const string ST_DEVICE_TIME_OFFSET_AS_SERVER = "ST_DEVICE_TIME_OFFSET_AS_SERVER";
            /// <summary>
            /// Поправка часов
            /// </summary>
            public const string ST_DEVICE_TIME_OFFSET = "ST_DEVICE_TIME_OFFSET";
            /// <summary>
            /// These schedule symbols have no entry in the lookup table, so GetObject returns the
            /// default for them.
            /// </summary>
            public const string ST_AC_PASSIVE_SHEDULE_EXTENDED = "ST_AC_PASSIVE_SHEDULE_EXTENDED";
            /// <summary>
            /// Has no HesObjectInfoDict row, like the passive form above.
            /// </summary>
            public const string ST_AC_ACTIVE_SHEDULE_EXTENDED = "ST_AC_ACTIVE_SHEDULE_EXTENDED";
            /// <summary>
            /// Unlike the two _EXTENDED symbols above, this one has a row: 0.0.11.0.0.255 attribute
            /// 2, Sto.
            /// </summary>
            public const string ST_SPECIAL_DAYS_TABLE = "ST_SPECIAL_DAYS_TABLE";
            /// <summary>
            /// 0.0.128.1.0.255 attribute 2. The morning/evening maximum hours use the next D,
            /// 0.0.128.2.0.255.
            /// </summary>
            public const string ST_BIG_LOADS_HOURS = "ST_BIG_LOADS_HOURS";
            /// <summary>
            /// 0.0.128.2.0.255 attribute 2.
            /// </summary>
            public const string ST_MORNING_EVENING_MAX_HOURS = "ST_MORNING_EVENING_MAX_HOURS";
            /// <summary>
            /// 0.0.96.5.131.255 attribute 2, Sto.
            /// </summary>
            public const string ST_EMERGENCY_TARIFF_NUMBER = "ST_EMERGENCY_TARIFF_NUMBER";
            /// <summary>
            /// Тарифный план
            /// </summary>
            public const string ST_TARIFFING_ACCORDING_SCHEDULE = "ST_TARIFFING_ACCORDING_SCHEDULE";
            /// <summary>
            /// Дата и время окончания текущего расчетного периода
            /// </summary>
            public const string ST_BILLING_PERIOD_END_TIME = "ST_BILLING_PERIOD_END_TIME";
            

            /// <summary>
            /// Only some FUNC symbols have table entries. This one and
            /// FUNC_ACTIVATE_TARIFF_SCHEDULE, FUNC_MEASURING_MODULES_REGISTRATION, FUNC_CHECK_RELAY
            /// and FUNC_VIOLATION_COUNTERS_RESET return the default from GetObject.
            /// </summary>
            public const string FUNC_GET_AVAILABLE_PORTS = "FUNC_GET_AVAILABLE_PORTS";
            /// <summary>
            /// No row, so GetObjectObis returns null for it.
            /// </summary>
            public const string FUNC_ACTIVATE_TARIFF_SCHEDULE = "FUNC_ACTIVATE_TARIFF_SCHEDULE";
            /// <summary>
            /// No row, so GetObject returns Standart.None in the std slot.
            /// </summary>
            public const string FUNC_MEASURING_MODULES_REGISTRATION = "FUNC_MEASURING_MODULES_REGISTRATION";
            /// <summary>
            /// No row in HesObjectInfoDict.
            /// </summary>
            public const string FUNC_CHECK_RELAY = "FUNC_CHECK_RELAY";
            /// <summary>
            /// Unlike its FUNC neighbours, this symbol has a row: 0.0.164.10.7.255 attribute 2,
            /// Internal.
            /// </summary>
            public const string FUNC_RESET_SAVINGS_BLOCK = "FUNC_RESET_SAVINGS_BLOCK";
            /// <summary>
            /// The delayed and immediate crimp functions map to the same object and attribute,
            /// 0.0.96.51.6.255 attribute 2.
            /// </summary>
            public const string FUNC_CRIMP_ELECTRONIC_SEALS = "FUNC_CRIMP_ELECTRONIC_SEALS";
            /// <summary>
            /// 0.0.96.51.6.255 attribute 2. The immediate crimp symbol returns an equal tuple.
            /// </summary>
            public const string FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS = "FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS";
            /// <summary>
            /// The table entry for this symbol has an "x" in the B field ("0.x.96.3.20.255"). The
            /// string is returned as it stands, so the caller has to substitute the relay channel.
            /// </summary>
            public const string FUNC_REGISTER_MONITOR_EVENTS_RESET = "FUNC_REGISTER_MONITOR_EVENTS_RESET";

            /// <summary>
            /// 0.0.97.98.20.255 attribute 2, Sto. The key is this exact value, OTPUT spelling
            /// included.
            /// </summary>
            public const string FUNC_RESET_INITIATIVE_OTPUT_MESSAGES = "FUNC_RESET_INITIATIVE_OTPUT_MESSAGES";            
            /// <summary>
            /// 0.0.96.51.7.255 attribute 2, Internal. It sits among the 96.51 seal and sensor
            /// objects.
            /// </summary>
            public const string FUNC_CLEARING_MAGNETIC_FIELD = "FUNC_CLEARING_MAGNETIC_FIELD";
            /// <summary>
            /// 1.0.94.7.0.255 attribute 2, the same tuple as DT_CURRENT.
            /// </summary>
            public const string FUNC_CURRENT_CAPTURE = "FUNC_CURRENT_CAPTURE";
            /// <summary>
            /// No row in HesObjectInfoDict, so the lookup misses.
            /// </summary>
            public const string FUNC_VIOLATION_COUNTERS_RESET = "FUNC_VIOLATION_COUNTERS_RESET";

            /// <summary>
            /// ПрТТ.Длительность провалов напряжения за прошедшие сутки
            /// </summary>
            public const string METHOD_DEVIATIONS_DURATION = "METHOD_DEVIATIONS_DURATION";
            /// <summary>
            /// ПрТТ.Количество провалов напряжения за прошедшие сутки)
            /// </summary>
            public const string METHOD_DEVIATIONS_COUNT = "METHOD_DEVIATIONS_COUNT";

            /// <summary>
            /// 0.0.164.11.0.255 attribute 2, Internal.
            /// </summary>
            public const string ST_INDICATOR_DEVICE_PASSWORD = "ST_INDICATOR_DEVICE_PASSWORD";
            /// <summary>
            /// 0.0.135.220.0.255 attribute 2, Sto. It is tagged the same as the transformation
            /// coefficients symbol, so the tuples are fully equal.
            /// </summary>
            public const string ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER = "ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER";
            /// <summary>
            /// 0.0.96.1.7.255 attribute 2, in the 96.1 nameplate group.
            /// </summary>
            public const string ST_CONNECTION_SCHEME = "ST_CONNECTION_SCHEME";

            /// <summary>
            /// Период интегрирования для мощности
            /// </summary>
            public const string ST_MAXIMUM_POWER_INTEGRATION_PERIOD = "ST_MAXIMUM_POWER_INTEGRATION_PERIOD";
            /// <summary>
            /// 1.0.141.35.0.255 attribute 2, Internal.
            /// </summary>
            public const string ST_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL = "ST_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL";
            /// <summary>
            /// THR_NORMAL_CURRENT_VALUE, THR_NORAML_VOLTAGE_VALUE and THR_OVER_DIFF_CURRENT_VALUE
            /// read attribute 4 of the 17.0.1, 17.0.2 and 17.0.4 objects. The ST_LIMITER_* and
            /// LIMITER_TYPE_* symbols refer to those same objects with attribute 0.
            /// </summary>
            public const string THR_NORMAL_CURRENT_VALUE = "THR_NORMAL_CURRENT_VALUE";
            /// <summary>
            /// Resolves to attribute 4 of 0.0.17.0.2.255. The key keeps the NORAML spelling of the
            /// value.
            /// </summary>
            public const string THR_NORAML_VOLTAGE_VALUE = "THR_NORAML_VOLTAGE_VALUE";
            /// <summary>
            /// Attribute 4 of 0.0.17.0.4.255, the object that ST_LIMITER_IMBALANCE reads at
            /// attribute 0.
            /// </summary>
            public const string THR_OVER_DIFF_CURRENT_VALUE = "THR_OVER_DIFF_CURRENT_VALUE";
            /// <summary>
            /// 1.0.91.44.132.255 attribute 2. Unlike its value counterpart it is not on a 17.0
            /// object.
            /// </summary>
            public const string THR_OVER_DIFF_CURRENT_TIME = "THR_OVER_DIFF_CURRENT_TIME";
            /// <summary>
            /// 1.0.131.35.0.255 attribute 2. The time threshold uses D = 44 on the same C = 131.
            /// </summary>
            public const string THR_OVER_REACTIVE_POWER_FACTOR_VALUE = "THR_OVER_REACTIVE_POWER_FACTOR_VALUE";
            /// <summary>
            /// 1.0.131.44.0.255 attribute 2.
            /// </summary>
            public const string THR_OVER_REACTIVE_POWER_FACTOR_TIME = "THR_OVER_REACTIVE_POWER_FACTOR_TIME";
            /// <summary>
            /// 1.0.15.35.128.255 attribute 2. The peak variant uses E = 130 on the same C-D.
            /// </summary>
            public const string THR_OVER_ACTIVE_POWER_ON_INTERVAL = "THR_OVER_ACTIVE_POWER_ON_INTERVAL";
            /// <summary>
            /// 1.0.15.35.130.255 attribute 2.
            /// </summary>
            public const string THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK = "THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK";
            /// <summary>
            /// 1.0.0.8.5.255 attribute 2, next to the profile averaging interval at E = 4.
            /// </summary>
            public const string ST_PARAMETERS_WRITE_PERIOD = "ST_PARAMETERS_WRITE_PERIOD";
            /// <summary>
            /// 0.0.96.4.4.255 attribute 2.
            /// </summary>
            public const string ST_DIO_SIGNALRELAY_CONTACTS_STATE = "ST_DIO_SIGNALRELAY_CONTACTS_STATE";
            /// <summary>
            /// 0.0.96.3.2.255 attribute 2. The 96.3.10 and 96.3.20 objects used by the DIO and
            /// arbitrator symbols are different objects in the same 96.3 group.
            /// </summary>
            public const string ST_DISCRETE_OUTPUT = "ST_DISCRETE_OUTPUT";

            /// <summary>
            /// Количество неуспешных срабатываний реле максимальной токовой защиты
            /// </summary>
            public const string ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER = "ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER";
            /// <summary>
            /// 0.0.164.172.4.255 attribute 2, Internal. The unsuccessful-triggering counter is the
            /// neighbouring D = 173.
            /// </summary>
            public const string ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER = "ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER";
            /// <summary>
            /// 0.0.96.3.20.255 attribute 0, the load relay's B = 0 instance of the arbitrator
            /// object.
            /// </summary>
            public const string ST_ARBITRATOR_LOADRELAY1 = "ST_ARBITRATOR_LOADRELAY1";
            /// <summary>
            /// 0.1.96.3.20.255 attribute 0.
            /// </summary>
            public const string ST_ARBITRATOR_SIGNALRELAY1 = "ST_ARBITRATOR_SIGNALRELAY1";
            /// <summary>
            /// 0.2.96.3.20.255 attribute 0.
            /// </summary>
            public const string ST_ARBITRATOR_SIGNALRELAY2 = "ST_ARBITRATOR_SIGNALRELAY2";
            /// <summary>
            /// 0.3.96.3.20.255 attribute 0.
            /// </summary>
            public const string ST_ARBITRATOR_SIGNALRELAY3 = "ST_ARBITRATOR_SIGNALRELAY3";
            /// <summary>
            /// 0.4.96.3.20.255 attribute 0, the highest B among the arbitrator rows.
            /// </summary>
            public const string ST_ARBITRATOR_SIGNALRELAY4 = "ST_ARBITRATOR_SIGNALRELAY4";
            /// <summary>
            /// The {RELAY} placeholder takes a relay name such as "SIGNALRELAY1", giving
            /// "ST_SIGNALRELAY1_TELEMETRY_MODE". For telemetry mode, SIGNALRELAY1 maps to B = 0.
            /// For the DIO and arbitrator keys, SIGNALRELAY1 maps to B = 1 and LOADRELAY1 to B = 0.
            /// The B value therefore cannot be computed from the relay number.
            /// </summary>
            public const string ST___TELEMETRY_MODE = "ST_{RELAY}_TELEMETRY_MODE";
            /// <summary>
            /// Expanded as "ST_DIO_LOADRELAY1_CONTROL_MODE" and the like. Attribute 4 is the
            /// control mode, attribute 3 the control state, and attribute 2 the output state on the
            /// same 96.3.10 object.
            /// </summary>
            public const string ST_DIO___CONTROL_MODE = "ST_DIO_{RELAY}_CONTROL_MODE";
            /// <summary>
            /// Attribute 3 of 0.B.96.3.10.255, with B = 0 for LOADRELAY1 and B = n for
            /// SIGNALRELAYn.
            /// </summary>
            public const string ST_DIO___CONTROLSTATE = "ST_DIO_{RELAY}_CONTROLSTATE";
            /// <summary>
            /// Expanded as "ST_ARBITRATOR_LOADRELAY1_LAST_RESULT" and the like. This is attribute 6
            /// of the 96.3.20 object, whose bare ST_ARBITRATOR_* entries carry attribute 0.
            /// </summary>
            public const string ST_ARBITRATOR___LAST_RESULT = "ST_ARBITRATOR_{RELAY}_LAST_RESULT";
            /// <summary>
            /// 0.0.96.4.3.255 attribute 2. No relay number is part of the key.
            /// </summary>
            public const string ST_DIO_HW_SWITCH_POSITION_RELAY = "ST_DIO_HW_SWITCH_POSITION_RELAY";
            /// <summary>
            /// 0.0.96.3.10.255 attribute 2, the output state of the load relay.
            /// </summary>
            public const string ST_DIO_LOADRELAY1 = "ST_DIO_LOADRELAY1";
            /// <summary>
            /// 0.1.96.3.10.255 attribute 2.
            /// </summary>
            public const string ST_DIO_SIGNALRELAY1 = "ST_DIO_SIGNALRELAY1";
            /// <summary>
            /// 0.2.96.3.10.255 attribute 2.
            /// </summary>
            public const string ST_DIO_SIGNALRELAY2 = "ST_DIO_SIGNALRELAY2";
            /// <summary>
            /// 0.3.96.3.10.255 attribute 2.
            /// </summary>
            public const string ST_DIO_SIGNALRELAY3 = "ST_DIO_SIGNALRELAY3";
            /// <summary>
            /// 0.4.96.3.10.255 attribute 2.
            /// </summary>
            public const string ST_DIO_SIGNALRELAY4 = "ST_DIO_SIGNALRELAY4";
            
            /// <summary>
            /// 1.0.0.8.4.255 attribute 2.
            /// </summary>
            public const string ST_PROFILE_AVERAGING_INTERVAL = "ST_PROFILE_AVERAGING_INTERVAL";
            /// <summary>
            /// 1.0.99.1.0.255 attribute 3, one of the few rows here that reads attribute 3.
            /// </summary>
            public const string ST_PROFILE_CONFIGURATION = "ST_PROFILE_CONFIGURATION";
            /// <summary>
            /// 0.0.164.10.11.255 attribute 2, Internal.
            /// </summary>
            public const string ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE = "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE";
            /// <summary>
            /// 0.0.96.8.0.255 attribute 2.
            /// </summary>
            public const string ST_OPERATION_TIME = "ST_OPERATION_TIME";
            
            /// <summary>
            /// 0.0.97.98.0.255 attribute 2. PUSH_OBJECTS_OutputCurrentStatus reads attribute 0 of
            /// the same object.
            /// </summary>
            public const string ST_ALARM_REGISTER = "ST_ALARM_REGISTER";
            /// <summary>
            /// 0.0.96.9.0.255 attribute 2.
            /// </summary>
            public const string ST_TEMPERATURE_INTO_ENCLOSURE = "ST_TEMPERATURE_INTO_ENCLOSURE";
            /// <summary>
            /// 0.0.96.1.1.255 attribute 2.
            /// </summary>
            public const string ST_DEVICE_TYPE = "ST_DEVICE_TYPE";
            /// <summary>
            /// 0.0.96.1.0.255 attribute 2.
            /// </summary>
            public const string ST_SERIAL_NUMBER = "ST_SERIAL_NUMBER";
            /// <summary>
            /// 0.0.1.0.0.255 attribute 2. The other clock symbols read attributes 3 to 9 of this
            /// object.
            /// </summary>
            public const string ST_DEVICE_TIME = "ST_DEVICE_TIME";
            /// <summary>
            /// 0.0.96.6.1.255 attribute 2, Sto. The battery voltage is E = 3 on the same 96.6
            /// object group but tagged Internal.
            /// </summary>
            public const string ST_LITHIUM_BATTERY_STATUS = "ST_LITHIUM_BATTERY_STATUS";
            /// <summary>
            /// 0.0.96.6.3.255 attribute 2, Internal.
            /// </summary>
            public const string ST_LITHIUM_BATTERY_VOLTAGE = "ST_LITHIUM_BATTERY_VOLTAGE";
            /// <summary>
            /// 0.0.96.14.0.255 attribute 2, Internal.
            /// </summary>
            public const string ST_CURRENT_TARIFF = "ST_CURRENT_TARIFF";

            /// <summary>
            /// Время включения устройства
            /// </summary>
            public const string ST_DEVICE_TURN_ON_DATE_TIME = "ST_DEVICE_TURN_ON_DATE_TIME";

            /// <summary>
            /// Время выключения устройства
            /// </summary>
            public const string ST_DEVICE_TURN_OFF_DATE_TIME = "ST_DEVICE_TURN_OFF_DATE_TIME";

            /// <summary>
            /// ActiveScheduleState
            /// </summary>
            public const string ST_ACTIVE_SHEDULE_STATE = "ST_ACTIVE_SHEDULE_STATE";

            /// <summary>
            /// 0.0.96.20.0.255 attribute 2. For the case, 96.20 uses counter 0, last date 1, last
            /// duration 2 and total time 3. The terminal cover uses 5 to 8 and the magnetic field
            /// 15 to 18, with the order differing per group.
            /// </summary>
            public const string ST_CASE_OPENING_COUNTER = "ST_CASE_OPENING_COUNTER";
            /// <summary>
            /// 0.0.96.20.1.255 attribute 2.
            /// </summary>
            public const string ST_CASE_LAST_OPENING_DATE = "ST_CASE_LAST_OPENING_DATE";
            /// <summary>
            /// 0.0.96.20.2.255 attribute 2.
            /// </summary>
            public const string ST_CASE_LAST_OPENING_DURATION = "ST_CASE_LAST_OPENING_DURATION";
            /// <summary>
            /// 0.0.96.20.3.255 attribute 2.
            /// </summary>
            public const string ST_CASE_OPEN_TOTAL_TIME = "ST_CASE_OPEN_TOTAL_TIME";
            /// <summary>
            /// 0.0.96.51.0.255 attribute 2. The sensor states on 96.51 are case 0, terminal cover
            /// 1, magnetic field 3 and HF 4.
            /// </summary>
            public const string ST_CASE_OPENING_SENSOR_CURRENT_STATE = "ST_CASE_OPENING_SENSOR_CURRENT_STATE";
            /// <summary>
            /// 0.0.96.51.5.255 attribute 2.
            /// </summary>
            public const string ST_SEALS_CURRENT_STATE = "ST_SEALS_CURRENT_STATE";
            /// <summary>
            /// 0.0.96.51.8.255 attribute 2. The terminal cover seal opening date is E = 9.
            /// </summary>
            public const string ST_CASE_SEAL_OPENING_DATE = "ST_CASE_SEAL_OPENING_DATE";
            /// <summary>
            /// 0.0.96.51.10.255 attribute 2, Internal. This value has no ST_ prefix, and the key is
            /// the text exactly as written.
            /// </summary>
            public const string CASE_SEAL_LAST_CRIMPING_DATE = "CASE_SEAL_LAST_CRIMPING_DATE";
            /// <summary>
            /// 0.0.96.20.5.255 attribute 2.
            /// </summary>
            public const string ST_TERMINAL_COVER_OPENING_COUNTER = "ST_TERMINAL_COVER_OPENING_COUNTER";
            /// <summary>
            /// 0.0.96.20.8.255 attribute 2.
            /// </summary>
            public const string ST_TERMINAL_COVER_OPEN_TOTAL_TIME = "ST_TERMINAL_COVER_OPEN_TOTAL_TIME";
            /// <summary>
            /// 0.0.96.20.7.255 attribute 2.
            /// </summary>
            public const string ST_TERMINAL_COVER_LAST_OPENING_DURATION = "ST_TERMINAL_COVER_LAST_OPENING_DURATION";
            /// <summary>
            /// 0.0.96.20.6.255 attribute 2.
            /// </summary>
            public const string ST_TERMINAL_COVER_LAST_OPENING_DATE = "ST_TERMINAL_COVER_LAST_OPENING_DATE";
            /// <summary>
            /// 0.0.96.51.9.255 attribute 2.
            /// </summary>
            public const string ST_TERMINAL_COVER_SEAL_OPENING_DATE = "ST_TERMINAL_COVER_SEAL_OPENING_DATE";
            /// <summary>
            /// 0.0.96.51.11.255 attribute 2, Internal, one E above the case seal crimping date.
            /// </summary>
            public const string ST_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE = "ST_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE";
            /// <summary>
            /// 0.0.96.51.1.255 attribute 2.
            /// </summary>
            public const string ST_TERMINAL_COVER_OPENING_SENSOR_CURRENT_STATE = "ST_TERMINAL_COVER_OPENING_SENSOR_CURRENT_STATE";
            /// <summary>
            /// 0.0.96.20.16.255 attribute 2.
            /// </summary>
            public const string ST_MAGNETIC_FIELD_LAST_OPENING_DATE = "ST_MAGNETIC_FIELD_LAST_OPENING_DATE";
            /// <summary>
            /// 0.0.96.20.15.255 attribute 2.
            /// </summary>
            public const string ST_MAGNETIC_FIELD_OPENING_COUNTER = "ST_MAGNETIC_FIELD_OPENING_COUNTER";
            /// <summary>
            /// 0.0.96.20.17.255 attribute 2.
            /// </summary>
            public const string ST_MAGNETIC_FIELD_LAST_OPENING_DURATION = "ST_MAGNETIC_FIELD_LAST_OPENING_DURATION";
            /// <summary>
            /// 0.0.96.20.18.255 attribute 2.
            /// </summary>
            public const string ST_MAGNETIC_FIELD_OPEN_TOTAL_TIME = "ST_MAGNETIC_FIELD_OPEN_TOTAL_TIME";
            /// <summary>
            /// 0.0.96.51.3.255 attribute 2.
            /// </summary>
            public const string ST_MAGNETIC_FIELD_OPENING_SENSOR_CURRENT_STATE = "ST_MAGNETIC_FIELD_OPENING_SENSOR_CURRENT_STATE";
            /// <summary>
            /// 0.0.96.50.45.255 attribute 2. The communication module group uses 96.50 with counter
            /// 45, last date 46, last duration 47 and total 48.
            /// </summary>
            public const string ST_COMMUNICATION_MODULE_OPENING_COUNTER = "ST_COMMUNICATION_MODULE_OPENING_COUNTER";
            /// <summary>
            /// 0.0.96.50.46.255 attribute 2.
            /// </summary>
            public const string ST_COMMUNICATION_MODULE_LAST_OPENING_DATE = "ST_COMMUNICATION_MODULE_LAST_OPENING_DATE";
            /// <summary>
            /// 0.0.96.50.47.255 attribute 2.
            /// </summary>
            public const string ST_COMMUNICATION_MODULE_LAST_OPENING_DURATION = "ST_COMMUNICATION_MODULE_LAST_OPENING_DURATION";
            /// <summary>
            /// 0.0.96.50.48.255 attribute 2.
            /// </summary>
            public const string ST_COMMUNICATION_MODULE_OPEN_TOTAL_TIME = "ST_COMMUNICATION_MODULE_OPEN_TOTAL_TIME";
            /// <summary>
            /// 0.0.96.51.4.255 attribute 2.
            /// </summary>
            public const string ST_HF_OPENING_SENSOR_CURRENT_STATE = "ST_HF_OPENING_SENSOR_CURRENT_STATE";
            #endregion

            #region Энергетические PROFILE показания
            /// <summary>
            /// 1.0.1.8.0.255 attribute 2. In the four energy series the tariff number is E and the
            /// direction is C: WAI 1, WAE 2, WRI 3, WRE 4. For example, PHT_WRE_T5 is
            /// 1.0.4.8.5.255.
            /// </summary>
            public const string PHT_WAI_T0 = "PHT_WAI_T0";
            /// <summary>
            /// 1.0.1.8.1.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T1 = "PHT_WAI_T1";
            /// <summary>
            /// 1.0.1.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T2 = "PHT_WAI_T2";
            /// <summary>
            /// 1.0.1.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T3 = "PHT_WAI_T3";
            /// <summary>
            /// 1.0.1.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T4 = "PHT_WAI_T4";
            /// <summary>
            /// 1.0.1.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T5 = "PHT_WAI_T5";
            /// <summary>
            /// 1.0.1.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T6 = "PHT_WAI_T6";
            /// <summary>
            /// 1.0.1.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T7 = "PHT_WAI_T7";
            /// <summary>
            /// 1.0.1.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_T8 = "PHT_WAI_T8";
            /// <summary>
            /// 1.0.2.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T0 = "PHT_WAE_T0";
            /// <summary>
            /// 1.0.2.8.1.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T1 = "PHT_WAE_T1";
            /// <summary>
            /// 1.0.2.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T2 = "PHT_WAE_T2";
            /// <summary>
            /// 1.0.2.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T3 = "PHT_WAE_T3";
            /// <summary>
            /// 1.0.2.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T4 = "PHT_WAE_T4";
            /// <summary>
            /// 1.0.2.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T5 = "PHT_WAE_T5";
            /// <summary>
            /// 1.0.2.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T6 = "PHT_WAE_T6";
            /// <summary>
            /// 1.0.2.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T7 = "PHT_WAE_T7";
            /// <summary>
            /// 1.0.2.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_T8 = "PHT_WAE_T8";
            /// <summary>
            /// 1.0.3.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T0 = "PHT_WRI_T0";
            /// <summary>
            /// 1.0.3.8.1.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T1 = "PHT_WRI_T1";
            /// <summary>
            /// 1.0.3.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T2 = "PHT_WRI_T2";
            /// <summary>
            /// 1.0.3.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T3 = "PHT_WRI_T3";
            /// <summary>
            /// 1.0.3.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T4 = "PHT_WRI_T4";
            /// <summary>
            /// 1.0.3.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T5 = "PHT_WRI_T5";
            /// <summary>
            /// 1.0.3.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T6 = "PHT_WRI_T6";
            /// <summary>
            /// 1.0.3.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T7 = "PHT_WRI_T7";
            /// <summary>
            /// 1.0.3.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_T8 = "PHT_WRI_T8";
            /// <summary>
            /// 1.0.4.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T0 = "PHT_WRE_T0";
            /// <summary>
            /// 1.0.4.8.1.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T1 = "PHT_WRE_T1";
            /// <summary>
            /// 1.0.4.8.2.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T2 = "PHT_WRE_T2";
            /// <summary>
            /// 1.0.4.8.3.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T3 = "PHT_WRE_T3";
            /// <summary>
            /// 1.0.4.8.4.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T4 = "PHT_WRE_T4";
            /// <summary>
            /// 1.0.4.8.5.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T5 = "PHT_WRE_T5";
            /// <summary>
            /// 1.0.4.8.6.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T6 = "PHT_WRE_T6";
            /// <summary>
            /// 1.0.4.8.7.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T7 = "PHT_WRE_T7";
            /// <summary>
            /// 1.0.4.8.8.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_T8 = "PHT_WRE_T8";
            /// <summary>
            /// 1.0.21.8.0.255 attribute 2. Per-phase energy adds 20, 40 and 60 to the total's C, so
            /// WAI (C = 1) becomes 21, 41 and 61 for phases A, B and C.
            /// </summary>
            public const string PHT_WAI_PHASE_A = "PHT_WAI_PHASE_A";
            /// <summary>
            /// 1.0.41.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_PHASE_B = "PHT_WAI_PHASE_B";
            /// <summary>
            /// 1.0.61.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WAI_PHASE_C = "PHT_WAI_PHASE_C";
            /// <summary>
            /// 1.0.22.8.0.255 attribute 2, which is C = 2 plus 20.
            /// </summary>
            public const string PHT_WAE_PHASE_A = "PHT_WAE_PHASE_A";
            /// <summary>
            /// 1.0.42.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_PHASE_B = "PHT_WAE_PHASE_B";
            /// <summary>
            /// 1.0.62.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WAE_PHASE_C = "PHT_WAE_PHASE_C";
            /// <summary>
            /// 1.0.23.8.0.255 attribute 2, which is C = 3 plus 20.
            /// </summary>
            public const string PHT_WRI_PHASE_A = "PHT_WRI_PHASE_A";
            /// <summary>
            /// 1.0.43.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_PHASE_B = "PHT_WRI_PHASE_B";
            /// <summary>
            /// 1.0.63.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WRI_PHASE_C = "PHT_WRI_PHASE_C";
            /// <summary>
            /// 1.0.24.8.0.255 attribute 2, which is C = 4 plus 20.
            /// </summary>
            public const string PHT_WRE_PHASE_A = "PHT_WRE_PHASE_A";
            /// <summary>
            /// 1.0.44.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_PHASE_B = "PHT_WRE_PHASE_B";
            /// <summary>
            /// 1.0.64.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WRE_PHASE_C = "PHT_WRE_PHASE_C";
            #endregion

            #region Мощностные PROFILE показания
            /// <summary>
            /// 1.0.12.7.1.255 attribute 2. The line voltages share C = 12 with PHT_U and use E = 1,
            /// 2 and 3 for AB, BC and CA.
            /// </summary>
            public const string PHT_Uab1 = "PHT_Uab1";
            /// <summary>
            /// 1.0.12.7.2.255 attribute 2.
            /// </summary>
            public const string PHT_Ubc1 = "PHT_Ubc1";
            /// <summary>
            /// 1.0.12.7.3.255 attribute 2.
            /// </summary>
            public const string PHT_Uca1 = "PHT_Uca1";
            /// <summary>
            /// 1.0.11.7.0.255 attribute 2. The phase forms add 20, 40 and 60 to C, giving 31, 51
            /// and 71.
            /// </summary>
            public const string PHT_I = "PHT_I";
            /// <summary>
            /// 1.0.31.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_I_PHASE_A = "PHT_I_PHASE_A";
            /// <summary>
            /// 1.0.51.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_I_PHASE_B = "PHT_I_PHASE_B";
            /// <summary>
            /// 1.0.71.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_I_PHASE_C = "PHT_I_PHASE_C";
            /// <summary>
            /// 1.0.91.7.0.255 attribute 2. PHT_IDiff uses the same C-D with E = 131.
            /// </summary>
            public const string PHT_I0 = "PHT_I0";
            /// <summary>
            /// 1.0.12.7.0.255 attribute 2. The phase forms are C = 32, 52 and 72.
            /// </summary>
            public const string PHT_U = "PHT_U";
            /// <summary>
            /// 1.0.32.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_U_PHASE_A = "PHT_U_PHASE_A";
            /// <summary>
            /// 1.0.52.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_U_PHASE_B = "PHT_U_PHASE_B";
            /// <summary>
            /// 1.0.72.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_U_PHASE_C = "PHT_U_PHASE_C";
            /// <summary>
            /// 1.0.1.7.0.255 attribute 2. The phase forms are C = 21, 41 and 61, the same C fields
            /// as per-phase WAI energy but with D = 7.
            /// </summary>
            public const string PHT_P = "PHT_P";
            /// <summary>
            /// 1.0.21.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_P_PHASE_A = "PHT_P_PHASE_A";
            /// <summary>
            /// 1.0.41.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_P_PHASE_B = "PHT_P_PHASE_B";
            /// <summary>
            /// 1.0.61.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_P_PHASE_C = "PHT_P_PHASE_C";
            /// <summary>
            /// 1.0.9.7.0.255 attribute 2. The phase forms are C = 29, 49 and 69.
            /// </summary>
            public const string PHT_S = "PHT_S";
            /// <summary>
            /// 1.0.29.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_S_PHASE_A = "PHT_S_PHASE_A";
            /// <summary>
            /// 1.0.49.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_S_PHASE_B = "PHT_S_PHASE_B";
            /// <summary>
            /// 1.0.69.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_S_PHASE_C = "PHT_S_PHASE_C";
            /// <summary>
            /// 1.0.3.7.0.255 attribute 2. The phase forms are C = 23, 43 and 63.
            /// </summary>
            public const string PHT_Q = "PHT_Q";
            /// <summary>
            /// 1.0.23.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_Q_PHASE_A = "PHT_Q_PHASE_A";
            /// <summary>
            /// 1.0.43.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_Q_PHASE_B = "PHT_Q_PHASE_B";
            /// <summary>
            /// 1.0.63.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_Q_PHASE_C = "PHT_Q_PHASE_C";
            /// <summary>
            /// 1.0.14.7.0.255 attribute 2. It has no phase forms in the table.
            /// </summary>
            public const string PHT_f = "PHT_f";
            /// <summary>
            /// 1.0.91.7.131.255 attribute 2.
            /// </summary>
            public const string PHT_IDiff = "PHT_IDiff";
            /// <summary>
            /// 1.0.13.7.0.255 attribute 2. The phase forms are C = 33, 53 and 73.
            /// </summary>
            public const string PHT_cos = "PHT_cos";
            /// <summary>
            /// 1.0.33.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_cos_PHASE_A = "PHT_cos_PHASE_A";
            /// <summary>
            /// 1.0.53.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_cos_PHASE_B = "PHT_cos_PHASE_B";
            /// <summary>
            /// 1.0.73.7.0.255 attribute 2.
            /// </summary>
            public const string PHT_cos_PHASE_C = "PHT_cos_PHASE_C";
            /// <summary>
            /// The value "PHT_Pmax" differs from the member name and is the key in the table. It
            /// shares OBIS 1.0.15.16.0.255 with PHT_PmaxDay.
            /// </summary>
            public const string PHT_P_MAX_DAY = "PHT_Pmax";
            /// <summary>
            /// The value "PHT_Ppeak" shares OBIS 1.0.15.16.1.255 with PHT_PmaxDayPeak.
            /// </summary>
            public const string PHT_P_MAX_PEAK_LOAD = "PHT_Ppeak";
            /// <summary>
            /// 1.0.88.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WlPwrLn = "PHT_WlPwrLn";
            /// <summary>
            /// The _T0 forms map to the same OBIS codes and attributes as PHT_WlPwrLn and PHT_WlTr.
            /// </summary>
            public const string PHT_WlPwrLn_T0 = "PHT_WlPwrLn_T0";
            /// <summary>
            /// 1.0.89.8.0.255 attribute 2, one C above the power line loss symbol.
            /// </summary>
            public const string PHT_WlTr = "PHT_WlTr";
            /// <summary>
            /// Returns the same tuple as PHT_WlTr, 1.0.89.8.0.255 attribute 2.
            /// </summary>
            public const string PHT_WlTr_T0 = "PHT_WlTr_T0";

            #endregion

            #region Прочие не стандатные символы, использующиеся для выделенных ключей.
            /// <summary>
            /// 0.0.164.1.0.255 attribute 2, Internal.
            /// </summary>
            public const string ST_WRITE_WITHOUT_BUTTON_BLOCK = "ST_WRITE_WITHOUT_BUTTON_BLOCK";
            /// <summary>
            /// Ток в реальном времени
            /// </summary>
            public const string DT_CURRENT = "DT_CURRENT";
            #endregion

            #region Миграция с ver_4

            /// <summary>
            /// Счетчик отключений первого реле нагрузки
            /// </summary>
            public const string ST_DIO_LOADRELAY1_OPEN_COUNTER = "ST_DIO_LOADRELAY1_OPEN_COUNTER";

            /// <summary>
            /// Пороговые значения контроля токов/мощности для первого реле нагрузки
            /// </summary>
            public const string ST_REGISTER_MONITOR_THRESOLDS_LOADRELAY1 = "ST_REGISTER_MONITOR_THRESOLDS_LOADRELAY1";

            /// <summary>
            /// Пороговые значения контроля токов/мощности для первого реле сигнализации
            /// </summary>
            public const string ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY1 = "ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY1";

            /// <summary>
            /// Пороговые значения контроля токов/мощности для второго реле сигнализации
            /// </summary>
            public const string ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY2 = "ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY2";

            /// <summary>
            /// Пороговые значения контроля токов/мощности для третьего реле сигнализации
            /// </summary>
            public const string ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY3 = "ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY3";

            /// <summary>
            /// The order is load relay 1, then signal relays 1 to 3. This matches B fields 0 to 3
            /// of the 16.1.1 codes, so an index into the array lines up with the relay's B field.
            /// </summary>
            public static string[] ST_REGISTER_MONITOR_THRESOLDS = { ST_REGISTER_MONITOR_THRESOLDS_LOADRELAY1, 
                ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY1, ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY2, 
                ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY3 };

            /// <summary>
            /// Фильтр событий контроля токов/мощности для первого реле нагрузки
            /// </summary>
            public const string ST_EVENTS_FILTER_DISCONNECTION_LOADRELAY1 = "ST_EVENTS_FILTER_DISCONNECTION_LOADRELAY1";

            /// <summary>
            /// Фильтр событий контроля токов/мощности для первого реле сигнализации
            /// </summary>
            public const string ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY1 = "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY1";

            /// <summary>
            /// Фильтр событий контроля токов/мощности для второго реле сигнализации
            /// </summary>
            public const string ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY2 = "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY2";

            /// <summary>
            /// Фильтр событий контроля токов/мощности для третьего реле сигнализации
            /// </summary>
            public const string ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY3 = "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY3";

            /// <summary>
            /// The same order as ST_REGISTER_MONITOR_THRESOLDS. Index i here pairs with index i
            /// there and with B = i in 97.98.11.
            /// </summary>
            public static string[] ST_EVENTS_FILTER_DISCONNECTION = { ST_EVENTS_FILTER_DISCONNECTION_LOADRELAY1, 
                ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY1, ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY2, 
                ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY3 };

            /// <summary>
            /// Блок срабатывания по временным критериям функций
            /// </summary>
            public const string ST_SYNCHRONIZATION_BLOCK_STATUS = "ST_SYNCHRONIZATION_BLOCK_STATUS";

            /// <summary>
            /// Контроль монтажа
            /// </summary>
            public const string ST_LOCATION_CONTROL = "ST_LOCATION_CONTROL";

            /// <summary>
            /// Сцепка фаз
            /// </summary>
            public const string ST_PHASES_LINKING = "ST_PHASES_LINKING";

            /// <summary>
            /// Контроль чередования фаз
            /// </summary>
            public const string ST_PHASE_SEQUENCE_CONTROL = "ST_PHASE_SEQUENCE_CONTROL";

            /// <summary>
            /// Учет двухэлементный настройки
            /// </summary>
            public const string ST_TWO_ELEMENT_ACCOUNTING_SETTINGS = "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS";

            /// <summary>
            /// Состояние часов
            /// </summary>
            public const string ST_DEVICE_TIME_STATUS = "ST_DEVICE_TIME_STATUS";

            /// <summary>
            /// Источник штатных часов
            /// </summary>
            public const string ST_DEVICE_TIME_SOURCE = "ST_DEVICE_TIME_SOURCE";

            /// <summary>
            /// Текущий порт подключения интерфейса
            /// </summary>
            public const string ST_CURRENT_CONNECTION_INTERFACE_PORT = "ST_CURRENT_CONNECTION_INTERFACE_PORT";

            /// <summary>
            /// Флаг разрешения расписания срезов профиля
            /// </summary>
            public const string ST_FREEZE_FRAME_SCHEDULE_FLAG = "ST_FREEZE_FRAME_SCHEDULE_FLAG";

            /// <summary>
            /// Расписание срезов
            /// </summary>
            public const string ST_FREEZE_FRAME_SCHEDULE = "ST_FREEZE_FRAME_SCHEDULE";

            /// <summary>
            /// Порог контроля текущего угла наклона корпуса**
            /// </summary>
            public const string ST_TILT_SENSOR_ANGEL_MAX = "ST_TILT_SENSOR_ANGEL_MAX";

            /// <summary>
            /// Блок срабатывания при аварии датчика наклона корпуса 
            /// </summary>
            public const string ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE = "ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE";

            /// <summary>
            /// Сброс индикации превышения лимита угла наклона корпуса
            /// </summary>
            public const string FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET = "FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET";

            /// <summary>
            /// Превышение порогового значения тока в течение 30 сек.
            /// </summary>
            public const string ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND = "ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND";

            #region Типы лимита ключа LIMITER_MONITOR_ACTIV_POWER
            /// <summary>
            /// The LIMITER_TYPE_* entries share OBIS codes with the ST_LIMITER_* symbols: 17.0.0 is
            /// active power, 1 current, 2 voltage, 3 magnetic field, 4 imbalance and 5 temperature.
            /// Both sets use attribute 0.
            /// </summary>
            public const string LIMITER_TYPE_PowerActive = "LIMITER_TYPE_PowerActive";
            /// <summary>
            /// 0.0.17.0.1.255 attribute 0. LIMITER_MONITOR_ACTIV_POWER, which this region's title
            /// names, has no row of its own in HesObjectInfoDict.
            /// </summary>
            public const string LIMITER_TYPE_Current = "LIMITER_TYPE_Current";
            /// <summary>
            /// 0.0.17.0.2.255 attribute 0.
            /// </summary>
            public const string LIMITER_TYPE_Voltage = "LIMITER_TYPE_Voltage";
            /// <summary>
            /// 0.0.17.0.4.255 attribute 0.
            /// </summary>
            public const string LIMITER_TYPE_Imbalance = "LIMITER_TYPE_Imbalance";
            /// <summary>
            /// 0.0.17.0.3.255 attribute 0.
            /// </summary>
            public const string LIMITER_TYPE_MagneticFieldPresent = "LIMITER_TYPE_MagneticFieldPresent";
            /// <summary>
            /// 0.0.17.0.5.255 attribute 0, equal to ST_LIMITER_TEMPERATURE.
            /// </summary>
            public const string LIMITER_TYPE_Temperature = "LIMITER_TYPE_Temperature";
            #endregion
            #endregion
        }
        #endregion

        #region Коды открытых символов HES
        /// <summary>
        /// Wraps HesObjectInfoDict and its two lookups. GetObjectObis replaces a null version with
        /// "" and keeps only the OBIS text of GetObject's result. GetObject checks ContainsKey and
        /// then indexes, returning default on a miss. Because the dictionary is a static field
        /// initializer, a duplicate key during its construction surfaces as a
        /// TypeInitializationException on any access to HesObjectInfo. A null symbol or version is
        /// still a valid tuple key and simply misses.
        /// </summary>
        public static class HesObjectInfo
        {
            #region Стандарты
            /// <summary>
            /// The numeric values matter: None = 0 is the default of the enum, which is why a
            /// failed GetObject lookup reports None. Sto and Internal are the only values that
            /// occur in the table.
            /// </summary>
            public enum Standart
            {
                /// <summary>
                /// Appears in the std slot only when GetObject misses and returns the zeroed
                /// default tuple.
                /// </summary>
                None = 0,
                /// <summary>
                /// Tags rows such as the energy and power series, the PUSH objects, the port
                /// settings and the clock attributes.
                /// </summary>
                Sto = 1,
                Internal = 2
            }
            #endregion

            /// <summary>
            /// The map from a symbol and a protocol version to an OBIS code, an attribute index and
            /// a standard. The key is the symbol's string value, not the C# member name:
            /// PHT_P_MAX_DAY, for example, is looked up as "PHT_Pmax". The collection initializer
            /// adds each entry with Add, so two entries with the same (symbol, version) pair throw
            /// while the static fields are being initialized. That makes the whole HesObjectInfo
            /// class unusable. Different symbols may share one OBIS code and attribute, and many
            /// do. An empty version string means the entry applies regardless of version. A symbol
            /// that differs by version, such as PHT_tgMax or METHOD_DEVIATIONS_COUNT, has only
            /// "2.0" and "4.0" rows and no "" row.
            /// </summary>
            private static readonly Dictionary<(string symbol, string version), (string obis, int attr, Standart std)>
                HesObjectInfoDict
                    = new Dictionary<(string symbol, string version), (string obis, int attr, Standart std)>
                    {
                    
                        //Группа переменных - Сетевые переменные  
                        { 
                            ("THR_OVER_DIFF_CURRENT_VALUE", ""),
                            ("0.0.17.0.4.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("THR_NORAML_VOLTAGE_VALUE", ""),
                            ("0.0.17.0.2.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("THR_NORMAL_CURRENT_VALUE", ""),
                            ("0.0.17.0.1.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("THR_OVER_DIFF_CURRENT_TIME", ""),
                            ("1.0.91.44.132.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("THR_OVER_REACTIVE_POWER_FACTOR_VALUE", ""),
                            ("1.0.131.35.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("THR_OVER_REACTIVE_POWER_FACTOR_TIME", ""),
                            ("1.0.131.44.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_PARAMETERS_WRITE_PERIOD", ""),
                            ("1.0.0.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAXIMUM_POWER_INTEGRATION_PERIOD", ""),
                            ("1.0.1.4.0.255", 0x08, Standart.Sto)
                        },
                        { 
                            ("THR_OVER_ACTIVE_POWER_ON_INTERVAL", ""),
                            ("1.0.15.35.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK", ""),
                            ("1.0.15.35.130.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATOR_DEVICE_PASSWORD", ""),
                            ("0.0.164.11.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_CONFIGURATOR_SECURITY_LEVEL", ""),
                            ("0.0.164.0.2.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_HIGH_GMAC_LEVEL_SECURITY_POLICY", ""),
                            ("0.0.43.0.2.255", 0x02, Standart.Sto)
                        },

                        //Пароли уровней доступа
                        { 
                            ("ST_ACCESS_PASSWORD_LEVEL_READER", ""),
                            ("0.0.40.0.2.255", 0x07, Standart.Sto)
                        },
                        { 
                            ("ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR", ""),
                            ("0.0.40.0.3.255", 0x02, Standart.Sto)
                        },

                        //Группа переменных - Опрос
                        { 
                            ("ST_AUTHENTICATION_KEY", ""),
                            ("0.0.43.0.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_ENCRYPTION_KEY", ""),
                            ("0.0.43.0.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MASTER_KEY", ""),
                            ("0.0.43.0.2.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_ACTIVE_COM_PROFILE", ""),
                            ("0.0.135.210.0.255", 0x02, Standart.Sto)
                        },

                        //Группа переменных - Для PUSH-сообщений  
                        { 
                            ("ST_PUSH_1_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL", ""),
                            ("0.0.25.9.0.255", 0x05, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL", ""),
                            ("0.1.25.9.0.255", 0x05, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL", ""),
                            ("0.2.25.9.0.255", 0x05, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_1_REPETITION_DELAY", ""),
                            ("0.0.25.9.0.255", 0x07, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_REPETITION_DELAY", ""),
                            ("0.1.25.9.0.255", 0x07, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_REPETITION_DELAY", ""),
                            ("0.2.25.9.0.255", 0x07, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_1_TRANSMISSION_REPETITIONS_NUMBER", ""),
                            ("0.0.25.9.0.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_TRANSMISSION_REPETITIONS_NUMBER", ""),
                            ("0.1.25.9.0.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_TRANSMISSION_REPETITIONS_NUMBER", ""),
                            ("0.2.25.9.0.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST", ""),
                            ("0.0.25.9.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST", ""),
                            ("0.1.25.9.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST", ""),
                            ("0.2.25.9.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_1_DELIVERY_METHOD", ""),
                            ("0.0.25.9.0.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_DELIVERY_METHOD", ""),
                            ("0.1.25.9.0.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_DELIVERY_METHOD", ""),
                            ("0.2.25.9.0.255", 0x03, Standart.Sto)
                        },
                        {   
                            ("ST_PUSH_1_EVENT_SOURCE", ""),
                            ("0.0.96.5.134.255", 0x02, Standart.Sto) 
                        },  
                        {   
                            ("ST_PUSH_2_EVENT_SOURCE", ""),
                            ("0.1.96.5.134.255", 0x02, Standart.Sto) 
                        },  
                        {   
                            ("ST_PUSH_3_EVENT_SOURCE", ""),
                            ("0.2.96.5.134.255", 0x02, Standart.Sto) 
                        },  
                        { 
                            ("ST_PUSH_1_CLIENT_NAME", ""),
                            ("0.0.25.9.0.255", 0x09, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_CLIENT_NAME", ""),
                            ("0.1.25.9.0.255", 0x09, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_CLIENT_NAME", ""),
                            ("0.2.25.9.0.255", 0x09, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_1_MESSAGE_TRANSMISSION_TIME", ""),
                            ("0.0.25.9.0.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_MESSAGE_TRANSMISSION_TIME", ""),
                            ("0.1.25.9.0.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_MESSAGE_TRANSMISSION_TIME", ""),
                            ("0.2.25.9.0.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER", ""),
                            ("0.0.97.98.10.255", 0x02, Standart.Sto)
                        },

                        // Списки для PUSH сообщений
                        { 
                            ("PUSH_1_OBJECTS_ObjectList", ""),
                            ("0.0.25.9.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_2_OBJECTS_ObjectList", ""),
                            ("0.1.25.9.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_3_OBJECTS_ObjectList", ""),
                            ("0.2.25.9.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_1_OBJECTS_EventSource", ""),
                            ("0.0.96.5.134.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_2_OBJECTS_EventSource", ""),
                            ("0.1.96.5.134.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_3_OBJECTS_EventSource", ""),
                            ("0.2.96.5.134.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_ObjectLogicalName", ""),
                            ("0.0.42.0.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_SerialNumber", ""),
                            ("0.0.96.1.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_DeviceType", ""),
                            ("0.0.96.1.1.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_Wai", ""),
                            ("1.0.1.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_WaiScalerUnit", ""),
                            ("1.0.1.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_Wae", ""),
                            ("1.0.2.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_WaeScalerUnit", ""),
                            ("1.0.2.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_Wri", ""),
                            ("1.0.3.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_WriScalerUnit", ""),
                            ("1.0.3.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_Wre", ""),
                            ("1.0.4.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_WreScalerUnit", ""),
                            ("1.0.4.8.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_OutputCurrentStatus", ""),
                            ("0.0.97.98.0.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_OutputFilter", ""),
                            ("0.0.97.98.10.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_EnergyEnterruptStart", ""),
                            ("0.0.96.50.26.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_EnergyEnterruptDuration", ""),
                            ("0.0.96.50.27.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_EnergyEnterruptEnd", ""),
                            ("0.0.96.50.31.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("PUSH_OBJECTS_LastLogEntryDetails", ""),
                            ("0.0.96.5.135.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_1_MESSAGE_OUTPUT_PORT", ""),
                            ("0.0.25.9.0.255", 0x08, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_2_MESSAGE_OUTPUT_PORT", ""),
                            ("0.1.25.9.0.255", 0x08, Standart.Sto)
                        },
                        { 
                            ("ST_PUSH_3_MESSAGE_OUTPUT_PORT", ""),
                            ("0.2.25.9.0.255", 0x08, Standart.Sto)
                        },

                        //Группа переменных - Реле нагрузки  
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY1", ""),
                            ("0.1.96.3.20.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY2", ""),
                            ("0.2.96.3.20.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY3", ""),
                            ("0.3.96.3.20.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY4", ""),
                            ("0.4.96.3.20.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_LOADRELAY1", ""),
                            ("0.0.96.3.20.255", 0x000, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY_CONTACTS_STATE", ""),
                            ("0.0.96.4.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SIGNALRELAY1_TELEMETRY_MODE", ""),
                            ("0.0.96.4.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SIGNALRELAY2_TELEMETRY_MODE", ""),
                            ("0.1.96.4.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SIGNALRELAY3_TELEMETRY_MODE", ""),
                            ("0.2.96.4.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SIGNALRELAY4_TELEMETRY_MODE", ""),
                            ("0.3.96.4.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_LOADRELAY1_CONTROL_MODE", ""),
                            ("0.0.96.3.10.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY1_CONTROL_MODE", ""),
                            ("0.1.96.3.10.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY2_CONTROL_MODE", ""),
                            ("0.2.96.3.10.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY3_CONTROL_MODE", ""),
                            ("0.3.96.3.10.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY4_CONTROL_MODE", ""),
                            ("0.4.96.3.10.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_LOADRELAY1_CONTROLSTATE", ""),
                            ("0.0.96.3.10.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY1_CONTROLSTATE", ""),
                            ("0.1.96.3.10.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY2_CONTROLSTATE", ""),
                            ("0.2.96.3.10.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY3_CONTROLSTATE", ""),
                            ("0.3.96.3.10.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY4_CONTROLSTATE", ""),
                            ("0.4.96.3.10.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_LOADRELAY1", ""),
                            ("0.0.96.3.10.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY1", ""),
                            ("0.1.96.3.10.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY2", ""),
                            ("0.2.96.3.10.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY3", ""),
                            ("0.3.96.3.10.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_SIGNALRELAY4", ""),
                            ("0.4.96.3.10.255", 0x02, Standart.Sto)
                        },

                        //Группа переменных - Порты
                        {
                            ("ST_PORT_OPTO_PROTOCOL", ""),
                            ("0.0.20.0.0.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM1_PROTOCOL", ""),
                            ("0.0.20.0.1.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM2_PROTOCOL", ""),
                            ("0.1.20.0.1.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM3_PROTOCOL", ""),
                            ("0.2.20.0.1.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_OPTO_ADDRESS", ""),
                            ("0.0.22.0.0.255", 0x09, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM1_ADDRESS", ""),
                            ("0.1.22.0.0.255", 0x09, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM2_ADDRESS", ""),
                            ("0.2.22.0.0.255", 0x09, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM3_ADDRESS", ""),
                            ("0.3.22.0.0.255", 0x09, Standart.Sto)
                        },
                        {
                            ("ST_PORT_OPTO_COMM_SPEED", ""),
                            ("0.0.22.0.0.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM1_COMM_SPEED", ""),
                            ("0.1.22.0.0.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM2_COMM_SPEED", ""),
                            ("0.2.22.0.0.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM3_COMM_SPEED", ""),
                            ("0.3.22.0.0.255", 0x02, Standart.Sto)
                        },
                        {
                            ("ST_PORT_OPTO_HDLC_INACTIVITY_TIMEOUT", ""),
                            ("0.0.22.0.0.255", 0x08, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM1_HDLC_INACTIVITY_TIMEOUT", ""),
                            ("0.1.22.0.0.255", 0x08, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM2_HDLC_INACTIVITY_TIMEOUT", ""),
                            ("0.2.22.0.0.255", 0x08, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM3_HDLC_INACTIVITY_TIMEOUT", ""),
                            ("0.3.22.0.0.255", 0x08, Standart.Sto)
                        },
                        {
                            ("ST_PORT_OPTO_HDLC_INTERCHARACTER_TIMEOUT", ""),
                            ("0.0.22.0.0.255", 0x07, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM1_HDLC_INTERCHARACTER_TIMEOUT", ""),
                            ("0.1.22.0.0.255", 0x07, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM2_HDLC_INTERCHARACTER_TIMEOUT", ""),
                            ("0.2.22.0.0.255", 0x07, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM3_HDLC_INTERCHARACTER_TIMEOUT", ""),
                            ("0.3.22.0.0.255", 0x07, Standart.Sto)
                        },
                        {
                            ("ST_PORT_OPTO_TCP_UDP_INACTIVITY_TIMEOUT", ""),
                            ("0.0.25.0.0.255", 0x06, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM1_TCP_UDP_INACTIVITY_TIMEOUT", ""),
                            ("0.1.25.0.0.255", 0x07, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM2_TCP_UDP_INACTIVITY_TIMEOUT", ""),
                            ("0.2.25.0.0.255", 0x07, Standart.Sto)
                        },
                        {
                            ("ST_PORT_COM3_TCP_UDP_INACTIVITY_TIMEOUT", ""),
                            ("0.3.25.0.0.255", 0x07, Standart.Sto)
                        },
                    
                        //Группа переменных - Дисретные выходы  
                        { 
                            ("ST_DISCRETE_OUTPUT", ""),
                            ("0.0.96.3.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER", ""),
                            ("0.0.164.173.4.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER", ""),
                            ("0.0.164.172.4.255", 0x02, Standart.Internal)
                        },

                        //Группа переменных - Нагрузочная кривая
                        { 
                            ("ST_PROFILE_AVERAGING_INTERVAL", ""),
                            ("1.0.0.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_PROFILE_CONFIGURATION", ""),
                            ("1.0.99.1.0.255", 0x03, Standart.Sto)
                        },

                        //Группа переменных - Прочие 
                        { 
                            ("ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE", ""),
                            ("0.0.164.10.11.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_OPERATION_TIME", ""),
                            ("0.0.96.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_ALARM_REGISTER", ""),
                            ("0.0.97.98.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TEMPERATURE_INTO_ENCLOSURE", ""),
                            ("0.0.96.9.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TYPE", ""),
                            ("0.0.96.1.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SERIAL_NUMBER", ""),
                            ("0.0.96.1.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME", ""),
                            ("0.0.1.0.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LITHIUM_BATTERY_STATUS", ""),
                            ("0.0.96.6.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LITHIUM_BATTERY_VOLTAGE", ""),
                            ("0.0.96.6.3.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_CURRENT_TARIFF", ""),
                            ("0.0.96.14.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DEVICE_TURN_OFF_DATE_TIME", ""),
                            ("0.0.96.50.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DEVICE_TURN_ON_DATE_TIME", ""),
                            ("0.0.96.50.11.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_CASE_OPENING_COUNTER", ""),
                            ("0.0.96.20.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CASE_LAST_OPENING_DATE", ""),
                            ("0.0.96.20.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CASE_LAST_OPENING_DURATION", ""),
                            ("0.0.96.20.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CASE_OPEN_TOTAL_TIME", ""),
                            ("0.0.96.20.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CASE_OPENING_SENSOR_CURRENT_STATE", ""),
                            ("0.0.96.51.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SEALS_CURRENT_STATE", ""),
                            ("0.0.96.51.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CASE_SEAL_OPENING_DATE", ""),
                            ("0.0.96.51.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("CASE_SEAL_LAST_CRIMPING_DATE", ""),
                            ("0.0.96.51.10.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_TERMINAL_COVER_OPEN_TOTAL_TIME", ""),
                            ("0.0.96.20.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TERMINAL_COVER_OPENING_COUNTER", ""),
                            ("0.0.96.20.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TERMINAL_COVER_LAST_OPENING_DURATION", ""),
                            ("0.0.96.20.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TERMINAL_COVER_LAST_OPENING_DATE", ""),
                            ("0.0.96.20.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TERMINAL_COVER_SEAL_OPENING_DATE", ""),
                            ("0.0.96.51.9.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE", ""),
                            ("0.0.96.51.11.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_TERMINAL_COVER_OPENING_SENSOR_CURRENT_STATE", ""),
                            ("0.0.96.51.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAGNETIC_FIELD_LAST_OPENING_DATE", ""),
                            ("0.0.96.20.16.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAGNETIC_FIELD_OPENING_COUNTER", ""),
                            ("0.0.96.20.15.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAGNETIC_FIELD_LAST_OPENING_DURATION", ""),
                            ("0.0.96.20.17.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAGNETIC_FIELD_OPEN_TOTAL_TIME", ""),
                            ("0.0.96.20.18.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAGNETIC_FIELD_OPENING_SENSOR_CURRENT_STATE", ""),
                            ("0.0.96.51.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_COMMUNICATION_MODULE_OPENING_COUNTER", ""),
                            ("0.0.96.50.45.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_COMMUNICATION_MODULE_LAST_OPENING_DATE", ""),
                            ("0.0.96.50.46.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_COMMUNICATION_MODULE_LAST_OPENING_DURATION", ""),
                            ("0.0.96.50.47.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_COMMUNICATION_MODULE_OPEN_TOTAL_TIME", ""),
                            ("0.0.96.50.48.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_HF_OPENING_SENSOR_CURRENT_STATE", ""),
                            ("0.0.96.51.4.255", 0x02, Standart.Sto)
                        },

                        //Энергетические серии
                        { 
                            ("PHT_WAI_T0", ""),
                            ("1.0.1.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T1", ""),
                            ("1.0.1.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T2", ""),
                            ("1.0.1.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T3", ""),
                            ("1.0.1.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T4", ""),
                            ("1.0.1.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T5", ""),
                            ("1.0.1.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T6", ""),
                            ("1.0.1.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T7", ""),
                            ("1.0.1.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_T8", ""),
                            ("1.0.1.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T0", ""),
                            ("1.0.2.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T1", ""),
                            ("1.0.2.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T2", ""),
                            ("1.0.2.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T3", ""),
                            ("1.0.2.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T4", ""),
                            ("1.0.2.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T5", ""),
                            ("1.0.2.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T6", ""),
                            ("1.0.2.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T7", ""),
                            ("1.0.2.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_T8", ""),
                            ("1.0.2.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T0", ""),
                            ("1.0.3.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T1", ""),
                            ("1.0.3.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T2", ""),
                            ("1.0.3.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T3", ""),
                            ("1.0.3.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T4", ""),
                            ("1.0.3.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T5", ""),
                            ("1.0.3.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T6", ""),
                            ("1.0.3.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T7", ""),
                            ("1.0.3.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_T8", ""),
                            ("1.0.3.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T0", ""),
                            ("1.0.4.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T1", ""),
                            ("1.0.4.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T2", ""),
                            ("1.0.4.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T3", ""),
                            ("1.0.4.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T4", ""),
                            ("1.0.4.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T5", ""),
                            ("1.0.4.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T6", ""),
                            ("1.0.4.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T7", ""),
                            ("1.0.4.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_T8", ""),
                            ("1.0.4.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_PHASE_A", ""),
                            ("1.0.21.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_PHASE_B", ""),
                            ("1.0.41.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAI_PHASE_C", ""),
                            ("1.0.61.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_PHASE_A", ""),
                            ("1.0.22.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_PHASE_B", ""),
                            ("1.0.42.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAE_PHASE_C", ""),
                            ("1.0.62.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_PHASE_A", ""),
                            ("1.0.23.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_PHASE_B", ""),
                            ("1.0.43.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRI_PHASE_C", ""),
                            ("1.0.63.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_PHASE_A", ""),
                            ("1.0.24.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_PHASE_B", ""),
                            ("1.0.44.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRE_PHASE_C", ""),
                            ("1.0.64.8.0.255", 0x02, Standart.Sto)
                        },

                        //Мощностные серии
                        { 
                            ("PHT_Uab1", ""),
                            ("1.0.12.7.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Ubc1", ""),
                            ("1.0.12.7.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Uca1", ""),
                            ("1.0.12.7.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_I0", ""),
                            ("1.0.91.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_IDiff", ""),
                            ("1.0.91.7.131.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_P", ""),
                            ("1.0.1.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_P_PHASE_A", ""),
                            ("1.0.21.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_P_PHASE_B", ""),
                            ("1.0.41.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_P_PHASE_C", ""),
                            ("1.0.61.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Q", ""),
                            ("1.0.3.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Q_PHASE_A", ""),
                            ("1.0.23.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Q_PHASE_B", ""),
                            ("1.0.43.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Q_PHASE_C", ""),
                            ("1.0.63.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_S", ""),
                            ("1.0.9.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_S_PHASE_A", ""),
                            ("1.0.29.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_S_PHASE_B", ""),
                            ("1.0.49.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_S_PHASE_C", ""),
                            ("1.0.69.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_f", ""),
                            ("1.0.14.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_I", ""),
                            ("1.0.11.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_I_PHASE_A", ""),
                            ("1.0.31.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_I_PHASE_B", ""),
                            ("1.0.51.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_I_PHASE_C", ""),
                            ("1.0.71.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_U", ""),
                            ("1.0.12.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_U_PHASE_A", ""),
                            ("1.0.32.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_U_PHASE_B", ""),
                            ("1.0.52.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_U_PHASE_C", ""),
                            ("1.0.72.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_cos", ""),
                            ("1.0.13.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_cos_PHASE_A", ""),
                            ("1.0.33.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_cos_PHASE_B", ""),
                            ("1.0.53.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_cos_PHASE_C", ""),
                            ("1.0.73.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Pmax", ""),
                            ("1.0.15.16.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_Ppeak", ""),
                            ("1.0.15.16.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WlPwrLn", ""),
                            ("1.0.88.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WlPwrLn_T0", ""),
                            ("1.0.88.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WlTr", ""),
                            ("1.0.89.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WlTr_T0", ""),
                            ("1.0.89.8.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_HIGH_VOLTAGE_IM1_SERIAL_NUMBER", ""),
                            ("0.0.196.1.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_HIGH_VOLTAGE_IM2_SERIAL_NUMBER", ""),
                            ("0.1.196.1.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DEVICE_LOGICAL_NAME", ""),
                            ("0.0.42.0.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_POINT_DATA", ""),
                            ("0.0.96.1.10.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_AGREED_VOLTAGE_POWER_SUPPLY", ""),
                            ("1.0.0.6.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_NOMINAL_FREQUENCY", ""),
                            ("1.0.0.6.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_FIRMWARE", ""),
                            ("0.0.96.1.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_METER_CONSTANT_FOR_REACTIVE_ENERGY", ""),
                            ("1.0.0.3.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_METER_CONSTANT_FOR_ACTIVE_ENERGY", ""),
                            ("1.0.0.3.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_NOMINAL_VOLTAGE", ""),
                            ("1.0.0.6.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_NOMINAL_CURRENT", ""),
                            ("1.0.0.6.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MAXIMUM_CURRENT", ""),
                            ("1.0.0.6.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_VOLTAGE_TRANSFORMATION_RATIO", ""),
                            ("1.0.0.4.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CURRENT_TRANSFORMATION_RATIO", ""),
                            ("1.0.0.4.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM", ""),
                            ("0.0.96.1.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_MANUFACTURE_DATE", ""),
                            ("0.0.96.1.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION", ""),
                            ("0.0.96.1.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MANUFACTURER_NAME", ""),
                            ("0.0.96.1.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_SPODES_SPECIFICATION_VERSION", ""),
                            ("0.0.96.1.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_MODEL", ""),
                            ("0.0.96.1.9.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_WRITE_WITHOUT_BUTTON_BLOCK", ""),
                            ("0.0.164.1.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("DT_CURRENT", ""),
                            ("1.0.94.7.0.255", 0x02, Standart.Sto)
                        },//Архив событий
                        { 
                            ("ST_LAST_CONFIG_DATE_TIME", ""),
                            ("0.0.96.2.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LAST_CALIBRATION_DATE_TIME", ""),
                            ("0.0.96.2.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME", ""),
                            ("0.0.96.2.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LAST_TIME_SET_DATE_TIME", ""),
                            ("0.0.96.2.12.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_LAST_SOFTWARE_CHANGE_DATE_TIME", ""),
                            ("0.0.96.2.13.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CORRECTION_COUNTER", ""),
                            ("0.0.96.2.0.255", 0x02, Standart.Sto)
                        },
                        //Группа переменных - Реле нагрузки
                        { 
                            ("ST_DIO_LOADRELAY1_OPEN_COUNTER", ""),
                            ("0.0.96.15.0.255", 0x02, Standart.Sto)
                        },

//Расширенная обработка событий
                        { 
                            ("ST_REGISTER_MONITOR_THRESOLDS_LOADRELAY1", ""),
                            ("0.0.16.1.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY1", ""),
                            ("0.1.16.1.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY2", ""),
                            ("0.2.16.1.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY3", ""),
                            ("0.3.16.1.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_EVENTS_FILTER_DISCONNECTION_LOADRELAY1", ""),
                            ("0.0.97.98.11.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY1", ""),
                            ("0.1.97.98.11.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY2", ""),
                            ("0.2.97.98.11.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY3", ""),
                            ("0.3.97.98.11.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DIO_HW_SWITCH_POSITION_RELAY", ""),
                            ("0.0.96.4.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_LOADRELAY1_LAST_RESULT", ""),
                            ("0.0.96.3.20.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY1_LAST_RESULT", ""),
                            ("0.1.96.3.20.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY2_LAST_RESULT", ""),
                            ("0.2.96.3.20.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY3_LAST_RESULT", ""),
                            ("0.3.96.3.20.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_ARBITRATOR_SIGNALRELAY4_LAST_RESULT", ""),
                            ("0.4.96.3.20.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_SYNCHRONIZATION_BLOCK_STATUS", ""),
                            ("0.0.164.190.0.255", 0x02, Standart.Internal)
                        },

//Контроль входных параметров
                        { 
                            ("ST_LOCATION_CONTROL", ""),
                            ("0.0.140.0.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_PHASES_LINKING", ""),
                            ("0.0.164.180.5.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_PHASE_SEQUENCE_CONTROL", ""),
                            ("0.0.96.5.132.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TWO_ELEMENT_ACCOUNTING_SETTINGS", ""),
                            ("0.0.164.180.2.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_CONNECTION_SCHEME", ""),
                            ("0.0.96.1.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL", ""),
                            ("1.0.141.35.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER", ""),
                            ("0.0.135.220.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME_STATUS", ""),
                            ("0.0.1.0.0.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME_SOURCE", ""),
                            ("0.0.1.0.0.255", 0x09, Standart.Sto)
                        },
                        { 
                            ("ST_CURRENT_CONNECTION_INTERFACE_PORT", ""),
                            ("0.0.96.12.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_START_DT_LAST_ENERGY_ENTERRUPT", ""),
                            ("0.0.96.50.36.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_START_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS", ""),
                            ("0.0.96.50.26.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS", ""),
                            ("0.0.96.50.31.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DURATION_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS", ""),
                            ("0.0.96.50.27.255", 0x02, Standart.Sto)
                        },

                        //Группа переменных - Лимитер
                        //Дополнительные символы по сравнению с SpodesConfig.json
                        { 
                            ("ST_LIMITER_ACTIVE_POWER", ""),
                            ("0.0.17.0.0.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("ST_LIMITER_CURRENT", ""),
                            ("0.0.17.0.1.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("ST_LIMITER_VOLTAGE", ""),
                            ("0.0.17.0.2.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("ST_LIMITER_IMBALANCE", ""),
                            ("0.0.17.0.4.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("ST_LIMITER_MAGNETIC_FILED_PRESENT", ""),
                            ("0.0.17.0.3.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("ST_LIMITER_TEMPERATURE", ""),
                            ("0.0.17.0.5.255", 0x00, Standart.Sto)
                        },

                        //Группа переменных - Контроль качества электроэнергии
                        { 
                            ("PHT_UabDevPos", ""),
                            ("1.0.124.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UbcDevPos", ""),
                            ("1.0.125.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UcaDevPos", ""),
                            ("1.0.126.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UabDevNg", ""),
                            ("1.0.124.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UbcDevNg", ""),
                            ("1.0.125.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UcaDevNg", ""),
                            ("1.0.126.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevPos", ""),
                            ("1.0.12.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevNg", ""),
                            ("1.0.12.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevPos_PHASE_A", ""),
                            ("1.0.32.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevNg_PHASE_A", ""),
                            ("1.0.32.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevPos_PHASE_B", ""),
                            ("1.0.52.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevNg_PHASE_B", ""),
                            ("1.0.52.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevPos_PHASE_C", ""),
                            ("1.0.72.128.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_UDevNg_PHASE_C", ""),
                            ("1.0.72.129.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY", ""),
                            ("0.0.96.5.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_NETWORK_QUALITY_STATUS", ""),
                            ("0.0.96.5.4.255", 0x02, Standart.Sto)
                        },

                        //доп. символы
                        { 
                            ("PHT_PminPeriod", ""),
                            ("1.0.15.3.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_PmaxPeriod", ""),
                            ("1.0.15.6.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_QminPeriod", ""),
                            ("1.0.137.3.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_QmaxPeriod", ""),
                            ("1.0.137.6.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_SminPeriod", ""),
                            ("1.0.9.3.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_SmaxPeriod", ""),
                            ("1.0.9.6.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_PmaxDay", ""),
                            ("1.0.15.16.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_PmaxDayPeak", ""),
                            ("1.0.15.16.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_PavgMonth", ""),
                            ("1.0.15.6.129.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_PavgMonthPeak", ""),
                            ("1.0.15.6.130.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_tgAvg", ""),
                            ("1.0.131.27.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_tgMax", "2.0"),
                            ("1.0.131.38.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_tgMax", "4.0"),
                            ("1.0.131.6.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAsum_T0", ""),
                            ("1.0.15.8.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T1", ""),
                            ("1.0.15.8.1.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T2", ""),
                            ("1.0.15.8.2.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T3", ""),
                            ("1.0.15.8.3.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T4", ""),
                            ("1.0.15.8.4.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T5", ""),
                            ("1.0.15.8.5.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T6", ""),
                            ("1.0.15.8.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T7", ""),
                            ("1.0.15.8.7.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAsum_T8", ""),
                            ("1.0.15.8.8.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("PHT_WAIprev_T0", ""),
                            ("1.0.1.8.0.101", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T1", ""),
                            ("1.0.1.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T2", ""),
                            ("1.0.1.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T3", ""),
                            ("1.0.1.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T4", ""),
                            ("1.0.1.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T5", ""),
                            ("1.0.1.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T6", ""),
                            ("1.0.1.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T7", ""),
                            ("1.0.1.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAIprev_T8", ""),
                            ("1.0.1.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T0", ""),
                            ("1.0.2.8.0.101", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T1", ""),
                            ("1.0.2.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T2", ""),
                            ("1.0.2.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T3", ""),
                            ("1.0.2.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T4", ""),
                            ("1.0.2.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T5", ""),
                            ("1.0.2.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T6", ""),
                            ("1.0.2.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T7", ""),
                            ("1.0.2.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WAEprev_T8", ""),
                            ("1.0.2.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T0", ""),
                            ("1.0.3.8.0.101", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T1", ""),
                            ("1.0.3.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T2", ""),
                            ("1.0.3.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T3", ""),
                            ("1.0.3.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T4", ""),
                            ("1.0.3.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T5", ""),
                            ("1.0.3.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T6", ""),
                            ("1.0.3.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T7", ""),
                            ("1.0.3.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WRIprev_T8", ""),
                            ("1.0.3.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T0", ""),
                            ("1.0.4.8.0.101", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T1", ""),
                            ("1.0.4.8.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T2", ""),
                            ("1.0.4.8.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T3", ""),
                            ("1.0.4.8.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T4", ""),
                            ("1.0.4.8.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T5", ""),
                            ("1.0.4.8.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T6", ""),
                            ("1.0.4.8.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T7", ""),
                            ("1.0.4.8.7.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("PHT_WREprev_T8", ""),
                            ("1.0.4.8.8.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVIATIONS_VOLTAGE_DURING_MONTH_DURATION", "4.0"),
                            ("1.0.147.133.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVIATIONS_VOLTAGE_DURING_MONTH_DURATION", "2.0"),
                            ("0.0.135.21.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVIATIONS_VOLTAGE_DURING_MONTH_COUNT", "4.0"),
                            ("1.0.148.36.0.255", 0x02, Standart.Sto)
                        }, 
                        { 
                            ("ST_DEVIATIONS_VOLTAGE_DURING_MONTH_COUNT", "2.0"),
                            ("0.0.135.21.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_FREEZE_FRAME_SCHEDULE_FLAG", ""),
                            ("0.0.10.0.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_FREEZE_FRAME_SCHEDULE", ""),
                            ("0.0.15.0.128.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_TEMPARATURE_LIMIT_UPPER", ""),
                            ("0.0.135.190.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TEMPARATURE_LIMIT_LOWER", ""),
                            ("0.0.135.190.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TEMPARATURE_LIMIT_AVERAGING", ""),
                            ("0.0.135.190.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_POWER_LIMIT_FILTERING_TIME", ""),
                            ("1.0.164.44.0.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_POWER_LINE_RESISTANCE", ""),
                            ("1.0.0.10.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_SETUP_SPODES_AUTO", ""),
                            ("0.0.21.0.1.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1", ""),
                            ("0.0.21.0.2.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2", ""),
                            ("0.0.21.0.3.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3", ""),
                            ("0.0.21.0.4.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4", ""),
                            ("0.0.21.0.5.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_BACKLIGHT_MODE", ""),
                            ("0.0.96.4.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_INDICATION_DISPLAY_TIME", ""),
                            ("0.0.164.10.4.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_BUTTON_INACTIVITY_TIME", ""),
                            ("0.0.96.5.133.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_CLOCK_BY_GPS", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON", ""),
                            ("0.0.164.10.6.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE", ""),
                            ("0.0.164.10.3.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07", ""),
                            ("0.0.164.10.1.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07", ""),
                            ("0.0.164.10.2.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_COMM_MODULE_STATE_PORT_COM1", ""),
                            ("0.1.164.0.5.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_COMM_MODULE_STATE_PORT_COM2", ""),
                            ("0.2.164.0.5.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_COMM_MODULE_STATE_PORT_COM3", ""),
                            ("0.3.164.0.5.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08", ""),
                            ("0.0.164.10.1.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08", ""),
                            ("0.0.164.10.1.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08", ""),
                            ("0.0.164.10.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("FUNC_RESET_SAVINGS_BLOCK", ""),
                            ("0.0.164.10.7.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS", ""),
                            ("0.0.96.51.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("FUNC_CRIMP_ELECTRONIC_SEALS", ""),
                            ("0.0.96.51.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("FUNC_REGISTER_MONITOR_EVENTS_RESET", ""),
                            ("0.x.96.3.20.255", 0x01, Standart.Sto)
                        },

                        //Паспортные
                        { 
                            ("METHOD_DEVIATIONS_COUNT", "2.0"),
                            ("0.0.135.21.2.255", 0x01, Standart.Internal)
                        }, 
                        { 
                            ("METHOD_DEVIATIONS_COUNT", "4.0"),
                            ("1.0.148.36.0.255", 0x01, Standart.Sto)
                        },
                        { 
                            ("METHOD_DEVIATIONS_DURATION", "2.0"),
                            ("0.0.135.21.1.255", 0x01, Standart.Internal)
                        },
                        { 
                            ("METHOD_DEVIATIONS_DURATION", "4.0"),
                            ("1.0.147.133.0.255", 0x01, Standart.Sto)
                        },
                        { 
                            ("FUNC_CURRENT_CAPTURE", ""),
                            ("1.0.94.7.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("FUNC_CLEARING_MAGNETIC_FIELD", ""),
                            ("0.0.96.51.7.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("FUNC_RESET_INITIATIVE_OTPUT_MESSAGES", ""),
                            ("0.0.97.98.20.255", 0x02, Standart.Sto)
                        },

                        //для ключа ST_TILT_SENSOR_LIMIT
                        { 
                            ("ST_TILT_SENSOR_ANGEL_MAX", ""),
                            ("0.0.164.10.14.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET", ""),
                            ("0.0.164.10.12.255", 0x01, Standart.Internal)
                        },
                        { 
                            ("ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE", ""),
                            ("0.0.164.10.12.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("LIMITER_TYPE_PowerActive", ""),
                            ("0.0.17.0.0.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("LIMITER_TYPE_Current", ""),
                            ("0.0.17.0.1.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("LIMITER_TYPE_Voltage", ""),
                            ("0.0.17.0.2.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("LIMITER_TYPE_Imbalance", ""),
                            ("0.0.17.0.4.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("LIMITER_TYPE_MagneticFieldPresent", ""),
                            ("0.0.17.0.3.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("LIMITER_TYPE_Temperature", ""),
                            ("0.0.17.0.5.255", 0x00, Standart.Sto)
                        },
                        //Старые символы
                        { 
                            ("ST_DEVICE_TIME_SUMMER_TIME", ""),
                            ("0.0.1.0.0.255", 0x05, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME_WINTER_TIME", ""),
                            ("0.0.1.0.0.255", 0x06, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME_OFFSET", ""),
                            ("0.0.1.0.0.255", 0x03, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME_OFFSET_AS_SERVER", ""),
                            ("0.0.164.10.8.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_SPECIAL_DAYS_TABLE", ""),
                            ("0.0.11.0.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_FREQUENCY_DEVIATION_THRESHOLD", ""),
                            ("1.0.145.35.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD", ""),
                            ("1.0.133.44.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD", ""),
                            ("1.0.133.35.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_VOLTAGE_SWELL_THRESHOLD", ""),
                            ("1.0.12.39.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_VOLTAGE_SAG_THRESHOLD", ""),
                            ("1.0.12.31.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_VOLTAGE_MISSING_THRESHOLD", ""),
                            ("1.0.12.35.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_DEVICE_TIME_PERMISSION", ""),
                            ("0.0.1.0.0.255", 0x08, Standart.Sto)
                        },
                        { 
                            ("ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS", ""),
                            ("0.0.135.220.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MASTER_METER", ""),
                            ("0.0.164.4.1.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_SELF_DIAGNOSTIC_LOG", ""),
                            ("0.0.164.200.1.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_ACTIVE_POWER_MEASURING_ALGORITHM", ""),
                            ("1.0.0.11.1.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TOTAL_ENERGY_MEASURING_ALGORITHM", ""),
                            ("1.0.0.11.6.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_APPARENT_POWER_MEASUREMENT_ALGORITHM", ""),
                            ("1.0.0.11.5.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_REACTIVE_ENERGY_MEASURING_ALGORITHM", ""),
                            ("1.0.0.11.4.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_REACTIVE_POWER_MEASURING_ALGORITHM", ""),
                            ("1.0.0.11.3.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_ACTIVE_ENERGY_MEASURING_ALGORITHM", ""),
                            ("1.0.0.11.2.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_ACTIVE_SHEDULE_STATE", ""),
                            ("0.0.13.0.0.255", 0x00, Standart.Sto)
                        },
                        { 
                            ("ST_BILLING_PERIOD_END_TIME", ""),
                            ("0.0.15.0.0.255", 0x04, Standart.Sto)
                        },
                        { 
                            ("ST_EMERGENCY_TARIFF_NUMBER", ""),
                            ("0.0.96.5.131.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_BIG_LOADS_HOURS", ""),
                            ("0.0.128.1.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_MORNING_EVENING_MAX_HOURS", ""),
                            ("0.0.128.2.0.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_TARIFFING_ACCORDING_SCHEDULE", ""),
                            ("0.0.164.180.4.255", 0x02, Standart.Internal)
                        },
                        { 
                            ("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL", ""),
                            ("1.0.0.8.128.255", 0x02, Standart.Sto)
                        },
                        { 
                            ("ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND", ""),
                            ("1.0.11.35.0.255", 0x02, Standart.Sto)
                        },
                    };

            /// <summary>
            /// Возвращает строку с кодом OBIS объекта с указанным символом и версией
            /// протокола.
            /// </summary>
            /// <param name="hesSymbol">Символ HES.</param>
            /// <param name="version">Версии протокола.</param>
            /// <returns>Кода OBIS объекта.</returns>
            public static string GetObjectObis(string hesSymbol, string? version = null)
            {
                // A null version is treated as "", so only the version-independent entries can
                // match. The returned OBIS is null when the symbol is not found.
                return GetObject(hesSymbol, version ?? "").obis;
            }

            /// <summary>
            /// Возвращает кортеж с кодом OBIS объекта с указанным именем и версией
            /// протокола (1), атрибутом (2) и свойствами ключа (3).
            /// </summary>
            /// <param name="hesSymbol">Символ HES.</param>
            /// <param name="version">Версия протокола.</param>
            /// <returns>Кортеж (1, 2, 3).</returns>
            public static (string obis, int attr, Standart std) GetObject(string hesSymbol, string version)
            {
                // The match is exact on both parts and there is no fallback. A versioned symbol
                // asked for with "" misses. A plain symbol asked for with "4.0" also misses. A
                // template name that still holds a placeholder, such as "ST_PORT_{PORT}_PROTOCOL",
                // is not a key and misses as well.
                if (!HesObjectInfoDict.ContainsKey((hesSymbol, version)))
                {
                    // On a miss the result is (null, 0, Standart.None). Standart.None appears in
                    // no entry, so it is the reliable sign of a miss. An attribute of 0 is not a
                    // reliable sign, because the PUSH_OBJECTS and LIMITER entries store 0 as a
                    // real value.
                    return default;
                }

                // Reached only after ContainsKey succeeded, so this indexer cannot throw
                // KeyNotFoundException.
                return HesObjectInfoDict[(hesSymbol, version)];
            }
        }

        #endregion

        #region Коды состояния подключения к счетчику
        /// <summary>
        /// Класс содержит описания ключей состояния подключения к счетчику (<see cref="AtMetaKeys.HES_STATE_KEY">HES_STATE_KEY</see>).
        /// </summary>
        public static class AtMetaKey
        {
            /// <summary>
            /// No HesObjectInfoDict row uses this text, so GetObject returns (null, 0,
            /// Standart.None) for it.
            /// </summary>
            public const string HES_STATE_KEY = "HES_STATE_KEY";
        }
        #endregion

        #region Пороговые значения лимитеров
        /// <summary>
        /// Класс содержит описания значений пороговых значений, ключи ST_REGISTER_MONITOR_THRESOLDS, и флагов ST_EVENTS_FILTER_DISCONNECTION ключи с привязкой к лимитерам.
        /// </summary>
        public static class ControlLimiters
        {
            /// <summary>
            /// The upper bound for a power threshold value in the limiter settings.
            /// </summary>
            public const long ThresholdPowerMax = 1000;
            /// <summary>
            /// The upper bound for other limiter threshold values. 255 is the largest value a
            /// single byte can hold.
            /// </summary>
            public const int ThresholdMax = 255;
        }
        #endregion

        #region Символы HES с описанием
        /// <summary>
        /// Each Description string equals the member name. Code that reads the description gets the
        /// same text as ToString().
        /// </summary>
        public enum HesSymbol
        {
            /// <summary>
            /// The numeric value 0 is also the enum default, so an unset HesSymbol reads as
            /// ST_PUSH_MESSAGE_OUTPUT_PORT.
            /// </summary>
            [Description("ST_PUSH_MESSAGE_OUTPUT_PORT")]
            ST_PUSH_MESSAGE_OUTPUT_PORT = 0,
            /// <summary>
            /// Value 1 with description "ST_PUSH_DELIVERY_METHOD". That text is not a
            /// HesObjectInfoDict key, because the rows carry the channel number, as in
            /// "ST_PUSH_1_DELIVERY_METHOD", so passing the description to GetObject misses.
            /// Renumbering the members changes which member a stored number stands for.
            /// </summary>
            [Description("ST_PUSH_DELIVERY_METHOD")]
            ST_PUSH_DELIVERY_METHOD = 1,
        }
        #endregion
    }
}
