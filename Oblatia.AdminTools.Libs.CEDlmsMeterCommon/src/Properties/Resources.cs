/*
 * Exposes localized display text as static read-only string properties, one per resource key. Each
 * getter calls ResourceManager.GetString with a fixed key literal and resourceCulture, and returns
 * the result directly. Nothing is cached in these getters, so every read does a fresh lookup
 * against whatever resourceCulture holds at that moment. The properties share only ResourceManager
 * and resourceCulture, and they can be read in any order. The key literal decides which resource
 * entry is used, not the property name, so editing a literal must be matched by the same change to
 * the resource entry it names.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    
    
    public partial class Resources {

        /// <summary>
        /// Caption key for the emergency tariff number. The eight properties that follow use the
        /// same key prefix with the suffixes Tariff_1 through Tariff_8.
        /// </summary>
        public static string AT_EMERGENCY_TARIFF_NUMBER_CAPTION {
            get {
                // The second argument is the same resourceCulture field in every getter, so all
                // strings in this class are resolved against one shared culture value at the time
                // each property is read.
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tariff_1 to Tariff_8 differ only in the digit at the end of their key. A further tariff
        /// label would need both a new property here and a resource entry whose name matches its
        /// key exactly.
        /// </summary>
        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_1 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_1", resourceCulture);
            }
        }
        
        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_2 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_2", resourceCulture);
            }
        }

        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_3 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_3", resourceCulture);
            }
        }

        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_4 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_4", resourceCulture);
            }
        }
        
        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_5 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_5", resourceCulture);
            }
        }
        
        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_6 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_6", resourceCulture);
            }
        }
        
        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_7 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_7", resourceCulture);
            }
        }
        
        public static string AT_EMERGENCY_TARIFF_NUMBER_Tariff_8 {
            get {
                return ResourceManager.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property, like every other one here, has only a getter. Its text can change only
        /// through the resource data or through resourceCulture, never by assignment.
        /// </summary>
        public static string AT_FIRMWARE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_FIRMWARE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The freeze frame schedule caption and the flag caption below are looked up under two
        /// separate keys, so each can be translated on its own.
        /// </summary>
        public static string AT_FREEZE_FRAME_SCHEDULE_CAPTION {
            get {
                return ResourceManager.GetString("AT_FREEZE_FRAME_SCHEDULE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_FREEZE_FRAME_SCHEDULE_FLAG_CAPTION {
            get {
                return ResourceManager.GetString("AT_FREEZE_FRAME_SCHEDULE_FLAG_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_HF_FIELD_SENSOR_CAPTION {
            get {
                return ResourceManager.GetString("AT_HF_FIELD_SENSOR_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three captions for high voltage device states, MM1, MM2 and synchronization, follow one
        /// after another. Each reads its own key.
        /// </summary>
        public static string AT_HIGH_VOLTAGE_DEVICE_MM1_STATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_HIGH_VOLTAGE_DEVICE_MM1_STATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_HIGH_VOLTAGE_DEVICE_MM2_STATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_HIGH_VOLTAGE_DEVICE_MM2_STATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_HIGH_VOLTAGE_DEVICE_SINCHRONIZATION_STATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_HIGH_VOLTAGE_DEVICE_SINCHRONIZATION_STATE_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts a run of AT_INDICATION_ keys, most of them ending in _PARAMETER_CAPTION.
        /// Each one maps to a single lookup with no shared formatting or composition.
        /// </summary>
        public static string AT_INDICATION_ALL_PARAMETERS_BY_BUTTON_DISPLAY_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_ALL_PARAMETERS_BY_BUTTON_DISPLAY_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The button inactivity time caption is a separate key from the
        /// operation-mode-when-inactive caption further down.
        /// </summary>
        public static string AT_INDICATION_BUTTON_INACTIVITY_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_BUTTON_INACTIVITY_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_DISPLAY_IN_BATTERY_MODE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_DISPLAY_IN_BATTERY_MODE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ENGLISH_LANGUAGE_TURN_ON_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_ENGLISH_LANGUAGE_TURN_ON_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_INDICATOR_BACKLIGHT_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_INDICATOR_BACKLIGHT_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_OPERATION_MODE_WHEN_BUTTON_INACTIVITY_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_OPERATION_MODE_WHEN_BUTTON_INACTIVITY_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts the AT_INDICATION_ORDER_BY_FRAMES_ family. Each key names one frame item,
        /// from AUTO through TERMINAL_COVER_OPENING_COUNTER.
        /// </summary>
        public static string AT_INDICATION_ORDER_BY_FRAMES_AUTO {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_AUTO", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_BILLING_PERIOD_END_TIME {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_BILLING_PERIOD_END_TIME", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_BUTTON {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_BUTTON", resourceCulture);
            }
        }
        
        /// <summary>
        /// Button groups 1 to 4 each get their own key. The plain BUTTON key above is a separate
        /// entry from these numbered ones.
        /// </summary>
        public static string AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_1 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_1", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_2 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_2", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_3 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_3", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_4 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_BUTTON_GROUP_4", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_CASE_OPENING_COUNTER {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_CASE_OPENING_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// COM1 to COM3 each appear twice in this family, once for module state here and once for
        /// communication speed further down. Each of the six has its own key.
        /// </summary>
        public static string AT_INDICATION_ORDER_BY_FRAMES_COMM_MODULE_STATE_PORT_COM1 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_COMM_MODULE_STATE_PORT_COM1", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_COMM_MODULE_STATE_PORT_COM2 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_COMM_MODULE_STATE_PORT_COM2", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_COMM_MODULE_STATE_PORT_COM3 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_COMM_MODULE_STATE_PORT_COM3", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_DEVICE_TIME {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_DEVICE_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Relay frame keys follow: one load relay and three signal relays, each with its own key.
        /// </summary>
        public static string AT_INDICATION_ORDER_BY_FRAMES_DIO_LOADRELAY1 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_DIO_LOADRELAY1", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_DIO_SIGNALRELAY1 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_DIO_SIGNALRELAY1", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_DIO_SIGNALRELAY2 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_DIO_SIGNALRELAY2", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_DIO_SIGNALRELAY3 {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_DIO_SIGNALRELAY3", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_FIRMWARE {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_FIRMWARE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the name of this property is long, and its body performs the same single lookup as
        /// the others.
        /// </summary>
        public static string AT_INDICATION_ORDER_BY_FRAMES_METROLOGICALLY_SIGNIFICANT_PART_VERSION {
            get {
                // The key is written as two string literals joined with +. The joined string is
                // exactly the property name, and only that joined value is passed to GetString.
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_METROLOGICALLY_SIGNIFICANT_PART_VERSION" +
                        "", resourceCulture);
            }
        }
        
        /// <summary>
        /// Port speed captions cover COM1, COM2, COM3 and OPTO, in that order. Each reads its own
        /// key.
        /// </summary>
        public static string AT_INDICATION_ORDER_BY_FRAMES_PORT_COM1_COMM_SPEED {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_PORT_COM1_COMM_SPEED", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_PORT_COM2_COMM_SPEED {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_PORT_COM2_COMM_SPEED", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_PORT_COM3_COMM_SPEED {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_PORT_COM3_COMM_SPEED", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_PORT_OPTO_COMM_SPEED {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_PORT_OPTO_COMM_SPEED", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_ORDER_BY_FRAMES_TERMINAL_COVER_OPENING_COUNTER {
            get {
                return ResourceManager.GetString("AT_INDICATION_ORDER_BY_FRAMES_TERMINAL_COVER_OPENING_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// This returns to the _PARAMETER_CAPTION naming used at the start of the indication keys.
        /// The lookup is the same as in every other getter.
        /// </summary>
        public static string AT_INDICATION_PHASE_SEQUENCE_ERROR_INDICATOR_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_PHASE_SEQUENCE_ERROR_INDICATOR_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_POWER_QUALITY_INDICATOR_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_POWER_QUALITY_INDICATOR_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The autoscroll and buttonscroll enable captions are two independent keys with matching
        /// shapes.
        /// </summary>
        public static string AT_INDICATION_SPODES_AUTOSCROLL_ENABLE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_SPODES_AUTOSCROLL_ENABLE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_SPODES_BUTTONSCROLL_ENABLE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_SPODES_BUTTONSCROLL_ENABLE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_SYNCHRONIZATION_TIME_FROM_BUTTON_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_SYNCHRONIZATION_TIME_FROM_BUTTON_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_TIME_IN_AUTOSCROLL_MODE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_TIME_IN_AUTOSCROLL_MODE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INDICATION_TIME_WITHOUT_POWER_MODE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATION_TIME_WITHOUT_POWER_MODE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The indicator device password caption is only looked up here. Its text comes from the
        /// resource data like every other value.
        /// </summary>
        public static string AT_INDICATOR_DEVICE_PASSWORD_CAPTION {
            get {
                return ResourceManager.GetString("AT_INDICATOR_DEVICE_PASSWORD_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts three AT_INITIATIVE_ keys that do not follow the _CAPTION suffix convention
        /// used by most of the surrounding properties.
        /// </summary>
        public static string AT_INITIATIVE_DELIVERY_PUSH_SETTING {
            get {
                return ResourceManager.GetString("AT_INITIATIVE_DELIVERY_PUSH_SETTING", resourceCulture);
            }
        }
        
        public static string AT_INITIATIVE_OUTPUT_MESSAGES {
            get {
                return ResourceManager.GetString("AT_INITIATIVE_OUTPUT_MESSAGES", resourceCulture);
            }
        }
        
        public static string AT_INITIATIVE_TRANSMISSION_REPETITIONS {
            get {
                return ResourceManager.GetString("AT_INITIATIVE_TRANSMISSION_REPETITIONS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The instantaneous power limit exceeded text is looked up the same way as the captions
        /// around it.
        /// </summary>
        public static string AT_INSTANTANEOUS_POWER_LIMIT_EXCEEDED {
            get {
                return ResourceManager.GetString("AT_INSTANTANEOUS_POWER_LIMIT_EXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The integration interval network caption and the AT_INTEGRATION_INTERVALS key below are
        /// separate entries with separate text.
        /// </summary>
        public static string AT_INTEGRATION_INTERVAL_NETWORK_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTEGRATION_INTERVAL_NETWORK_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INTEGRATION_INTERVALS {
            get {
                return ResourceManager.GetString("AT_INTEGRATION_INTERVALS", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts the AT_INTERFACES_ captions, which cover profile, speed, address, two HDLC
        /// timeouts, protocol and a TCP timeout.
        /// </summary>
        public static string AT_INTERFACES_ACTIVE_COM_PROFILE_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_ACTIVE_COM_PROFILE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_COMM_SPEED_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_COMM_SPEED_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_DLMS_ADDRESS_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_DLMS_ADDRESS_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_HDLC_INTERCHARACTER_TIMEOUT_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_HDLC_INTERCHARACTER_TIMEOUT_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_HDLC_TIMEOUT_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_HDLC_TIMEOUT_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Seven page titles follow: Bluetooth, COM1 to COM3, GSM, OPTO and USB. Their key suffixes
        /// mix upper and lower case, and each must match its resource entry exactly as written.
        /// </summary>
        public static string AT_INTERFACES_PAGE_Bluetooth {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_Bluetooth", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PAGE_COM1 {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_COM1", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PAGE_COM2 {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_COM2", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PAGE_COM3 {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_COM3", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PAGE_GSM {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_GSM", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PAGE_OPTO {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_OPTO", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PAGE_USB {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PAGE_USB", resourceCulture);
            }
        }
        
        public static string AT_INTERFACES_PROTOCOL_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_PROTOCOL_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal here must stay identical to the resource entry name, character for
        /// character, or the lookup will not find it.
        /// </summary>
        public static string AT_INTERFACES_TCP_UPD_TIMEOUT_CAPTION {
            get {
                return ResourceManager.GetString("AT_INTERFACES_TCP_UPD_TIMEOUT_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The interval maximum active power node text ends in _NODE rather than _CAPTION. This is
        /// only a naming difference, and the lookup is the same.
        /// </summary>
        public static string AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE {
            get {
                return ResourceManager.GetString("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts a run of captions for "last" timestamps: calibration, configuration,
        /// interruptions, software change, tariff schedule activation and time set.
        /// </summary>
        public static string AT_LAST_CALIBRATION_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_CALIBRATION_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_CONFIG_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_CONFIG_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three captions share the LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_ prefix, for duration, end
        /// date and start date. The key just below, without MORE_10HOURS, is a different entry.
        /// </summary>
        public static string AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_DURATION_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_DURATION_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_END_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_END_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_START_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_START_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_INTERRUPT_VOLTAGE_START_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_INTERRUPT_VOLTAGE_START_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_SOFTWARE_CHANGE_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_SOFTWARE_CHANGE_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LAST_TIME_SET_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_LAST_TIME_SET_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts the AT_LIB_ keys, most of which carry the AT_LIB_NODE_ prefix. Each is again
        /// a single direct lookup.
        /// </summary>
        public static string AT_LIB_JOURNALS {
            get {
                return ResourceManager.GetString("AT_LIB_JOURNALS", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_COMMANDS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_COMMANDS", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_CONFIGURATION {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CONFIGURATION", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_CURRENT {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CURRENT", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_CURRENT_RELAY_STATE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_CURRENT_RELAY_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// DATA is a parent key, and INSTANT_GROUP, INTEGRAL, INTERVAL and OTHER extend it by
        /// suffix. Each variant is still resolved independently.
        /// </summary>
        public static string AT_LIB_NODE_DATA {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATA_INSTANT_GROUP {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_INSTANT_GROUP", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATA_INTEGRAL {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_INTEGRAL", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATA_INTERVAL {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_INTERVAL", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATA_OTHER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AT_LIB_NODE_DATA_OTHER_ subkeys follow, and each reads its own entry.
        /// </summary>
        public static string AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property name is the longest in the class, which is why its key below is split
        /// across two lines.
        /// </summary>
        public static string AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE {
            get {
                // The two literals joined by + form the full key, equal to the property name.
                // Changing either part changes the key that is looked up.
                return ResourceManager.GetString("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE" +
                        "_AVERAGING_INTERVAL_NODE", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_DATE_TIME {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DATE_TIME", resourceCulture);
            }
        }

        /// <summary>
        /// The display-by-frames key and the three display-by-groups keys each have an entry of
        /// their own.
        /// </summary>
        public static string AT_LIB_NODE_DISPLAY_BY_FRAMES {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DISPLAY_BY_FRAMES", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_DISPLAY_BY_GROUPS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DISPLAY_BY_GROUPS", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_DISPLAY_BY_GROUPS_IN_AUTO_MODE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DISPLAY_BY_GROUPS_IN_AUTO_MODE", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_DISPLAY_BY_GROUPS_IN_BUTTON_MODE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_DISPLAY_BY_GROUPS_IN_BUTTON_MODE", resourceCulture);
            }
        }

        /// <summary>
        /// The end-of-day and end-of-month keys are separate entries.
        /// </summary>
        public static string AT_LIB_NODE_END_OF_DAY {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_END_OF_DAY", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_END_OF_MONTH {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_END_OF_MONTH", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_EVENT_RELAY_RESPONCE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_EVENT_RELAY_RESPONCE", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INDICATION_ORDER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INDICATION_ORDER", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INDICATION_OTHER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INDICATION_OTHER", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INFORMATION {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INFORMATION", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INFORMATION_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INFORMATION_PAGE", resourceCulture);
            }
        }

        /// <summary>
        /// The unnumbered INITIATIVE_MESSAGES key is distinct from the numbered _1 to _3 keys that
        /// follow. All four are looked up independently.
        /// </summary>
        public static string AT_LIB_NODE_INITIATIVE_MESSAGES {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INITIATIVE_MESSAGES_1 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES_1", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INITIATIVE_MESSAGES_2 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES_2", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INITIATIVE_MESSAGES_3 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES_3", resourceCulture);
            }
        }

        /// <summary>
        /// The initiative output filter title is another single direct lookup.
        /// </summary>
        public static string AT_LIB_NODE_INITIATIVE_OUTPUT_FILTER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INITIATIVE_OUTPUT_FILTER", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_INTERFACES {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_INTERFACES", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_LIMITS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_LIMITS", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_LOAD_MANAGEMENT {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_LOAD_MANAGEMENT", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_MAIN_FUNCTIONS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_MAIN_FUNCTIONS", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_OTHER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_OTHER", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_PARAMETERS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_PARAMETERS", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_PASSWORDS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_PASSWORDS", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_PROFILE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_PROFILE", resourceCulture);
            }
        }

        /// <summary>
        /// RELAY_AND_TELEMETRY and its _GENERAL variant are two entries. The relay load key and
        /// signal keys 1 to 4 follow.
        /// </summary>
        public static string AT_LIB_NODE_RELAY_AND_TELEMETRY {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_AND_TELEMETRY", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_RELAY_LOAD {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_LOAD", resourceCulture);
            }
        }

        /// <summary>
        /// Signal relays 1 to 4 differ only in the final digit of their key.
        /// </summary>
        public static string AT_LIB_NODE_RELAY_SIGNAL_1 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_SIGNAL_1", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_RELAY_SIGNAL_2 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_SIGNAL_2", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_RELAY_SIGNAL_3 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_SIGNAL_3", resourceCulture);
            }
        }

        public static string AT_LIB_NODE_RELAY_SIGNAL_4 {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_RELAY_SIGNAL_4", resourceCulture);
            }
        }

        /// <summary>
        /// The security settings title reads its own key like the rest.
        /// </summary>
        public static string AT_LIB_NODE_SECURITY_SETTINGS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_SECURITY_SETTINGS", resourceCulture);
            }
        }

        /// <summary>
        /// Special days is the last accessor in this class. It follows the same pattern of one key
        /// literal and the shared resourceCulture.
        /// </summary>
        public static string AT_LIB_NODE_SPECIAL_DAYS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_SPECIAL_DAYS", resourceCulture);
            }
        }
    }
}
