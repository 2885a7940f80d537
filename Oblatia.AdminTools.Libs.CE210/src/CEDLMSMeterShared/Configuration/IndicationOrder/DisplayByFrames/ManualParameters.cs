/*
 * Declares one parameter type per item of the by-frames indication order, each deriving from
 * ObjectsParameterManual, passing true to its base constructor and adding no members of its own.
 * The types differ only in two string keys attached by attributes: a library key and a caption
 * localization key. The library key puts a MANUAL_ segment before the shared suffix, and the
 * caption key does not. No type here holds state or calls another. Whatever separates them at run
 * time lies in ObjectsParameterManual and in the key text.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames
{
    /// <summary>
    /// The two keys pair up by their suffix after the common prefix, here WreT0. The library key
    /// adds MANUAL_ before the suffix and the caption key leaves it out. That pairing repeats for
    /// each class below unless a comment says otherwise.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT0")]
    public class WreT0ManualParameter : ObjectsParameterManual
    {
        /// <summary>
        /// Passing true is the constructor's only act, and every type in this file makes the same
        /// call. What the flag controls is decided inside ObjectsParameterManual, so changing it
        /// here would make this one item behave unlike its siblings.
        /// </summary>
        public WreT0ManualParameter() : base(true) { }
    }

    /// <summary>
    /// WreT1 through WreT4 copy the WreT0 shape exactly. Each key suffix equals the class-name
    /// prefix, digit included.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT1")]
    public class WreT1ManualParameter : ObjectsParameterManual
    {
        public WreT1ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT2")]
    public class WreT2ManualParameter : ObjectsParameterManual
    {
        public WreT2ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT3")]
    public class WreT3ManualParameter : ObjectsParameterManual
    {
        public WreT3ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WreT4")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT4")]
    public class WreT4ManualParameter : ObjectsParameterManual
    {
        public WreT4ManualParameter() : base(true) { }
    }

    /// <summary>
    /// U, Ua, Ub and Uc follow the plain pattern. The key suffix matches the class-name prefix
    /// letter for letter, and the case matches too.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_U")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_U")]
    public class UManualParameter : ObjectsParameterManual
    {
        public UManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ua")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ua")]
    public class UaManualParameter : ObjectsParameterManual
    {
        public UaManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ub")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ub")]
    public class UbManualParameter : ObjectsParameterManual
    {
        public UbManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uc")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uc")]
    public class UcManualParameter : ObjectsParameterManual
    {
        public UcManualParameter() : base(true) { }
    }

    /// <summary>
    /// Uab1, Ubc1 and Uca1 keep the trailing digit 1 in both keys as well as in the class name.
    /// Dropping it from one key but not the other would break the suffix pairing shared by the two
    /// attributes.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uab1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uab1")]
    public class Uab1ManualParameter : ObjectsParameterManual
    {
        public Uab1ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ubc1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ubc1")]
    public class Ubc1ManualParameter : ObjectsParameterManual
    {
        public Ubc1ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Uca1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uca1")]
    public class Uca1ManualParameter : ObjectsParameterManual
    {
        public Uca1ManualParameter() : base(true) { }
    }

    /// <summary>
    /// I, Ia, Ib, Ic and I0 repeat the U series layout. I0 carries its digit in both keys.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_I")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_I")]
    public class IManualParameter : ObjectsParameterManual
    {
        public IManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ia")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ia")]
    public class IaManualParameter : ObjectsParameterManual
    {
        public IaManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ib")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ib")]
    public class IbManualParameter : ObjectsParameterManual
    {
        public IbManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Ic")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ic")]
    public class IcManualParameter : ObjectsParameterManual
    {
        public IcManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_I0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_I0")]
    public class I0ManualParameter : ObjectsParameterManual
    {
        public I0ManualParameter() : base(true) { }
    }

    /// <summary>
    /// P, Pa, Pb and Pc follow the plain pattern with matching suffixes.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_P")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_P")]
    public class PManualParameter : ObjectsParameterManual
    {
        public PManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pa")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Pa")]
    public class PaManualParameter : ObjectsParameterManual
    {
        public PaManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pb")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Pb")]
    public class PbManualParameter : ObjectsParameterManual
    {
        public PbManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Pc")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Pc")]
    public class PcManualParameter : ObjectsParameterManual
    {
        public PcManualParameter() : base(true) { }
    }

    /// <summary>
    /// Q, Qa, Qb and Qc follow the same plain pattern as the P series.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Q")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Q")]
    public class QManualParameter : ObjectsParameterManual
    {
        public QManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qa")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Qa")]
    public class QaManualParameter : ObjectsParameterManual
    {
        public QaManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qb")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Qb")]
    public class QbManualParameter : ObjectsParameterManual
    {
        public QbManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Qc")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Qc")]
    public class QcManualParameter : ObjectsParameterManual
    {
        public QcManualParameter() : base(true) { }
    }

    /// <summary>
    /// S and Sc use the plain library-key form, while Sa and Sb, declared between them, do not.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_S")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_S")]
    public class SManualParameter : ObjectsParameterManual
    {
        public SManualParameter() : base(true) { }
    }

    /// <summary>
    /// This library key inserts PHT_ after MANUAL_, but the caption key keeps the plain form ending
    /// in Sa. The two keys therefore no longer share the same text after their prefixes. Both are
    /// independent literals, so each must be matched exactly as written.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Sa")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Sa")]
    public class SaManualParameter : ObjectsParameterManual
    {
        public SaManualParameter() : base(true) { }
    }

    /// <summary>
    /// Sb has the same PHT_ library-key form as Sa, with the plain caption key.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Sb")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Sb")]
    public class SbManualParameter : ObjectsParameterManual
    {
        public SbManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Sc")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Sc")]
    public class ScManualParameter : ObjectsParameterManual
    {
        public ScManualParameter() : base(true) { }
    }

    /// <summary>
    /// The keys use a lowercase cos while the class name starts with Cos. The attribute text, not
    /// the class name, carries the key, so renaming the class leaves both keys unchanged.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_cos")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cos")]
    public class CosManualParameter : ObjectsParameterManual
    {
        public CosManualParameter() : base(true) { }
    }

    /// <summary>
    /// Here the library key adds PHT_ and capitalises Cosa, while the caption key stays lowercase
    /// cosa. Any comparison of these keys that respects case sees two different suffixes.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosa")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cosa")]
    public class CosaManualParameter : ObjectsParameterManual
    {
        public CosaManualParameter() : base(true) { }
    }

    /// <summary>
    /// Cosb matches the Cosa layout: a PHT_ library key with capital C and a lowercase caption key.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosb")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cosb")]
    public class CosbManualParameter : ObjectsParameterManual
    {
        public CosbManualParameter() : base(true) { }
    }

    /// <summary>
    /// Cosc completes the PHT_ trio, with the same case split as Cosa and Cosb.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PHT_Cosc")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_cosc")]
    public class CoscManualParameter : ObjectsParameterManual
    {
        public CoscManualParameter() : base(true) { }
    }

    /// <summary>
    /// The lowercase f in both keys differs from the class-name prefix F. As with cos, only the
    /// attribute text counts as the key.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_f")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_f")]
    public class FManualParameter : ObjectsParameterManual
    {
        public FManualParameter() : base(true) { }
    }


    /// <summary>
    /// From here on, every suffix is a whole word identical in both keys, with no PHT_ form or case
    /// split.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_DeviceTime")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_DeviceTime")]
    public class DeviceTimeManualParameter : ObjectsParameterManual
    {
        public DeviceTimeManualParameter() : base(true) { }
    }

    /// <summary>
    /// PortOptoSpeed and PortCom1Speed through PortCom3Speed form one series. The port name is part
    /// of the suffix, so each port has its own pair of keys.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortOptoSpeed")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortOptoSpeed")]
    public class PortOptoSpeedManualParameter : ObjectsParameterManual
    {
        public PortOptoSpeedManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom1Speed")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortCom1Speed")]
    public class PortCom1SpeedManualParameter : ObjectsParameterManual
    {
        public PortCom1SpeedManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom2Speed")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortCom2Speed")]
    public class PortCom2SpeedManualParameter : ObjectsParameterManual
    {
        public PortCom2SpeedManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_PortCom3Speed")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_PortCom3Speed")]
    public class PortCom3SpeedManualParameter : ObjectsParameterManual
    {
        public PortCom3SpeedManualParameter() : base(true) { }
    }

    /// <summary>
    /// The ComModuleStatePortCom1 to PortCom3 types mirror the port-speed series, one key pair per
    /// port.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom1")]
    public class ComModuleStatePortCom1ManualParameter : ObjectsParameterManual
    {
        public ComModuleStatePortCom1ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom2")]
    public class ComModuleStatePortCom2ManualParameter : ObjectsParameterManual
    {
        public ComModuleStatePortCom2ManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ComModuleStatePortCom3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom3")]
    public class ComModuleStatePortCom3ManualParameter : ObjectsParameterManual
    {
        public ComModuleStatePortCom3ManualParameter() : base(true) { }
    }

    /// <summary>
    /// ControlModeRelayLoad is followed by ControlModeRelaySignal1 to Signal3, each with its own
    /// key pair.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelayLoad")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelayLoad")]
    public class ControlModeRelayLoadManualParameter : ObjectsParameterManual
    {
        public ControlModeRelayLoadManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal1")]
    public class ControlModeRelaySignal1ManualParameter : ObjectsParameterManual
    {
        public ControlModeRelaySignal1ManualParameter() : base(true) { }
    }

    /// <summary>
    /// The class name lacks the digit 2 but both keys end in ControlModeRelaySignal2. The keys, not
    /// the name, place this type between Signal1 and Signal3.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal2")]
    public class ControlModeRelaySignalManualParameter : ObjectsParameterManual
    {
        public ControlModeRelaySignalManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_ControlModeRelaySignal3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal3")]
    public class ControlModeRelaySignal3ManualParameter : ObjectsParameterManual
    {
        public ControlModeRelaySignal3ManualParameter() : base(true) { }
    }

    /// <summary>
    /// TerminalCoverOpeningCounter and CaseOpeningCounter follow the plain whole-word pattern.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_TerminalCoverOpeningCounter")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_TerminalCoverOpeningCounter")]
    public class TerminalCoverOpeningCounterManualParameter : ObjectsParameterManual
    {
        public TerminalCoverOpeningCounterManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_CaseOpeningCounter")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_CaseOpeningCounter")]
    public class CaseOpeningCounterManualParameter : ObjectsParameterManual
    {
        public CaseOpeningCounterManualParameter() : base(true) { }
    }

    /// <summary>
    /// MetrologicallySignPartVersion and Firmware close the set, with identical suffixes in both
    /// keys and the same base(true) constructor.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_MetrologicallySignPartVersion")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_MetrologicallySignPartVersion")]
    public class MetrologicallySignPartVersionManualParameter : ObjectsParameterManual
    {
        public MetrologicallySignPartVersionManualParameter() : base(true) { }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_Firmware")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Firmware")]
    public class FirmwareManualParameter : ObjectsParameterManual
    {
        public FirmwareManualParameter() : base(true) { }
    }
}
