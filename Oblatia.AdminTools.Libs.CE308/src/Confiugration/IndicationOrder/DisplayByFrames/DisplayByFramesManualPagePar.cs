/*
 * Defines one parameter row class per display-frame object for a manual indication-order setting,
 * plus a shared abstract base that builds every row. Each concrete class only carries a library
 * key in its AtLibraryKey attribute and passes a second object key string to the ObjectsParameter
 * constructor, so all behaviour lives in that base. The base stores the key, sets the row-level
 * flags, and fills Values with two cells: a non-editable text cell whose value comes from
 * Main.GetString on the key, and a checkbox cell whose value and editability depend on the key.
 */
using Oblatia.AdminTools.DataModel;
using System.Text.Json;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Main = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Main;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.IndicationOrder.DisplayByFrames
{
    /// <summary>
    /// The attribute key and the base key differ by the inserted "MANUAL_" segment. Only the base
    /// string reaches ObjectsParameter, which hands it to Main.GetString and to the WaiT0
    /// comparison.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT4")]
    public class WriT4ManualParameter : ObjectsParameter
    {
        /// <summary>
        /// The key goes through base(...), so Obj, the caption cell and the checkbox cell are
        /// already set before this empty body runs. A typo in this string changes what
        /// Main.GetString receives and changes the result of the exact WaiT0 comparison, without
        /// any error being raised here.
        /// </summary>
        public WriT4ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT4") { }
    }

    /// <summary>
    /// WreT0 through WreT4 follow the same shape as WriT4, each passing its own key. None of these
    /// keys equals the WaiT0 string, so each of them gets a checkbox cell holding null and marked
    /// editable.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT0")]
    public class WreT0ManualParameter : ObjectsParameter
    {
        public WreT0ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT0") { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT1")]
    public class WreT1ManualParameter : ObjectsParameter
    {
        public WreT1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT1") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT2")]
    public class WreT2ManualParameter : ObjectsParameter
    {
        public WreT2ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT2") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT3")]
    public class WreT3ManualParameter : ObjectsParameter
    {
        public WreT3ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT3") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT4")]
    public class WreT4ManualParameter : ObjectsParameter
    {
        public WreT4ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT4") { }
    }
    
    /// <summary>
    /// Here the key suffix is the single letter U. The following classes add a, b, c or 0 to it,
    /// and each suffix is a separate key string with its own caption call.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_U")]
    public class UManualParameter : ObjectsParameter
    {
        public UManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_U") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ua")]
    public class UaManualParameter : ObjectsParameter
    {
        public UaManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ua") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ub")]
    public class UbManualParameter : ObjectsParameter
    {
        public UbManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ub") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uc")]
    public class UcManualParameter : ObjectsParameter
    {
        public UcManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Uc") { }
    }
    
    /// <summary>
    /// Uab1, Ubc1 and Uca1 end in the digit 1 in both the attribute and the base string. The
    /// comparison in ObjectsParameter uses string ==, which is exact and case-sensitive, so keys
    /// that differ only by such a suffix or by letter case are distinct.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uab1")]
    public class Uab1ManualParameter : ObjectsParameter
    {
        public Uab1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Uab1") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ubc1")]
    public class Ubc1ManualParameter : ObjectsParameter
    {
        public Ubc1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ubc1") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uca1")]
    public class Uca1ManualParameter : ObjectsParameter
    {
        public Uca1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Uca1") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_I")]
    public class IManualParameter : ObjectsParameter
    {
        public IManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_I") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ia")]
    public class IaManualParameter : ObjectsParameter
    {
        public IaManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ia") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ib")]
    public class IbManualParameter : ObjectsParameter
    {
        public IbManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ib") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ic")]
    public class IcManualParameter : ObjectsParameter
    {
        public IcManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ic") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_I0")]
    public class I0ManualParameter : ObjectsParameter
    {
        public I0ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_I0") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_P")]
    public class PManualParameter : ObjectsParameter
    {
        public PManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_P") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pa")]
    public class PaManualParameter : ObjectsParameter
    {
        public PaManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Pa") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pb")]
    public class PbManualParameter : ObjectsParameter
    {
        public PbManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Pb") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pc")]
    public class PcManualParameter : ObjectsParameter
    {
        public PcManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Pc") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Q")]
    public class QManualParameter : ObjectsParameter
    {
        public QManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Q") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qa")]
    public class QaManualParameter : ObjectsParameter
    {
        public QaManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Qa") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qb")]
    public class QbManualParameter : ObjectsParameter
    {
        public QbManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Qb") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qc")]
    public class QcManualParameter : ObjectsParameter
    {
        public QcManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Qc") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_S")]
    public class SManualParameter : ObjectsParameter
    {
        public SManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_S") { }
    }
    
    /// <summary>
    /// Unlike S and Sc, this attribute key has an extra "PHT_" segment that the base key lacks. Sb,
    /// Cosa, Cosb and Cosc have the same shape, so the library key cannot be rebuilt from Obj just
    /// by inserting "MANUAL_".
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Sa")]
    public class SaManualParameter : ObjectsParameter
    {
        public SaManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Sa") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Sb")]
    public class SbManualParameter : ObjectsParameter
    {
        public SbManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Sb") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Sc")]
    public class ScManualParameter : ObjectsParameter
    {
        public ScManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Sc") { }
    }
    
    /// <summary>
    /// The suffixes here ("cos") and in FManualParameter ("f") are lower-case, and the base
    /// receives them with exactly that spelling.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_cos")]
    public class CosManualParameter : ObjectsParameter
    {
        public CosManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_cos") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosa")]
    public class CosaManualParameter : ObjectsParameter
    {
        public CosaManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Cosa") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosb")]
    public class CosbManualParameter : ObjectsParameter
    {
        public CosbManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Cosb") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosc")]
    public class CoscManualParameter : ObjectsParameter
    {
        public CoscManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Cosc") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_f")]
    public class FManualParameter : ObjectsParameter
    {
        public FManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_f") { }
    }
    
    /// <summary>
    /// From here on the keys are whole words rather than short suffixes. The base still builds the
    /// same two-cell row for them, with no branch on the kind of object.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_DeviceTime")]
    public class DeviceTimeManualParameter : ObjectsParameter
    {
        public DeviceTimeManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_DeviceTime") { }
    }
    
    /// <summary>
    /// The four port-speed classes differ only in their key strings. The row they produce has the
    /// same type, TextEditOrCombobox, as every other class in this file.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortOptoSpeed")]
    public class PortOptoSpeedManualParameter : ObjectsParameter
    {
        public PortOptoSpeedManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortOptoSpeed") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom1Speed")]
    public class PortCom1SpeedManualParameter : ObjectsParameter
    {
        public PortCom1SpeedManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortCom1Speed") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom2Speed")]
    public class PortCom2SpeedManualParameter : ObjectsParameter
    {
        public PortCom2SpeedManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortCom2Speed") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom3Speed")]
    public class PortCom3SpeedManualParameter : ObjectsParameter
    {
        public PortCom3SpeedManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortCom3Speed") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom1")]
    public class ComModuleStatePortCom1ManualParameter : ObjectsParameter
    {
        public ComModuleStatePortCom1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom1") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom2")]
    public class ComModuleStatePortCom2ManualParameter : ObjectsParameter
    {
        public ComModuleStatePortCom2ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom2") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom3")]
    public class ComModuleStatePortCom3ManualParameter : ObjectsParameter
    {
        public ComModuleStatePortCom3ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom3") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelayLoad")]
    public class ControlModeRelayLoadManualParameter : ObjectsParameter
    {
        public ControlModeRelayLoadManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelayLoad") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal1")]
    public class ControlModeRelaySignal1ManualParameter : ObjectsParameter
    {
        public ControlModeRelaySignal1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal1") { }
    }
    
    /// <summary>
    /// Both strings of this class end in Signal2. The base sees only the key string, so the class
    /// name has no effect on the row that is built.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal2")]
    public class ControlModeRelaySignalManualParameter : ObjectsParameter
    {
        public ControlModeRelaySignalManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal2") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal3")]
    public class ControlModeRelaySignal3ManualParameter : ObjectsParameter
    {
        public ControlModeRelaySignal3ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal3") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_TerminalCoverOpeningCounter")]
    public class TerminalCoverOpeningCounterManualParameter : ObjectsParameter
    {
        public TerminalCoverOpeningCounterManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_TerminalCoverOpeningCounter") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_CaseOpeningCounter")]
    public class CaseOpeningCounterManualParameter : ObjectsParameter
    {
        public CaseOpeningCounterManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_CaseOpeningCounter") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_MetrologicallySignPartVersion")]
    public class MetrologicallySignPartVersionManualParameter : ObjectsParameter
    {
        public MetrologicallySignPartVersionManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_MetrologicallySignPartVersion") { }
    }
    
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Firmware")]
    public class FirmwareManualParameter : ObjectsParameter
    {
        public FirmwareManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Firmware") { }
    }
    
    /// <summary>
    /// Abstract base for every class above. It derives from Parameter and sets the inherited
    /// Visible, State, ParType, Editable and Values in its constructor, so a subclass needs nothing
    /// beyond the key.
    /// </summary>
    public abstract class ObjectsParameter : Parameter
    {
        /// <summary>
        /// Obj keeps the raw key exactly as passed, including null. It has only a getter, so it can
        /// be set in the constructor and is fixed afterwards.
        /// </summary>
        public string Obj { get; }
        /// <summary>
        /// A null key still builds a row. The caption call replaces null with an empty string, and
        /// the WaiT0 comparison on null is false, so the checkbox cell holds null and is editable.
        /// </summary>
        public ObjectsParameter(string obj)
        {
            this.Obj = obj;
            // These row-level flags are the same for every subclass. Editability per cell is
            // decided separately by each ParValue's own Editable, so the row can be editable while
            // its caption cell is not.
            this.Visible = true;
            this.State = ParStates.None;
            this.ParType = ParTypes.TextEditOrCombobox;

            this.Editable = true;
            // Values always gets exactly two cells in a fixed order: index 0 is the caption text
            // cell and index 1 is the checkbox cell.
            var objValues = new ObservableCollection<ParValue>
            {
                new ParValue { Value = Main.GetString(obj ?? ""), EditorObj = Editor.CreateCommonTextEditor(), Editable = false },
                new ParValue { Value = (obj == "AT_INDICATION_ORDER_BY_FRAMES_WaiT0") ? true : null, Editable = obj != "AT_INDICATION_ORDER_BY_FRAMES_WaiT0", EditorObj = Editor.CreateCheckbox() },
            };

            // The collection is fully built first and then assigned once through base.Values,
            // which replaces whatever collection that member held before.
            base.Values = objValues;
        }
    }
}
