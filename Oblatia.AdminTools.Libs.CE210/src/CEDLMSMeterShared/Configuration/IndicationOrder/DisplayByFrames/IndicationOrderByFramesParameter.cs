/*
 * Defines the parameters for display-frame indication, each a single checkbox that shows whether
 * one indication item is included. The classes in the Auto region differ only in their attributes,
 * which give each a library key and a caption key, and all of them derive from
 * ObjectsParameterAuto, which sets the relation key to "AUTO"; ObjectsParameterManual does the
 * same with "MANUAL". The shared ObjectsParameter builds the one checkbox value, and SetValue
 * ticks it when the parameter's own state key, parsed as an IndicationSetupSpodes member, appears
 * in a comma-separated list. GetCurrentValue reads the checkbox back as a nullable bool.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames;
#region Auto
/// <summary>
/// Each class in this region has only a parameterless constructor, which calls the AUTO base with
/// editable left at true, so its checkbox starts with a null value until SetValue runs.
/// </summary>
[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uca1")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uca1")]
public class Uca1AutoParameter : ObjectsParameterAuto
{
    public Uca1AutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_I")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_I")]
public class IAutoParameter : ObjectsParameterAuto
{
    public IAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ia")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ia")]
public class IaAutoParameter : ObjectsParameterAuto
{
    public IaAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ib")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ib")]
public class IbAutoParameter : ObjectsParameterAuto
{
    public IbAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ic")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ic")]
public class IcAutoParameter : ObjectsParameterAuto
{
    public IcAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_I0")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_I0")]
public class I0AutoParameter : ObjectsParameterAuto
{
    public I0AutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_P")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_P")]
public class PAutoParameter : ObjectsParameterAuto
{
    public PAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pa")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Pa")]
public class PaAutoParameter : ObjectsParameterAuto
{
    public PaAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pb")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Pb")]
public class PbAutoParameter : ObjectsParameterAuto
{
    public PbAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pc")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Pc")]
public class PcAutoParameter : ObjectsParameterAuto
{
    public PcAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Q")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Q")]
public class QAutoParameter : ObjectsParameterAuto
{
    public QAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qa")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Qa")]
public class QaAutoParameter : ObjectsParameterAuto
{
    public QaAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qb")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Qb")]
public class QbAutoParameter : ObjectsParameterAuto
{
    public QbAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qc")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Qc")]
public class QcAutoParameter : ObjectsParameterAuto
{
    public QcAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_S")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_S")]
public class SAutoParameter : ObjectsParameterAuto
{
    public SAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sa")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Sa")]
public class SaAutoParameter : ObjectsParameterAuto
{
    public SaAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sb")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Sb")]
public class SbAutoParameter : ObjectsParameterAuto
{
    public SbAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Sc")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Sc")]
public class ScAutoParameter : ObjectsParameterAuto
{
    public ScAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_cos")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cos")]
public class CosAutoParameter : ObjectsParameterAuto
{
    public CosAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosa")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cosa")]
public class CosaAutoParameter : ObjectsParameterAuto
{
    public CosaAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosb")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cosb")]
public class CosbAutoParameter : ObjectsParameterAuto
{
    public CosbAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosc")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cosc")]
public class CoscAutoParameter : ObjectsParameterAuto
{
    public CoscAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_f")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_f")]
public class FAutoParameter : ObjectsParameterAuto
{
    public FAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_DeviceTime")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_DeviceTime")]
public class DeviceTimeAutoParameter : ObjectsParameterAuto
{
    public DeviceTimeAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortOptoSpeed")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortOptoSpeed")]
public class PortOptoSpeedAutoParameter : ObjectsParameterAuto
{
    public PortOptoSpeedAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom1Speed")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortCom1Speed")]
public class PortCom1SpeedAutoParameter : ObjectsParameterAuto
{
    public PortCom1SpeedAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom2Speed")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortCom2Speed")]
public class PortCom2SpeedAutoParameter : ObjectsParameterAuto
{
    public PortCom2SpeedAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom3Speed")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortCom3Speed")]
public class PortCom3SpeedAutoParameter : ObjectsParameterAuto
{
    public PortCom3SpeedAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom1")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom1")]
public class ComModuleStatePortCom1AutoParameter : ObjectsParameterAuto
{
    public ComModuleStatePortCom1AutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom2")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom2")]
public class ComModuleStatePortCom2AutoParameter : ObjectsParameterAuto
{
    public ComModuleStatePortCom2AutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom3")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom3")]
public class ComModuleStatePortCom3AutoParameter : ObjectsParameterAuto
{
    public ComModuleStatePortCom3AutoParameter() : base()
    {
    }
}
[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelayLoad")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelayLoad")]
public class ControlModeRelayLoadAutoParameter : ObjectsParameterAuto
{
    public ControlModeRelayLoadAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal1")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal1")]
public class ControlModeRelaySignal1AutoParameter : ObjectsParameterAuto
{
    public ControlModeRelaySignal1AutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal2")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal2")]
public class ControlModeRelaySignalAutoParameter : ObjectsParameterAuto
{
    public ControlModeRelaySignalAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal3")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal3")]
public class ControlModeRelaySignal3AutoParameter : ObjectsParameterAuto
{
    public ControlModeRelaySignal3AutoParameter() : base()
    {
    }
}
[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_TerminalCoverOpeningCounter")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_TerminalCoverOpeningCounter")]
public class TerminalCoverOpeningCounterAutoParameter : ObjectsParameterAuto
{
    public TerminalCoverOpeningCounterAutoParameter() : base()
    {
    }
}

[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_CaseOpeningCounter")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_CaseOpeningCounter")]
public class CaseOpeningCounterAutoParameter : ObjectsParameterAuto
{
    public CaseOpeningCounterAutoParameter() : base()
    {
    }
}
[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_MetrologicallySignPartVersion")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_MetrologicallySignPartVersion")]
public class MetrologicallySignPartVersionAutoParameter : ObjectsParameterAuto
{
    public MetrologicallySignPartVersionAutoParameter() : base()
    {
    }
}
[AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Firmware")]
[AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Firmware")]
public class FirmwareAutoParameter : ObjectsParameterAuto
{
    public FirmwareAutoParameter() : base()
    {
    }
}
#endregion Auto

/// <summary>
/// Base for parameters whose relation key is "MANUAL"; it is abstract, so only subclasses can be
/// created.
/// </summary>
public abstract class ObjectsParameterManual : ObjectsParameter
{
    protected ObjectsParameterManual(bool editable = true)
        : base("MANUAL", editable)
    {
    }
}

/// <summary>
/// Base for the Auto region's parameters; every subclass shown here passes no argument, so editable
/// stays true.
/// </summary>
public abstract class ObjectsParameterAuto : ObjectsParameter
{
    protected ObjectsParameterAuto(bool editable = true)
        : base("AUTO", editable)
    {
    }
}

public class ObjectsParameter : CommonReadParameter
{
    /// <summary>
    /// relaitionKey becomes RelationKey. The editable argument affects only the checkbox value,
    /// while the parameter's own Editable is set to true in both cases.
    /// </summary>
    public ObjectsParameter(string relaitionKey, bool editable)
    {
        Visible = true;
        State = ParStates.UNDEF;
        ParType = ParTypes.MULTIBOX;
        Editable = true;
        RelationKey = relaitionKey;
        // Exactly one value is created; GetCurrentValue and SetValue both use index 0, so the list
        // must keep at least this entry.
        Values = [new ParValue
        {
            // A non-editable checkbox starts ticked, while an editable one starts empty: editable
            // false gives Value true, and editable true gives null.
            Editable = editable,
            EditorObj = Editor.CreateCheckbox(),
            Value = editable ? null : true,
        }];
    }

    /// <summary>
    /// Returns the checkbox state, or null when the box holds no value that parses.
    /// </summary>
    public bool? GetCurrentValue()
    {
        object value = Values[0].Value;
        // The value is formatted as text before parsing, so a bool true and the string "True" both
        // give true; bool.TryParse ignores case, so "true" and "TRUE" parse as well.
        if (value is not null && bool.TryParse($"{value}", out bool res))
            return res;
        
        // A null or unparsable value calls SetState(false) before returning null; a newly built
        // editable parameter takes this path until SetValue has run.
        SetState(false);
        return null;
    }
    
    /// <summary>
    /// val is a comma-separated list of IndicationSetupSpodes entries; with setState false, the
    /// checkbox is updated but ExecState is left unchanged.
    /// </summary>
    public override void SetValue(string val, bool setState = true)
    {
        ParExecStates result;

        // The parameter's state key must parse as an IndicationSetupSpodes member; a null val or a
        // key that does not parse leaves the checkbox unchanged and gives ERROR.
        if (val is not null && Enum.TryParse(GetStateKey(), out IndicationSetupSpodes spodesKey))
        {
            // Each entry is parsed and compared with the key, and matching is case-sensitive. If
            // the key parses to member K and val is "M,K", the second entry matches. Enum.TryParse
            // also accepts numeric text, so an entry holding K's underlying number matches too.
            string constant = val.Split(",").FirstOrDefault(f => 
                Enum.TryParse(f, out IndicationSetupSpodes spodes) && spodesKey == spodes);

            // The checkbox becomes true when any entry matches and false otherwise. This includes
            // an empty val, which splits into one empty entry that fails to parse.
            Values[0].Value = constant is not null;
            // A key that parses gives SETVALUES even when no entry matched, because an unticked
            // box is still a valid value.
            result = ParExecStates.SETVALUES;
        }
        else
            result = ParExecStates.ERROR;

        // ExecState is written only here; the checkbox value above is set whatever setState is.
        if (setState)
            ExecState = result;
    }
}
