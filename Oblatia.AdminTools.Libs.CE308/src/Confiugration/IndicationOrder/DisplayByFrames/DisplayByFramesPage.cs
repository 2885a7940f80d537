/*
 * Shows and exchanges a frame-by-frame indication setup as two editable tables: one for the
 * automatic list and one for the manual list, which is exchanged under the BUTTON state symbol.
 * Each row pairs an object with a sign. The constructor receives one Parameter per object and
 * mode, puts a version-dependent subset into the two groups and stores every argument in a field.
 * Exchange handles the AUTO symbol first and then the BUTTON symbol. ByFramesExchange finds a
 * mode's fields by reflection and either reads the device's list of enum names into the sign
 * column or writes the signed objects back as a JSON string array. SetState then marks every
 * parameter of that mode Success or Failed and logs any failure text.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Reflection;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.IndicationOrder.DisplayByFrames
{

    /// <summary>
    /// Представление страницы кадровая индикация (ОБЩАЯ СТРУКТУРА)
    /// </summary>
    [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_PAGE))]
    [AtNode(nameof(LibKeys.AT_LIB_NODE_CONFIGURATION) + "/" + nameof(LibKeys.AT_LIB_NODE_INDICATION_ORDER) + "/" + nameof(LibKeys.AT_LIB_NODE_DISPLAY_BY_FRAMES), NodesTypes.SetupConfigVc)]
    public class DisplayByFramesPage : Page
    {
        /// <summary>
        /// Used in this file only to report read and write errors through LogError.
        /// </summary>
        private readonly Runtime _runtime;

        #region Auto

        /// <summary>
        /// Fields of the automatic list. ByFramesExchange selects fields by reflection when their
        /// name contains AUTO, so every name here must keep that text and must not contain MANUAL.
        /// Any other Parameter field whose name holds AUTO would also join the automatic exchange.
        /// </summary>
        private readonly Parameter _AUTO_WaiT0;
        private readonly Parameter _AUTO_WaiT1;
        private readonly Parameter _AUTO_WaiT2;
        private readonly Parameter _AUTO_WaiT3;
        private readonly Parameter _AUTO_WaiT4;

        private readonly Parameter _AUTO_WaeT0;
        private readonly Parameter _AUTO_WaeT1;
        private readonly Parameter _AUTO_WaeT2;
        private readonly Parameter _AUTO_WaeT3;
        private readonly Parameter _AUTO_WaeT4;

        private readonly Parameter _AUTO_WriT0;
        private readonly Parameter _AUTO_WriT1;
        private readonly Parameter _AUTO_WriT2;
        private readonly Parameter _AUTO_WriT3;
        private readonly Parameter _AUTO_WriT4;

        private readonly Parameter _AUTO_WreT0;
        private readonly Parameter _AUTO_WreT1;
        private readonly Parameter _AUTO_WreT2;
        private readonly Parameter _AUTO_WreT3;
        private readonly Parameter _AUTO_WreT4;

        private readonly Parameter _AUTO_U;
        private readonly Parameter _AUTO_Ua;
        private readonly Parameter _AUTO_Ub;
        private readonly Parameter _AUTO_Uc;
        private readonly Parameter _AUTO_Uab1;
        private readonly Parameter _AUTO_Ubc1;
        private readonly Parameter _AUTO_Uca1;
        private readonly Parameter _AUTO_I;
        private readonly Parameter _AUTO_Ia;
        private readonly Parameter _AUTO_Ib;
        private readonly Parameter _AUTO_Ic;
        private readonly Parameter _AUTO_I0;
        private readonly Parameter _AUTO_P;
        private readonly Parameter _AUTO_Pa;
        private readonly Parameter _AUTO_Pb;
        private readonly Parameter _AUTO_Pc;
        private readonly Parameter _AUTO_Q;
        private readonly Parameter _AUTO_Qa;
        private readonly Parameter _AUTO_Qb;
        private readonly Parameter _AUTO_Qc;
        private readonly Parameter _AUTO_S;
        private readonly Parameter _AUTO_Sa;
        private readonly Parameter _AUTO_Sb;
        private readonly Parameter _AUTO_Sc;
        private readonly Parameter _AUTO_cos;
        private readonly Parameter _AUTO_cosa;
        private readonly Parameter _AUTO_cosb;
        private readonly Parameter _AUTO_cosc;
        private readonly Parameter _AUTO_f;

        private readonly Parameter _AUTO_DeviceTime;
        private readonly Parameter _AUTO_PortOptoSpeed;
        private readonly Parameter _AUTO_PortCom1Speed;
        private readonly Parameter _AUTO_PortCom2Speed;
        private readonly Parameter _AUTO_PortCom3Speed;

        private readonly Parameter _AUTO_ComModuleStatePortCom1;
        private readonly Parameter _AUTO_ComModuleStatePortCom2;
        private readonly Parameter _AUTO_ComModuleStatePortCom3;

        private readonly Parameter _AUTO_ControlModeRelayLoad;
        private readonly Parameter _AUTO_ControlModeRelaySignal1;
        private readonly Parameter _AUTO_ControlModeRelaySignal2;
        private readonly Parameter _AUTO_ControlModeRelaySignal3;

        private readonly Parameter _AUTO_TerminalCoverOpeningCounter;
        private readonly Parameter _AUTO_CaseOpeningCounter;
        private readonly Parameter _AUTO_MetrologicallySignPartVersion;
        private readonly Parameter _AUTO_Firmware;

        #endregion

        #region Of manual

        /// <summary>
        /// Fields of the manual list, which is exchanged under the BUTTON state symbol. Reflection
        /// picks them because their names contain MANUAL, so renaming one without that text drops
        /// it from reads, writes and state updates.
        /// </summary>
        private readonly Parameter _MANUAL_WaiT0;
        private readonly Parameter _MANUAL_WaiT1;
        private readonly Parameter _MANUAL_WaiT2;
        private readonly Parameter _MANUAL_WaiT3;
        private readonly Parameter _MANUAL_WaiT4;

        private readonly Parameter _MANUAL_WaeT0;
        private readonly Parameter _MANUAL_WaeT1;
        private readonly Parameter _MANUAL_WaeT2;
        private readonly Parameter _MANUAL_WaeT3;
        private readonly Parameter _MANUAL_WaeT4;

        private readonly Parameter _MANUAL_WriT0;
        private readonly Parameter _MANUAL_WriT1;
        private readonly Parameter _MANUAL_WriT2;
        private readonly Parameter _MANUAL_WriT3;
        private readonly Parameter _MANUAL_WriT4;

        private readonly Parameter _MANUAL_WreT0;
        private readonly Parameter _MANUAL_WreT1;
        private readonly Parameter _MANUAL_WreT2;
        private readonly Parameter _MANUAL_WreT3;
        private readonly Parameter _MANUAL_WreT4;

        private readonly Parameter _MANUAL_U;
        private readonly Parameter _MANUAL_Ua;
        private readonly Parameter _MANUAL_Ub;
        private readonly Parameter _MANUAL_Uc;
        private readonly Parameter _MANUAL_Uab1;
        private readonly Parameter _MANUAL_Ubc1;
        private readonly Parameter _MANUAL_Uca1;
        private readonly Parameter _MANUAL_I;
        private readonly Parameter _MANUAL_Ia;
        private readonly Parameter _MANUAL_Ib;
        private readonly Parameter _MANUAL_Ic;
        private readonly Parameter _MANUAL_I0;
        private readonly Parameter _MANUAL_P;
        private readonly Parameter _MANUAL_Pa;
        private readonly Parameter _MANUAL_Pb;
        private readonly Parameter _MANUAL_Pc;
        private readonly Parameter _MANUAL_Q;
        private readonly Parameter _MANUAL_Qa;
        private readonly Parameter _MANUAL_Qb;
        private readonly Parameter _MANUAL_Qc;
        private readonly Parameter _MANUAL_S;
        private readonly Parameter _MANUAL_Sa;
        private readonly Parameter _MANUAL_Sb;
        private readonly Parameter _MANUAL_Sc;
        private readonly Parameter _MANUAL_cos;
        private readonly Parameter _MANUAL_cosa;
        private readonly Parameter _MANUAL_cosb;
        private readonly Parameter _MANUAL_cosc;
        private readonly Parameter _MANUAL_f;
        private readonly Parameter _MANUAL_DeviceTime;
        private readonly Parameter _MANUAL_PortOptoSpeed;
        private readonly Parameter _MANUAL_PortCom1Speed;
        private readonly Parameter _MANUAL_PortCom2Speed;
        private readonly Parameter _MANUAL_PortCom3Speed;

        private readonly Parameter _MANUAL_ComModuleStatePortCom1;
        private readonly Parameter _MANUAL_ComModuleStatePortCom2;
        private readonly Parameter _MANUAL_ComModuleStatePortCom3;

        private readonly Parameter _MANUAL_ControlModeRelayLoad;
        private readonly Parameter _MANUAL_ControlModeRelaySignal1;
        private readonly Parameter _MANUAL_ControlModeRelaySignal2;
        private readonly Parameter _MANUAL_ControlModeRelaySignal3;

        private readonly Parameter _MANUAL_TerminalCoverOpeningCounter;
        private readonly Parameter _MANUAL_CaseOpeningCounter;
        private readonly Parameter _MANUAL_MetrologicallySignPartVersion;
        private readonly Parameter _MANUAL_Firmware;

        #endregion

        /// <summary>
        /// Compared with version.Symbol by exact, case-sensitive string equality. Only this value
        /// gets the longer lists that add the relay, counter, metrological version and firmware
        /// rows; any other symbol gets the shorter lists.
        /// </summary>
        private const string _version_2 = "CE308 (SPODES v2)";

        /// <summary>
        /// Each Parameter argument carries an AtLibraryKey naming the library key it belongs to.
        /// The Sa, Sb and cosa–cosc arguments are bound to keys with a PHT_ segment, so their key
        /// names differ from the argument names. The constructor builds both table groups from
        /// these arguments and version, then keeps every argument in a field for the
        /// reflection-based exchange.
        /// </summary>
        public DisplayByFramesPage(
            Runtime runtime,
            DeviceVersion version,

            #region Auto

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT0))]
            Parameter AUTO_WaiT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT1))]
            Parameter AUTO_WaiT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT2))]
            Parameter AUTO_WaiT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT3))]
            Parameter AUTO_WaiT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT4))]
            Parameter AUTO_WaiT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT0))]
            Parameter AUTO_WaeT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT1))]
            Parameter AUTO_WaeT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT2))]
            Parameter AUTO_WaeT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT3))]
            Parameter AUTO_WaeT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT4))]
            Parameter AUTO_WaeT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT0))]
            Parameter AUTO_WriT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT1))]
            Parameter AUTO_WriT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT2))]
            Parameter AUTO_WriT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT3))]
            Parameter AUTO_WriT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT4))]
            Parameter AUTO_WriT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT0))]
            Parameter AUTO_WreT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT1))]
            Parameter AUTO_WreT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT2))]
            Parameter AUTO_WreT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT3))]
            Parameter AUTO_WreT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT4))]
            Parameter AUTO_WreT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_U))]
            Parameter AUTO_U,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ua))]
            Parameter AUTO_Ua,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ub))]
            Parameter AUTO_Ub,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uc))]
            Parameter AUTO_Uc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uab1))]
            Parameter AUTO_Uab1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ubc1))]
            Parameter AUTO_Ubc1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uca1))]
            Parameter AUTO_Uca1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_I))]
            Parameter AUTO_I,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ia))]
            Parameter AUTO_Ia,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ib))]
            Parameter AUTO_Ib,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ic))]
            Parameter AUTO_Ic,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_I0))]
            Parameter AUTO_I0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_P))]
            Parameter AUTO_P,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pa))]
            Parameter AUTO_Pa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pb))]
            Parameter AUTO_Pb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pc))]
            Parameter AUTO_Pc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Q))]
            Parameter AUTO_Q,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qa))]
            Parameter AUTO_Qa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qb))]
            Parameter AUTO_Qb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qc))]
            Parameter AUTO_Qc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_S))]
            Parameter AUTO_S,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sa))]
            Parameter AUTO_Sa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sb))]
            Parameter AUTO_Sb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Sc))]
            Parameter AUTO_Sc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_cos))]
            Parameter AUTO_cos,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosa))]
            Parameter AUTO_cosa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosb))]
            Parameter AUTO_cosb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosc))]
            Parameter AUTO_cosc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_f))]
            Parameter AUTO_f,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_DeviceTime))]
            Parameter AUTO_DeviceTime,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortOptoSpeed))]
            Parameter AUTO_PortOptoSpeed,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom1Speed))]
            Parameter AUTO_PortCom1Speed,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom2Speed))]
            Parameter AUTO_PortCom2Speed,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom3Speed))]
            Parameter AUTO_PortCom3Speed,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom1))]
            Parameter AUTO_ComModuleStatePortCom1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom2))]
            Parameter AUTO_ComModuleStatePortCom2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom3))]
            Parameter AUTO_ComModuleStatePortCom3,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelayLoad))]
            Parameter AUTO_ControlModeRelayLoad,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal1))]
            Parameter AUTO_ControlModeRelaySignal1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal2))]
            Parameter AUTO_ControlModeRelaySignal2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal3))]
            Parameter AUTO_ControlModeRelaySignal3,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_TerminalCoverOpeningCounter))]
            Parameter AUTO_TerminalCoverOpeningCounter,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_CaseOpeningCounter))]
            Parameter AUTO_CaseOpeningCounter,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_MetrologicallySignPartVersion))]
            Parameter AUTO_MetrologicallySignPartVersion,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_AUTO_Firmware))]
            Parameter AUTO_Firmware,

            #endregion

            #region Of manual

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT0))]
            Parameter MANUAL_WaiT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT1))]
            Parameter MANUAL_WaiT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT2))]
            Parameter MANUAL_WaiT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT3))]
            Parameter MANUAL_WaiT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT4))]
            Parameter MANUAL_WaiT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT0))]
            Parameter MANUAL_WaeT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT1))]
            Parameter MANUAL_WaeT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT2))]
            Parameter MANUAL_WaeT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT3))]
            Parameter MANUAL_WaeT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT4))]
            Parameter MANUAL_WaeT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT0))]
            Parameter MANUAL_WriT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT1))]
            Parameter MANUAL_WriT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT2))]
            Parameter MANUAL_WriT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT3))]
            Parameter MANUAL_WriT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT4))]
            Parameter MANUAL_WriT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT0))]
            Parameter MANUAL_WreT0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT1))]
            Parameter MANUAL_WreT1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT2))]
            Parameter MANUAL_WreT2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT3))]
            Parameter MANUAL_WreT3,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT4))]
            Parameter MANUAL_WreT4,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_U))]
            Parameter MANUAL_U,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ua))]
            Parameter MANUAL_Ua,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ub))]
            Parameter MANUAL_Ub,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uc))]
            Parameter MANUAL_Uc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uab1))]
            Parameter MANUAL_Uab1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ubc1))]
            Parameter MANUAL_Ubc1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uca1))]
            Parameter MANUAL_Uca1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_I))]
            Parameter MANUAL_I,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ia))]
            Parameter MANUAL_Ia,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ib))]
            Parameter MANUAL_Ib,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ic))]
            Parameter MANUAL_Ic,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_I0))]
            Parameter MANUAL_I0,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_P))]
            Parameter MANUAL_P,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pa))]
            Parameter MANUAL_Pa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pb))]
            Parameter MANUAL_Pb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pc))]
            Parameter MANUAL_Pc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Q))]
            Parameter MANUAL_Q,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qa))]
            Parameter MANUAL_Qa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qb))]
            Parameter MANUAL_Qb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qc))]
            Parameter MANUAL_Qc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_S))]
            Parameter MANUAL_S,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Sa))]
            Parameter MANUAL_Sa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Sb))]
            Parameter MANUAL_Sb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Sc))]
            Parameter MANUAL_Sc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_cos))]
            Parameter MANUAL_cos,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosa))]
            Parameter MANUAL_cosa,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosb))]
            Parameter MANUAL_cosb,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosc))]
            Parameter MANUAL_cosc,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_f))]
            Parameter MANUAL_f,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_DeviceTime))]
            Parameter MANUAL_DeviceTime,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortOptoSpeed))]
            Parameter MANUAL_PortOptoSpeed,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom1Speed))]
            Parameter MANUAL_PortCom1Speed,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom2Speed))]
            Parameter MANUAL_PortCom2Speed,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom3Speed))]
            Parameter MANUAL_PortCom3Speed,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom1))]
            Parameter MANUAL_ComModuleStatePortCom1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom2))]
            Parameter MANUAL_ComModuleStatePortCom2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom3))]
            Parameter MANUAL_ComModuleStatePortCom3,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelayLoad))]
            Parameter MANUAL_ControlModeRelayLoad,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal1))]
            Parameter MANUAL_ControlModeRelaySignal1,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal2))]
            Parameter MANUAL_ControlModeRelaySignal2,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal3))]
            Parameter MANUAL_ControlModeRelaySignal3,

            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_TerminalCoverOpeningCounter))]
            Parameter MANUAL_TerminalCoverOpeningCounter,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_CaseOpeningCounter))]
            Parameter MANUAL_CaseOpeningCounter,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_MetrologicallySignPartVersion))]
            Parameter MANUAL_MetrologicallySignPartVersion,
            [AtLibraryKey(nameof(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Firmware))]
            Parameter MANUAL_Firmware
            #endregion
            )
        {
            // Kept for error logging in ByFramesExchange and SetState.
            _runtime = runtime;
            // The page and both groups are marked editable, because the sign column is changed by
            // the user and written back in the Write action.
            Editable = true;

            // Two groups with the same shape, Auto then Manual. For a non-v2 symbol each group
            // lists 27 parameters: the twenty Wai/Wae/Wri/Wre rows T0–T4, then f, DeviceTime,
            // three port speeds and two communication module states. For "CE308 (SPODES v2)" each
            // group lists 35: the same 27 plus four relay control modes, two opening counters, the
            // metrological version and firmware. U through cosc, PortCom3Speed and
            // ComModuleStatePortCom3 appear in neither list.
            Groups =
                [
                    new Group
                    {
                        // The two ParValueCaptions give each row an object column and a sign
                        // column. The sign is the second value, and ByFramesExchange sets and
                        // reads it through Values[1].
                        Caption = Main.GetString(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_Auto),
                        ParValueCaptions =
                        [
                            Main.GetString(LibKeys.INITIATIVE_OBJECT_LIST_Object),
                            Main.GetString(LibKeys.INITIATIVE_OBJECT_LIST_Sign)
                        ],
                        Editable = true,
                        Visible = true,
                        ShowTable = true,
                        Parameters = version.Symbol != _version_2 ?
                        [
                            AUTO_WaiT0,
                            AUTO_WaiT1,
                            AUTO_WaiT2,
                            AUTO_WaiT3,
                            AUTO_WaiT4,

                            AUTO_WaeT0,
                            AUTO_WaeT1,
                            AUTO_WaeT2,
                            AUTO_WaeT3,
                            AUTO_WaeT4,

                            AUTO_WriT0,
                            AUTO_WriT1,
                            AUTO_WriT2,
                            AUTO_WriT3,
                            AUTO_WriT4,

                            AUTO_WreT0,
                            AUTO_WreT1,
                            AUTO_WreT2,
                            AUTO_WreT3,
                            AUTO_WreT4,

                            AUTO_f,

                            AUTO_DeviceTime,
                            AUTO_PortOptoSpeed,
                            AUTO_PortCom1Speed,
                            AUTO_PortCom2Speed,

                            AUTO_ComModuleStatePortCom1,
                            AUTO_ComModuleStatePortCom2
                        ] :
                        [
                            AUTO_WaiT0,
                            AUTO_WaiT1,
                            AUTO_WaiT2,
                            AUTO_WaiT3,
                            AUTO_WaiT4,

                            AUTO_WaeT0,
                            AUTO_WaeT1,
                            AUTO_WaeT2,
                            AUTO_WaeT3,
                            AUTO_WaeT4,

                            AUTO_WriT0,
                            AUTO_WriT1,
                            AUTO_WriT2,
                            AUTO_WriT3,
                            AUTO_WriT4,

                            AUTO_WreT0,
                            AUTO_WreT1,
                            AUTO_WreT2,
                            AUTO_WreT3,
                            AUTO_WreT4,

                            AUTO_f,

                            AUTO_DeviceTime,
                            AUTO_PortOptoSpeed,
                            AUTO_PortCom1Speed,
                            AUTO_PortCom2Speed,

                            AUTO_ComModuleStatePortCom1,
                            AUTO_ComModuleStatePortCom2,

                            AUTO_ControlModeRelayLoad,
                            AUTO_ControlModeRelaySignal1,
                            AUTO_ControlModeRelaySignal2,
                            AUTO_ControlModeRelaySignal3,

                            AUTO_TerminalCoverOpeningCounter,
                            AUTO_CaseOpeningCounter,
                            AUTO_MetrologicallySignPartVersion,
                            AUTO_Firmware
                        ]
                    },
                    new Group
                    {
                        Caption = Main.GetString(LibKeys.AT_INDICATION_ORDER_BY_FRAMES_Manual),
                        ParValueCaptions =
                        [
                            Main.GetString(LibKeys.INITIATIVE_OBJECT_LIST_Object),
                            Main.GetString(LibKeys.INITIATIVE_OBJECT_LIST_Sign)
                        ],
                        Visible = true,
                        ShowTable = true,
                        Editable = true,
                        Parameters = version.Symbol != _version_2 ?
                        [
                            MANUAL_WaiT0,
                            MANUAL_WaiT1,
                            MANUAL_WaiT2,
                            MANUAL_WaiT3,
                            MANUAL_WaiT4,

                            MANUAL_WaeT0,
                            MANUAL_WaeT1,
                            MANUAL_WaeT2,
                            MANUAL_WaeT3,
                            MANUAL_WaeT4,

                            MANUAL_WriT0,
                            MANUAL_WriT1,
                            MANUAL_WriT2,
                            MANUAL_WriT3,
                            MANUAL_WriT4,

                            MANUAL_WreT0,
                            MANUAL_WreT1,
                            MANUAL_WreT2,
                            MANUAL_WreT3,
                            MANUAL_WreT4,

                            MANUAL_f,

                            MANUAL_DeviceTime,
                            MANUAL_PortOptoSpeed,
                            MANUAL_PortCom1Speed,
                            MANUAL_PortCom2Speed,

                            MANUAL_ComModuleStatePortCom1,
                            MANUAL_ComModuleStatePortCom2
                        ] :
                        [
                            MANUAL_WaiT0,
                            MANUAL_WaiT1,
                            MANUAL_WaiT2,
                            MANUAL_WaiT3,
                            MANUAL_WaiT4,

                            MANUAL_WaeT0,
                            MANUAL_WaeT1,
                            MANUAL_WaeT2,
                            MANUAL_WaeT3,
                            MANUAL_WaeT4,

                            MANUAL_WriT0,
                            MANUAL_WriT1,
                            MANUAL_WriT2,
                            MANUAL_WriT3,
                            MANUAL_WriT4,

                            MANUAL_WreT0,
                            MANUAL_WreT1,
                            MANUAL_WreT2,
                            MANUAL_WreT3,
                            MANUAL_WreT4,

                            MANUAL_f,

                            MANUAL_DeviceTime,
                            MANUAL_PortOptoSpeed,
                            MANUAL_PortCom1Speed,
                            MANUAL_PortCom2Speed,

                            MANUAL_ComModuleStatePortCom1,
                            MANUAL_ComModuleStatePortCom2,

                            MANUAL_ControlModeRelayLoad,
                            MANUAL_ControlModeRelaySignal1,
                            MANUAL_ControlModeRelaySignal2,
                            MANUAL_ControlModeRelaySignal3,

                            MANUAL_TerminalCoverOpeningCounter,
                            MANUAL_CaseOpeningCounter,
                            MANUAL_MetrologicallySignPartVersion,
                            MANUAL_Firmware
                        ]
                    }
                ];

            #region Auto
            // Every argument is stored, including those that appear in no group and, for non-v2
            // symbols, the relay, counter, version and firmware rows. The reflection in
            // ByFramesExchange sees all of these fields. Any of them that is an ObjectsParameter
            // with a HES_STATE_KEY is therefore checked, read, written and given an ExecState
            // along with the displayed rows.
            _AUTO_WaiT0 = AUTO_WaiT0;
            _AUTO_WaiT1 = AUTO_WaiT1;
            _AUTO_WaiT2 = AUTO_WaiT2;
            _AUTO_WaiT3 = AUTO_WaiT3;
            _AUTO_WaiT4 = AUTO_WaiT4;

            _AUTO_WaeT0 = AUTO_WaeT0;
            _AUTO_WaeT1 = AUTO_WaeT1;
            _AUTO_WaeT2 = AUTO_WaeT2;
            _AUTO_WaeT3 = AUTO_WaeT3;
            _AUTO_WaeT4 = AUTO_WaeT4;

            _AUTO_WriT0 = AUTO_WriT0;
            _AUTO_WriT1 = AUTO_WriT1;
            _AUTO_WriT2 = AUTO_WriT2;
            _AUTO_WriT3 = AUTO_WriT3;
            _AUTO_WriT4 = AUTO_WriT4;

            _AUTO_WreT0 = AUTO_WreT0;
            _AUTO_WreT1 = AUTO_WreT1;
            _AUTO_WreT2 = AUTO_WreT2;
            _AUTO_WreT3 = AUTO_WreT3;
            _AUTO_WreT4 = AUTO_WreT4;

            _AUTO_U = AUTO_U; ;
            _AUTO_Ua = AUTO_Ua;
            _AUTO_Ub = AUTO_Ub;
            _AUTO_Uc = AUTO_Uc; ;
            _AUTO_Uab1 = AUTO_Uab1;
            _AUTO_Ubc1 = AUTO_Ubc1;
            _AUTO_Uca1 = AUTO_Uca1;
            _AUTO_I = AUTO_I;
            _AUTO_Ia = AUTO_Ia;
            _AUTO_Ib = AUTO_Ib;
            _AUTO_Ic = AUTO_Ic;
            _AUTO_I0 = AUTO_I0;
            _AUTO_P = AUTO_P;
            _AUTO_Pa = AUTO_Pa;
            _AUTO_Pb = AUTO_Pb;
            _AUTO_Pc = AUTO_Pc;
            _AUTO_Q = AUTO_Q;
            _AUTO_Qa = AUTO_Qa;
            _AUTO_Qb = AUTO_Qb;
            _AUTO_Qc = AUTO_Qc;
            _AUTO_S = AUTO_S;
            _AUTO_Sa = AUTO_Sa;
            _AUTO_Sb = AUTO_Sb;
            _AUTO_Sc = AUTO_Sc;
            _AUTO_cos = AUTO_cos;
            _AUTO_cosa = AUTO_cosa;
            _AUTO_cosb = AUTO_cosb;
            _AUTO_cosc = AUTO_cosc;
            _AUTO_f = AUTO_f;

            _AUTO_DeviceTime = AUTO_DeviceTime;
            _AUTO_PortOptoSpeed = AUTO_PortOptoSpeed;
            _AUTO_PortCom1Speed = AUTO_PortCom1Speed;
            _AUTO_PortCom2Speed = AUTO_PortCom2Speed;
            _AUTO_PortCom3Speed = AUTO_PortCom3Speed;

            _AUTO_ComModuleStatePortCom1 = AUTO_ComModuleStatePortCom1;
            _AUTO_ComModuleStatePortCom2 = AUTO_ComModuleStatePortCom2;
            _AUTO_ComModuleStatePortCom3 = AUTO_ComModuleStatePortCom3;

            _AUTO_ControlModeRelayLoad = AUTO_ControlModeRelayLoad;
            _AUTO_ControlModeRelaySignal1 = AUTO_ControlModeRelaySignal1;
            _AUTO_ControlModeRelaySignal2 = AUTO_ControlModeRelaySignal2;
            _AUTO_ControlModeRelaySignal3 = AUTO_ControlModeRelaySignal3;

            _AUTO_TerminalCoverOpeningCounter = AUTO_TerminalCoverOpeningCounter;
            _AUTO_CaseOpeningCounter = AUTO_CaseOpeningCounter;
            _AUTO_MetrologicallySignPartVersion = AUTO_MetrologicallySignPartVersion;
            _AUTO_Firmware = AUTO_Firmware;

            #endregion

            #region Of manual

            // Same storage for the manual fields. The MANUAL text in each field name is what lets
            // the BUTTON pass of ByFramesExchange find them.
            _MANUAL_WaiT0 = MANUAL_WaiT0;
            _MANUAL_WaiT1 = MANUAL_WaiT1;
            _MANUAL_WaiT2 = MANUAL_WaiT2;
            _MANUAL_WaiT3 = MANUAL_WaiT3;
            _MANUAL_WaiT4 = MANUAL_WaiT4;

            _MANUAL_WaeT0 = MANUAL_WaeT0;
            _MANUAL_WaeT1 = MANUAL_WaeT1;
            _MANUAL_WaeT2 = MANUAL_WaeT2;
            _MANUAL_WaeT3 = MANUAL_WaeT3;
            _MANUAL_WaeT4 = MANUAL_WaeT4;

            _MANUAL_WriT0 = MANUAL_WriT0;
            _MANUAL_WriT1 = MANUAL_WriT1;
            _MANUAL_WriT2 = MANUAL_WriT2;
            _MANUAL_WriT3 = MANUAL_WriT3;
            _MANUAL_WriT4 = MANUAL_WriT4;

            _MANUAL_WreT0 = MANUAL_WreT0;
            _MANUAL_WreT1 = MANUAL_WreT1;
            _MANUAL_WreT2 = MANUAL_WreT2;
            _MANUAL_WreT3 = MANUAL_WreT3;
            _MANUAL_WreT4 = MANUAL_WreT4;

            _MANUAL_U = MANUAL_U;
            _MANUAL_Ua = MANUAL_Ua;
            _MANUAL_Ub = MANUAL_Ub;
            _MANUAL_Uc = MANUAL_Uc;
            _MANUAL_Uab1 = MANUAL_Uab1;
            _MANUAL_Ubc1 = MANUAL_Ubc1;
            _MANUAL_Uca1 = MANUAL_Uca1;
            _MANUAL_I = MANUAL_I;
            _MANUAL_Ia = MANUAL_Ia;
            _MANUAL_Ib = MANUAL_Ib;
            _MANUAL_Ic = MANUAL_Ic;
            _MANUAL_I0 = MANUAL_I0;
            _MANUAL_P = MANUAL_P;
            _MANUAL_Pa = MANUAL_Pa;
            _MANUAL_Pb = MANUAL_Pb;
            _MANUAL_Pc = MANUAL_Pc;
            _MANUAL_Q = MANUAL_Q;
            _MANUAL_Qa = MANUAL_Qa;
            _MANUAL_Qb = MANUAL_Qb;
            _MANUAL_Qc = MANUAL_Qc;
            _MANUAL_S = MANUAL_S;
            _MANUAL_Sa = MANUAL_Sa;
            _MANUAL_Sb = MANUAL_Sb;
            _MANUAL_Sc = MANUAL_Sc;
            _MANUAL_cos = MANUAL_cos;
            _MANUAL_cosa = MANUAL_cosa;
            _MANUAL_cosb = MANUAL_cosb;
            _MANUAL_cosc = MANUAL_cosc;
            _MANUAL_f = MANUAL_f;

            _MANUAL_DeviceTime = MANUAL_DeviceTime;
            _MANUAL_PortOptoSpeed = MANUAL_PortOptoSpeed;
            _MANUAL_PortCom1Speed = MANUAL_PortCom1Speed;
            _MANUAL_PortCom2Speed = MANUAL_PortCom2Speed;
            _MANUAL_PortCom3Speed = MANUAL_PortCom3Speed;

            _MANUAL_ComModuleStatePortCom1 = MANUAL_ComModuleStatePortCom1;
            _MANUAL_ComModuleStatePortCom2 = MANUAL_ComModuleStatePortCom2;
            _MANUAL_ComModuleStatePortCom3 = MANUAL_ComModuleStatePortCom3;

            _MANUAL_ControlModeRelayLoad = MANUAL_ControlModeRelayLoad;
            _MANUAL_ControlModeRelaySignal1 = MANUAL_ControlModeRelaySignal1;
            _MANUAL_ControlModeRelaySignal2 = MANUAL_ControlModeRelaySignal2;
            _MANUAL_ControlModeRelaySignal3 = MANUAL_ControlModeRelaySignal3;

            _MANUAL_TerminalCoverOpeningCounter = MANUAL_TerminalCoverOpeningCounter;
            _MANUAL_CaseOpeningCounter = MANUAL_CaseOpeningCounter;
            _MANUAL_MetrologicallySignPartVersion = MANUAL_MetrologicallySignPartVersion;
            _MANUAL_Firmware = MANUAL_Firmware;
            #endregion

        }

        /// <summary>
        /// Runs the two modes in sequence with the same action and token. The AUTO symbol maps to
        /// the automatic fields, and any other symbol, here the BUTTON one, maps to the manual
        /// fields. ByFramesExchange rethrows after recording a failure, so an exception in the
        /// automatic pass stops the manual pass from running. A write aborted by a parse error
        /// returns normally, so the manual pass still runs after it.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Automatic list first; its failure state and log entry are written before the manual
            // pass starts.
            await ByFramesExchange(context, "ST_INDICATION_SETUP_SPODES_AUTO",
                cancellationToken);

            // Manual list, keyed in the device session by the BUTTON state symbol.
            await ByFramesExchange(context, "ST_INDICATION_SETUP_SPODES_BUTTON",
                cancellationToken);
        }

        /// <summary>
        /// Performs one read or write of one indication list. It derives the mode from symbol,
        /// collects that mode's Parameter fields by reflection and exits early unless one of them
        /// is a read-only ObjectsParameter. On Read it sets each row's sign from the device list.
        /// On Write it sends the names of all rows whose sign is true. Each row is matched to an
        /// IndicationSetupSpodes value through the HES_STATE_KEY meta attribute on the parameter's
        /// class. Other actions do nothing.
        /// </summary>
        private async Task ByFramesExchange(PageExchangeContext context, string symbol,
            CancellationToken cancellationToken)
        {
            // Only the exact AUTO symbol gives "AUTO"; every other symbol, including the BUTTON
            // one, gives "MANUAL". The mode text is then the substring used to pick fields.
            string mode = symbol == "ST_INDICATION_SETUP_SPODES_AUTO" ? "AUTO" : "MANUAL";
            // Group caption used as the first argument of every error message for this pass.
            string groupDescr = mode == "AUTO" ? Main.GetString(Resources.AT_INDICATION_ORDER_BY_FRAMES_Auto) : Main.GetString(Resources.AT_INDICATION_ORDER_BY_FRAMES_Manual);

            // Deferred query over private instance fields whose type is Parameter or derived and
            // whose name contains the mode text by ordinal, case-sensitive comparison. _runtime is
            // excluded by its type. Each later Any or foreach repeats the reflection, and
            // GetFields does not promise an order, so the order of rows sent on Write follows
            // reflection rather than the table.
            var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)) && x.Name.Contains(mode));

            // Gate for the whole pass. Only ObjectsParameter values whose State is ReadOnly count,
            // and fields of other Parameter types are ignored here.
            var check = fields.Where(w => w.GetValue(this) is ObjectsParameter g && g != null && g.State == ParStates.ReadOnly);
            // With no read-only ObjectsParameter in the mode, neither Read nor Write runs, no
            // ExecState changes and nothing is logged.
            if (!check.Any()) return;

            // Failure text for the read loop. It stays empty unless the device state is missing or
            // a key fails to parse.
            string mes = string.Empty;

            switch (context.Action)
            {
                // Reads the device's list once for the whole mode, then sets one sign per row.
                case Actions.Read:
                    try
                    {
                        // Becomes true at the first row whose sign is set from a non-null device
                        // list, and it is never reset afterwards.
                        bool ok = false;

                        // The session returns the state text for this symbol or null. A null
                        // result leaves result null, and no row can be set.
                        var state = await context.Session.ReadState(symbol, cancellationToken);
                        // Expects a JSON array of strings. Malformed JSON throws and goes to the
                        // catch below, which fails every row; the JSON literal null also yields
                        // null.
                        var result = state is null ? null :
                            JsonSerializer.Deserialize<string[]>(state);

                        // Walks every field of the mode, not only the rows shown in the group.
                        foreach (var fi in fields)
                        {
                            // Fields whose value is not an ObjectsParameter, including null
                            // values, are skipped without affecting the outcome.
                            if (fi.GetValue(this) is not ObjectsParameter para) continue;

                            // The key is looked up on the parameter object's runtime class, not on
                            // the field. Two fields holding instances of the same class therefore
                            // share one key and receive the same sign.
                            var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");
                            // A parameter class without a HES_STATE_KEY meta attribute is not part
                            // of the list and is skipped silently.
                            if (meta is null) continue;
                            if (meta.Value is null) continue;

                            // meta.Value must parse as an IndicationSetupSpodes name or number,
                            // with case-sensitive matching. When it does not, the row is counted
                            // as a parsing failure below.
                            if (Enum.TryParse(meta.Value, out IndicationSetupSpodes o))
                            {
                                // A null result means the device returned no state, so the first
                                // keyed row takes the failure branch.
                                if (result != null)
                                {
                                    // Each device string is parsed into the enum before comparing,
                                    // so a name and a numeric string for the same value both
                                    // match. Strings that do not parse are ignored. For example,
                                    // if the device list contains the name of o, obj is that
                                    // string; otherwise obj is null.
                                    var obj = result.FirstOrDefault(f =>
                                        Enum.TryParse(f, out IndicationSetupSpodes p) && o == p);

                                    // The sign is stored as a bool: true when the device list
                                    // contains this row's object, false otherwise. Write later
                                    // reads it back through ToString as "True" or "False".
                                    para.Values[1].Value = obj != null;
                                    // Only rows whose sign was just set are marked Success here;
                                    // rows skipped above keep their previous ExecState.
                                    para.ExecState = ParExecStates.Success;
                                    ok = true;
                                }
                                else mes = Main.GetString(Resources.Log_FailedReadFromDevice);
                            }
                            else mes = string.Format(Main.GetString(Resources.Log_ParsingError), meta.Value);

                            // With result null or a bad key on the first keyed row, ok is still
                            // false. The failure is then logged once and the loop stops, leaving
                            // that row and the rest unchanged.
                            if (!ok)
                            {
                                _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), groupDescr, mes));
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception marks every ObjectsParameter of the mode Failed and logs
                        // the failure text joined with the exception message. The exception is
                        // then rethrown, so the caller skips the next mode.
                        SetState(
                            Resources.Log_ReadError, fields,
                            Main.GetString(Resources.Log_FailedReadFromDevice) + ". " + e.Message,
                            groupDescr);
                        // Rethrows with the original stack trace, so the caller still sees the
                        // exception.
                        throw;
                    }
                    break;
                // Collects the objects whose sign is true, checks that every keyed row parses, and
                // then writes the complete list in one call.
                case Actions.Write:
                    try
                    {
                        // Enum values to be written, in field enumeration order.
                        var objs = new List<IndicationSetupSpodes>();
                        // Counts rows that carry a HES_STATE_KEY, whatever their sign. A count of
                        // zero means nothing in this mode can be written, and the write is
                        // skipped.
                        int selectedCount = 0;

                        // Covers every field of the mode, so rows not shown in the group still add
                        // their sign to the written list.
                        foreach (var fi in fields)
                        {
                            if (fi.GetValue(this) is not ObjectsParameter para) continue;

                            var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");
                            if (meta is null) continue;
                            if (meta.Value is null) continue;
                            // Counted before parsing, so a row that fails below still contributes,
                            // but that failure returns before the count is used.
                            selectedCount++;

                            // Second value, the sign column, as the table or the last read left
                            // it.
                            var val = para.Values[1].Value;
                            // The value's text must parse as a bool ("True" or "false" in any
                            // case, surrounding spaces allowed), and meta.Value must parse as the
                            // enum. For example, a bool true gives "True" and adds o, while a
                            // value of "1" or a null sign goes to the failure branch.
                            if (val is not null && bool.TryParse(val.ToString(), out var sign) &&
                                Enum.TryParse(meta.Value, out IndicationSetupSpodes o))
                            {
                                // Rows with a false sign are left out, so the device list holds
                                // only the objects whose sign is true.
                                if (sign) objs.Add(o);
                            }
                            else
                            {
                                // Only the offending row is marked Failed; rows before and after
                                // it keep their previous ExecState.
                                para.ExecState = ParExecStates.Failed;
                                // The message names the group and the row's caption text, followed
                                // by the parsing error for the key text.
                                _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError),
                                    groupDescr + " " + Main.GetString(para.Caption),
                                    string.Format(Main.GetString(Resources.Log_ParsingError), meta.Value)));
                                // Aborts the whole write for this mode before anything is sent. No
                                // exception is raised, so Exchange goes on to the next mode.
                                return;
                            }
                        }

                        // Sends only when at least one keyed row exists. If every sign is false,
                        // objs is empty and an empty JSON array is written.
                        if (fields.Any() && selectedCount > 0)
                        {
                            // Enum names as strings. For example, two true signs produce a JSON
                            // array of their two names, in field enumeration order.
                            var write = objs.Select(s => s.ToString()).ToList();

                            // The returned bool reports whether the device accepted the list;
                            // false is treated like a failure without an exception.
                            var res = await context.Session.WriteState(symbol, JsonSerializer.Serialize(write),
                                cancellationToken);

                            // An empty message marks every ObjectsParameter of the mode Success
                            // with no log. On a false result every one of them is marked Failed
                            // and one write error is logged.
                            SetState(Resources.Log_WriteError, fields,
                                res ? string.Empty : Main.GetString(Resources.Log_FailedWriteToDevice),
                                groupDescr);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from parsing, reflection or the session marks the mode's
                        // rows Failed and logs once before rethrowing, so the manual pass does not
                        // run after an automatic failure.
                        SetState(
                            Resources.Log_WriteError, fields,
                            Main.GetString(Resources.Log_FailedWriteToDevice) + ". " + e.Message,
                            groupDescr);
                        // Rethrows with the original stack trace.
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies one outcome to a whole mode. A blank or whitespace mes means success, and
        /// anything else means failure. operationResource is a resource key whose text is formatted
        /// with the group caption and mes, for example Log_ReadError with the automatic caption and
        /// the device failure text.
        /// </summary>
        private void SetState(string operationResource, IEnumerable<FieldInfo> fields, string mes, string groupDescr)
        {
            // Uses the same field set as the caller, so rows that are not displayed get the same
            // ExecState.
            foreach (var d in fields)
            {
                // Non-ObjectsParameter values, including nulls, are skipped.
                if (d.GetValue(this) is not ObjectsParameter e) continue;
                // Every remaining parameter gets the same state; no row is judged on its own here.
                e.ExecState = string.IsNullOrWhiteSpace(mes) ? ParExecStates.Success : ParExecStates.Failed;
            }

            // Logs only on failure and only once per call, however many rows were marked Failed.
            if (!string.IsNullOrWhiteSpace(mes))
                _runtime.LogError(
                    string.Format(Main.GetString(operationResource), groupDescr, mes));
        }
    }
}
