namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {
        
        public static string PHT_WAI_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_WAI_PHASE_B", resourceCulture);
            }
        }

        public static string PHT_WAI_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_WAI_PHASE_C", resourceCulture);
            }
        }

        public static string PHT_WAI_short {
            get {
                return ResourceManager.GetString("PHT_WAI.short", resourceCulture);
            }
        }

        public static string PHT_WAI_T0 {
            get {
                return ResourceManager.GetString("PHT_WAI_T0", resourceCulture);
            }
        }

        public static string PHT_WAI_T1 {
            get {
                return ResourceManager.GetString("PHT_WAI_T1", resourceCulture);
            }
        }

        public static string PHT_WAI_T2 {
            get {
                return ResourceManager.GetString("PHT_WAI_T2", resourceCulture);
            }
        }

        public static string PHT_WAI_T3 {
            get {
                return ResourceManager.GetString("PHT_WAI_T3", resourceCulture);
            }
        }

        public static string PHT_WAI_T4 {
            get {
                return ResourceManager.GetString("PHT_WAI_T4", resourceCulture);
            }
        }

        public static string PHT_WAI_T5 {
            get {
                return ResourceManager.GetString("PHT_WAI_T5", resourceCulture);
            }
        }

        public static string PHT_WAI_T6 {
            get {
                return ResourceManager.GetString("PHT_WAI_T6", resourceCulture);
            }
        }

        public static string PHT_WAI_T7 {
            get {
                return ResourceManager.GetString("PHT_WAI_T7", resourceCulture);
            }
        }

        public static string PHT_WAI_T8 {
            get {
                return ResourceManager.GetString("PHT_WAI_T8", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T0 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T0", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T1 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T1", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T2 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T2", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T3 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T3", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T4 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T4", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T5 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T5", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T6 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T6", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T7 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T7", resourceCulture);
            }
        }

        public static string PHT_WAIprev_T8 {
            get {
                return ResourceManager.GetString("PHT_WAIprev_T8", resourceCulture);
            }
        }

        public static string PHT_WAsum_T0 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T0", resourceCulture);
            }
        }

        public static string PHT_WAsum_T1 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T1", resourceCulture);
            }
        }

        public static string PHT_WAsum_T2 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T2", resourceCulture);
            }
        }

        public static string PHT_WAsum_T3 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T3", resourceCulture);
            }
        }

        public static string PHT_WAsum_T4 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T4", resourceCulture);
            }
        }

        public static string PHT_WAsum_T5 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T5", resourceCulture);
            }
        }

        public static string PHT_WAsum_T6 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T6", resourceCulture);
            }
        }

        public static string PHT_WAsum_T7 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T7", resourceCulture);
            }
        }

        public static string PHT_WAsum_T8 {
            get {
                return ResourceManager.GetString("PHT_WAsum_T8", resourceCulture);
            }
        }

        public static string PHT_WE {
            get {
                return ResourceManager.GetString("PHT_WE", resourceCulture);
            }
        }
        
        public static string PHT_WE_short {
            get {
                return ResourceManager.GetString("PHT_WE.short", resourceCulture);
            }
        }

        public static string PHT_WI {
            get {
                return ResourceManager.GetString("PHT_WI", resourceCulture);
            }
        }
        
        public static string PHT_WI_short {
            get {
                return ResourceManager.GetString("PHT_WI.short", resourceCulture);
            }
        }

        public static string PHT_WlPwrLn {
            get {
                return ResourceManager.GetString("PHT_WlPwrLn", resourceCulture);
            }
        }

        public static string PHT_WlPwrLn_T0 {
            get {
                return ResourceManager.GetString("PHT_WlPwrLn_T0", resourceCulture);
            }
        }

        public static string PHT_WlTr {
            get {
                return ResourceManager.GetString("PHT_WlTr", resourceCulture);
            }
        }

        public static string PHT_WlTr_T0 {
            get {
                return ResourceManager.GetString("PHT_WlTr_T0", resourceCulture);
            }
        }

        public static string PHT_WRE {
            get {
                return ResourceManager.GetString("PHT_WRE", resourceCulture);
            }
        }

        public static string PHT_WRE_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_WRE_PHASE_A", resourceCulture);
            }
        }

        public static string PHT_WRE_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_WRE_PHASE_B", resourceCulture);
            }
        }

        public static string PHT_WRE_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_WRE_PHASE_C", resourceCulture);
            }
        }
        
        public static string PHT_WRE_QIII {
            get {
                return ResourceManager.GetString("PHT_WRE_QIII", resourceCulture);
            }
        }
        
        public static string PHT_WRE_QIII_short {
            get {
                return ResourceManager.GetString("PHT_WRE_QIII.short", resourceCulture);
            }
        }

        public static string PHT_WRE_QIV {
            get {
                return ResourceManager.GetString("PHT_WRE_QIV", resourceCulture);
            }
        }
        
        public static string PHT_WRE_QIV_short {
            get {
                return ResourceManager.GetString("PHT_WRE_QIV.short", resourceCulture);
            }
        }
        
        public static string PHT_WRE_short {
            get {
                return ResourceManager.GetString("PHT_WRE.short", resourceCulture);
            }
        }

        public static string PHT_WRE_T0 {
            get {
                return ResourceManager.GetString("PHT_WRE_T0", resourceCulture);
            }
        }
        
        public static string PHT_WRE_T1 {
            get {
                return ResourceManager.GetString("PHT_WRE_T1", resourceCulture);
            }
        }

        public static string PHT_WRE_T2 {
            get {
                return ResourceManager.GetString("PHT_WRE_T2", resourceCulture);
            }
        }

        public static string PHT_WRE_T3 {
            get {
                return ResourceManager.GetString("PHT_WRE_T3", resourceCulture);
            }
        }

        public static string PHT_WRE_T4 {
            get {
                return ResourceManager.GetString("PHT_WRE_T4", resourceCulture);
            }
        }

        public static string PHT_WRE_T5 {
            get {
                return ResourceManager.GetString("PHT_WRE_T5", resourceCulture);
            }
        }

        public static string PHT_WRE_T6 {
            get {
                return ResourceManager.GetString("PHT_WRE_T6", resourceCulture);
            }
        }

        public static string PHT_WRE_T7 {
            get {
                return ResourceManager.GetString("PHT_WRE_T7", resourceCulture);
            }
        }

        public static string PHT_WRE_T8 {
            get {
                return ResourceManager.GetString("PHT_WRE_T8", resourceCulture);
            }
        }

        public static string PHT_WREprev_T0 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T0", resourceCulture);
            }
        }

        public static string PHT_WREprev_T1 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T1", resourceCulture);
            }
        }

        public static string PHT_WREprev_T2 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T2", resourceCulture);
            }
        }

        public static string PHT_WREprev_T3 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T3", resourceCulture);
            }
        }

        public static string PHT_WREprev_T4 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T4", resourceCulture);
            }
        }

        public static string PHT_WREprev_T5 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T5", resourceCulture);
            }
        }

        public static string PHT_WREprev_T6 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T6", resourceCulture);
            }
        }

        public static string PHT_WREprev_T7 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T7", resourceCulture);
            }
        }

        public static string PHT_WREprev_T8 {
            get {
                return ResourceManager.GetString("PHT_WREprev_T8", resourceCulture);
            }
        }

        public static string PHT_WRI {
            get {
                return ResourceManager.GetString("PHT_WRI", resourceCulture);
            }
        }

        public static string PHT_WRI_PHASE_A {
            get {
                return ResourceManager.GetString("PHT_WRI_PHASE_A", resourceCulture);
            }
        }

        public static string PHT_WRI_PHASE_B {
            get {
                return ResourceManager.GetString("PHT_WRI_PHASE_B", resourceCulture);
            }
        }

        public static string PHT_WRI_PHASE_C {
            get {
                return ResourceManager.GetString("PHT_WRI_PHASE_C", resourceCulture);
            }
        }
        
        public static string PHT_WRI_QI {
            get {
                return ResourceManager.GetString("PHT_WRI_QI", resourceCulture);
            }
        }
        
        public static string PHT_WRI_QI_short {
            get {
                return ResourceManager.GetString("PHT_WRI_QI.short", resourceCulture);
            }
        }
        
        public static string PHT_WRI_QII {
            get {
                return ResourceManager.GetString("PHT_WRI_QII", resourceCulture);
            }
        }
        
        public static string PHT_WRI_QII_short {
            get {
                return ResourceManager.GetString("PHT_WRI_QII.short", resourceCulture);
            }
        }
        
        public static string PHT_WRI_short {
            get {
                return ResourceManager.GetString("PHT_WRI.short", resourceCulture);
            }
        }

        public static string PHT_WRI_T0 {
            get {
                return ResourceManager.GetString("PHT_WRI_T0", resourceCulture);
            }
        }

        public static string PHT_WRI_T1 {
            get {
                return ResourceManager.GetString("PHT_WRI_T1", resourceCulture);
            }
        }

        public static string PHT_WRI_T2 {
            get {
                return ResourceManager.GetString("PHT_WRI_T2", resourceCulture);
            }
        }

        public static string PHT_WRI_T3 {
            get {
                return ResourceManager.GetString("PHT_WRI_T3", resourceCulture);
            }
        }

        public static string PHT_WRI_T4 {
            get {
                return ResourceManager.GetString("PHT_WRI_T4", resourceCulture);
            }
        }

        public static string PHT_WRI_T5 {
            get {
                return ResourceManager.GetString("PHT_WRI_T5", resourceCulture);
            }
        }

        public static string PHT_WRI_T6 {
            get {
                return ResourceManager.GetString("PHT_WRI_T6", resourceCulture);
            }
        }

        public static string PHT_WRI_T7 {
            get {
                return ResourceManager.GetString("PHT_WRI_T7", resourceCulture);
            }
        }

        public static string PHT_WRI_T8 {
            get {
                return ResourceManager.GetString("PHT_WRI_T8", resourceCulture);
            }
        }
        
        public static string PHT_WRIprev_T0 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T0", resourceCulture);
            }
        }
        
        public static string PHT_WRIprev_T1 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T1", resourceCulture);
            }
        }

        public static string PHT_WRIprev_T2 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T2", resourceCulture);
            }
        }

        public static string PHT_WRIprev_T3 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T3", resourceCulture);
            }
        }

        public static string PHT_WRIprev_T4 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T4", resourceCulture);
            }
        }

        public static string PHT_WRIprev_T5 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T5", resourceCulture);
            }
        }

        public static string PHT_WRIprev_T6 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T6", resourceCulture);
            }
        }

        public static string PHT_WRIprev_T7 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T7", resourceCulture);
            }
        }
        
        public static string PHT_WRIprev_T8 {
            get {
                return ResourceManager.GetString("PHT_WRIprev_T8", resourceCulture);
            }
        }

        public static string PhysType {
            get {
                return ResourceManager.GetString("PhysType", resourceCulture);
            }
        }

        public static string PORT_COM1 {
            get {
                return ResourceManager.GetString("PORT_COM1", resourceCulture);
            }
        }

        public static string PORT_COM2 {
            get {
                return ResourceManager.GetString("PORT_COM2", resourceCulture);
            }
        }

        public static string PORT_COM3 {
            get {
                return ResourceManager.GetString("PORT_COM3", resourceCulture);
            }
        }

        public static string PORT_ForOtherCommPorts {
            get {
                return ResourceManager.GetString("PORT_ForOtherCommPorts", resourceCulture);
            }
        }

        public static string PORT_InternalReason {
            get {
                return ResourceManager.GetString("PORT_InternalReason", resourceCulture);
            }
        }

        public static string PORT_MeteringDeviceButtons {
            get {
                return ResourceManager.GetString("PORT_MeteringDeviceButtons", resourceCulture);
            }
        }

        public static string PORT_NotDefined {
            get {
                return ResourceManager.GetString("PORT_NotDefined", resourceCulture);
            }
        }

        public static string PORT_OPTO {
            get {
                return ResourceManager.GetString("PORT_OPTO", resourceCulture);
            }
        }

        public static string PORT_P1_USB {
            get {
                return ResourceManager.GetString("PORT_P1_USB", resourceCulture);
            }
        }

        public static string PORT_P2_GSM {
            get {
                return ResourceManager.GetString("PORT_P2_GSM", resourceCulture);
            }
        }

        public static string PORT_P3_Bluetooth {
            get {
                return ResourceManager.GetString("PORT_P3_Bluetooth", resourceCulture);
            }
        }

        public static string PortName {
            get {
                return ResourceManager.GetString("PortName", resourceCulture);
            }
        }

        public static string POWER_ON_INTEGRATION_INTERVAL_MaxValue {
            get {
                return ResourceManager.GetString("POWER_ON_INTEGRATION_INTERVAL_MaxValue", resourceCulture);
            }
        }

        public static string POWER_ON_INTEGRATION_INTERVAL_MinValue {
            get {
                return ResourceManager.GetString("POWER_ON_INTEGRATION_INTERVAL_MinValue", resourceCulture);
            }
        }

        public static string POWER_ON_INTEGRATION_INTERVAL_Name {
            get {
                return ResourceManager.GetString("POWER_ON_INTEGRATION_INTERVAL_Name", resourceCulture);
            }
        }

        public static string PowerOnIntegrationInterval {
            get {
                return ResourceManager.GetString("PowerOnIntegrationInterval", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_avg {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_avg", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_cos {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_cos", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_F {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_F", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_fromEnergy {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_fromEnergy", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_I {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_I", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_L0 {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_L0", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_L1 {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_L1", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_L2 {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_L2", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_L3 {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_L3", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_max {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_max", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_min {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_min", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_P {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_P", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Pe {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Pe", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Pi {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Pi", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Q {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Q", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Qe {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Qe", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Qi {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Qi", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_rms {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_rms", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_S {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_S", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Se {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Se", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Si {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Si", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_U {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_U", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Wae {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Wae", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Wai {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Wai", resourceCulture);
            }
        }
        
        public static string PROFILE_CONFIGURATION_We {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_We", resourceCulture);
            }
        }
        
        public static string PROFILE_CONFIGURATION_Wi {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Wi", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Wre {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Wre", resourceCulture);
            }
        }

        public static string PROFILE_CONFIGURATION_Wri {
            get {
                return ResourceManager.GetString("PROFILE_CONFIGURATION_Wri", resourceCulture);
            }
        }

        public static string Property {
            get {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }
        
        public static string PROTO_CE_A {
            get {
                return ResourceManager.GetString("PROTO_CE_A", resourceCulture);
            }
        }
        
        public static string PROTO_DLMS {
            get {
                return ResourceManager.GetString("PROTO_DLMS", resourceCulture);
            }
        }

        public static string PROTO_HTTP_REST {
            get {
                return ResourceManager.GetString("PROTO_HTTP_REST", resourceCulture);
            }
        }

        public static string PROTO_IEC60870 {
            get {
                return ResourceManager.GetString("PROTO_IEC60870", resourceCulture);
            }
        }
        
        public static string PROTO_MAP_CE_A {
            get {
                return ResourceManager.GetString("PROTO_MAP_CE_A", resourceCulture);
            }
        }

        public static string PROTO_MAP_SMP_M_CE207_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SMP_M_CE207_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SMP_M_CE307_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SMP_M_CE307_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SMP_M_NERO_CE207_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SMP_M_NERO_CE207_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SMP_M_NERO_CE307_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SMP_M_NERO_CE307_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SMP_M_NERO_CE510_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SMP_M_NERO_CE510_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SNMP_MKSP_1EE_V0 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SNMP_MKSP_1EE_V0", resourceCulture);
            }
        }

        public static string PROTO_MAP_SPODES_CE207_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SPODES_CE207_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SPODES_CE208_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SPODES_CE208_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SPODES_CE307_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SPODES_CE307_V1", resourceCulture);
            }
        }

        public static string PROTO_MAP_SPODES_CE308_V1 {
            get {
                return ResourceManager.GetString("PROTO_MAP_SPODES_CE308_V1", resourceCulture);
            }
        }

        public static string PROTO_MQTT {
            get {
                return ResourceManager.GetString("PROTO_MQTT", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_AGENT_IPADDRESS {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_AGENT_IPADDRESS", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_AGENT_IPPORT {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_AGENT_IPPORT", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_AUTH_PASSPHRASE {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_AUTH_PASSPHRASE", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_AUTH_TYPE {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_AUTH_TYPE", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_COMMUNITY {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_COMMUNITY", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_PRIV_PASSPHRASE {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_PRIV_PASSPHRASE", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_PRIV_TYPE {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_PRIV_TYPE", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_SNMP_VERSION {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_SNMP_VERSION", resourceCulture);
            }
        }

        public static string PROTO_OPTION_SNMP_USERNAME {
            get {
                return ResourceManager.GetString("PROTO_OPTION_SNMP_USERNAME", resourceCulture);
            }
        }
        
        public static string PROTO_SMP_M {
            get {
                return ResourceManager.GetString("PROTO_SMP_M", resourceCulture);
            }
        }

        public static string PROTO_SMP_M_NERO {
            get {
                return ResourceManager.GetString("PROTO_SMP_M_NERO", resourceCulture);
            }
        }

        public static string PROTO_SNMP {
            get {
                return ResourceManager.GetString("PROTO_SNMP", resourceCulture);
            }
        }
        
        public static string PROTO_SPODES {
            get {
                return ResourceManager.GetString("PROTO_SPODES", resourceCulture);
            }
        }

        public static string PS_IMPORTED {
            get {
                return ResourceManager.GetString("PS_IMPORTED", resourceCulture);
            }
        }

        public static string PS_MANUAL {
            get {
                return ResourceManager.GetString("PS_MANUAL", resourceCulture);
            }
        }

        public static string PS_PNP {
            get {
                return ResourceManager.GetString("PS_PNP", resourceCulture);
            }
        }

        public static string PseudoTagCategoryCaption {
            get {
                return ResourceManager.GetString("PseudoTagCategoryCaption", resourceCulture);
            }
        }

        public static string PT_CURRENT {
            get {
                return ResourceManager.GetString("PT_CURRENT", resourceCulture);
            }
        }

        public static string PT_DAY {
            get {
                return ResourceManager.GetString("PT_DAY", resourceCulture);
            }
        }

        public static string PT_HOUR {
            get {
                return ResourceManager.GetString("PT_HOUR", resourceCulture);
            }
        }

        public static string PT_MINUTE {
            get {
                return ResourceManager.GetString("PT_MINUTE", resourceCulture);
            }
        }

        public static string PT_MONTH {
            get {
                return ResourceManager.GetString("PT_MONTH", resourceCulture);
            }
        }

        public static string PT_SECOND {
            get {
                return ResourceManager.GetString("PT_SECOND", resourceCulture);
            }
        }

        public static string PT_YEAR {
            get {
                return ResourceManager.GetString("PT_YEAR", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_DeviceType {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_DeviceType", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_EnergyEnterruptDuration {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_EnergyEnterruptDuration", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_EnergyEnterruptEnd {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_EnergyEnterruptEnd", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_EnergyEnterruptStart {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_EnergyEnterruptStart", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_EventSource {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_EventSource", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_LastLogEntryDetails {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_LastLogEntryDetails", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_ObjectList {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_ObjectList", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_ObjectLogicalName {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_ObjectLogicalName", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_OutputCurrentStatus {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_OutputCurrentStatus", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_OutputFilter {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_OutputFilter", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_SerialNumber {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_SerialNumber", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_Wae {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_Wae", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_WaeScalerUnit {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_WaeScalerUnit", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_Wai {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_Wai", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_WaiScalerUnit {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_WaiScalerUnit", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_Wre {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_Wre", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_WreScalerUnit {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_WreScalerUnit", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_Wri {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_Wri", resourceCulture);
            }
        }

        public static string PUSH_OBJECTS_WriScalerUnit {
            get {
                return ResourceManager.GetString("PUSH_OBJECTS_WriScalerUnit", resourceCulture);
            }
        }

        public static string QUALITY_INDICATOR_Autonomous {
            get {
                return ResourceManager.GetString("QUALITY_INDICATOR_Autonomous", resourceCulture);
            }
        }

        public static string QUALITY_INDICATOR_Differential {
            get {
                return ResourceManager.GetString("QUALITY_INDICATOR_Differential", resourceCulture);
            }
        }
    }
}
