/*
 * Shared string constants for meter parameters. They cover the attribute key read by
 * CommonMethods.GetParameterKey, protocol version labels, HES symbol names, device model names,
 * and labels that pair a model with a version. A list of three-phase models is also kept here. All
 * values except that list are compile-time constants, so callers compile them in.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

public static class Constants
{
    public static class AtMetaKey
    {
        /// <summary>
        /// The key value equals the constant's own name, and GetParameterKey matches attributes
        /// against it by exact string comparison.
        /// </summary>
        public const string HES_STATE_KEY = "HES_STATE_KEY";
    }

    public static class Versions
    {
        /// <summary>
        /// The version labels reappear inside the parentheses of the DeviceVersions strings, but
        /// those strings are written out literally rather than built from these constants.
        /// </summary>
        public const string SPODESv2 = "SPODES v2";
        public const string SPODESv4 = "SPODES v4";
        public const string SMPMv1 = "SMPM v1";
    }

    public static class HesSymbols
    {
        //Push schedule
        public const string ST_PUSH_MESSAGE_OUTPUT_PORT = "ST_PUSH_MESSAGE_OUTPUT_PORT";
        public const string ST_PUSH_DELIVERY_METHOD = "ST_PUSH_DELIVERY_METHOD";
        public const string ST_PUSH_EVENT_SOURCE = "ST_PUSH_EVENT_SOURCE";
        public const string ST_PUSH_CLIENT_NAME = "ST_PUSH_CLIENT_NAME";
        public const string ST_PUSH_REPETITION_DELAY = "ST_PUSH_REPETITION_DELAY";
        public const string ST_PUSH_MESSAGE_TRANSMISSION_TIME = "ST_PUSH_MESSAGE_TRANSMISSION_TIME";
        public const string ST_PUSH_TRANSMISSION_REPETITIONS_NUMBER = "ST_PUSH_TRANSMISSION_REPETITIONS_NUMBER";
        public const string ST_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL = "ST_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL";

        //Security settings
        public const string ST_ACCESS_PASSWORD_LEVEL_READER = "ST_ACCESS_PASSWORD_LEVEL_READER";
        public const string ST_AUTHENTICATION_KEY = "ST_AUTHENTICATION_KEY";
        public const string ST_ENCRYPTION_KEY = "ST_ENCRYPTION_KEY";
        public const string ST_MASTER_KEY = "ST_MASTER_KEY";
        public const string ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR = "ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR";
        public const string ST_CONFIGURATOR_SECURITY_LEVEL = "ST_CONFIGURATOR_SECURITY_LEVEL";
        public const string ST_HIGH_GMAC_LEVEL_SECURITY_POLICY = "ST_HIGH_GMAC_LEVEL_SECURITY_POLICY";
        public const string ST_ACTIVE_COM_PROFILE = "ST_ACTIVE_COM_PROFILE";

        //Comm ports
        public const string ST_PORT___PROTOCOL = "ST_PORT_{PORT}_PROTOCOL";

        /// <summary>
        /// These port symbols keep a literal {PORT} token in the middle. No substitution happens in
        /// this class, so whoever uses them must replace the token to get a concrete name, e.g.
        /// ST_PORT_{PORT}_ADDRESS becomes ST_PORT_1_ADDRESS for port 1.
        /// </summary>
        public const string ST_PORT___ADDRESS = "ST_PORT_{PORT}_ADDRESS";
        public const string ST_PORT___COMM_SPEED = "ST_PORT_{PORT}_COMM_SPEED";
        public const string ST_PORT___HDLC_INACTIVITY_TIMEOUT = "ST_PORT_{PORT}_HDLC_INACTIVITY_TIMEOUT";
        public const string ST_PORT___HDLC_INTERCHARACTER_TIMEOUT = "ST_PORT_{PORT}_HDLC_INTERCHARACTER_TIMEOUT";
        public const string ST_PORT___TCP_UDP_INACTIVITY_TIMEOUT = "ST_PORT_{PORT}_TCP_UDP_INACTIVITY_TIMEOUT";
        public const string ST_DISPLAY_CONDITION_CLOCK_BY_GPS = "ST_DISPLAY_CONDITION_CLOCK_BY_GPS";
        public const string ST_MASTER_METER = "ST_MASTER_METER";
        public const string ST_SPODES_SPECIFICATION_VERSION = "ST_SPODES_SPECIFICATION_VERSION";
        /// <summary>
        /// Unlike the other HES symbols, this one carries a FUNC_ prefix rather than ST_.
        /// </summary>
        public const string FUNC_GET_AVAILABLE_PORTS = "FUNC_GET_AVAILABLE_PORTS";
    }

    public static class Devices
    {
        public const string CE207 = "CE207";
        public const string CE307 = "CE307";
        public const string CE208 = "CE208";
        public const string CE308 = "CE308";
        public const string CE210 = "CE210";
        public const string CE310 = "CE310";
        public const string CE401 = "CE401";
    }

    public static class DeviceVersions
    {
        /// <summary>
        /// Each label is the model name followed by its version in parentheses. Only CE207, CE307,
        /// CE208 and CE308 have a SPODES v2 entry, CE210, CE310 and CE401 appear only with v4, and
        /// CE207 alone has an SMPM v1 entry.
        /// </summary>
        public const string CE207v2 = "CE207 (SPODES v2)";
        public const string CE207v4 = "CE207 (SPODES v4)";
        public const string CE307v2 = "CE307 (SPODES v2)";
        public const string CE307v4 = "CE307 (SPODES v4)";
        public const string CE208v2 = "CE208 (SPODES v2)";
        public const string CE208v4 = "CE208 (SPODES v4)";
        public const string CE308v2 = "CE308 (SPODES v2)";
        public const string CE308v4 = "CE308 (SPODES v4)";
        public const string CE210v4 = "CE210 (SPODES v4)";
        public const string CE310v4 = "CE310 (SPODES v4)";
        public const string CE401v4 = "CE401 (SPODES v4)";
        public const string CE207Smpm = "CE207 (SMPM v1)";
    }

    /// <summary>
    /// Holds four model names as literal strings rather than referencing the Devices constants, so
    /// renaming a Devices value does not update this list.
    /// </summary>
    public static string[] MetersPhase3 = { "CE307", "CE308", "CE401", "CE310" };
}
