/*
 * Declares one ObjectsParameter subclass per item, each tagged with an AtLibraryKey attribute and
 * passing one fixed string to the base constructor. The two strings follow one pattern: the
 * attribute key is the base string with AUTO_ inserted after the shared
 * AT_INDICATION_ORDER_BY_FRAMES_ prefix. For example, WaiT0 gives the key
 * AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT0 and the base string
 * AT_INDICATION_ORDER_BY_FRAMES_WaiT0. No class holds state or adds members, so any use of them
 * goes through the attribute and the base class. The Manual classes in
 * DisplayByFramesManualParameter pass the same base strings for the suffixes they share, so an
 * Auto class and its Manual twin differ only in their keys.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.IndicationOrder.DisplayByFrames
{
    /// <summary>
    /// This is the first of the five WaiT classes, numbered 0 to 4. The digit appears in the class
    /// name, the key and the base string alike, so adding or renumbering one means editing all
    /// three. It also means editing the Manual twin if both are to keep sharing a base string.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT0")]
    public class WaiT0AutoParameter : ObjectsParameter
    {
        /// <summary>
        /// The constructor takes no parameters, so the type can be created with new() or by
        /// reflection without arguments. It only forwards the constant to the base class.
        /// </summary>
        public WaiT0AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT1")]
    public class WaiT1AutoParameter : ObjectsParameter
    {
        public WaiT1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT2")]
    public class WaiT2AutoParameter : ObjectsParameter
    {
        public WaiT2AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT3")]
    public class WaiT3AutoParameter : ObjectsParameter
    {
        public WaiT3AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT4")]
    public class WaiT4AutoParameter : ObjectsParameter
    {
        public WaiT4AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT4")
        {
        }
    }

    /// <summary>
    /// The WaeT group repeats the WaiT shape with suffixes 0 to 4. The single differing letter is
    /// all that separates these keys from the WaiT keys, so a slip in one letter would give a
    /// duplicate key or a base string shared by the wrong pair.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT0")]
    public class WaeT0AutoParameter : ObjectsParameter
    {
        public WaeT0AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT1")]
    public class WaeT1AutoParameter : ObjectsParameter
    {
        public WaeT1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT2")]
    public class WaeT2AutoParameter : ObjectsParameter
    {
        public WaeT2AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT3")]
    public class WaeT3AutoParameter : ObjectsParameter
    {
        public WaeT3AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT4")]
    public class WaeT4AutoParameter : ObjectsParameter
    {
        public WaeT4AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT4")
        {
        }
    }

    /// <summary>
    /// WriT0 to WriT4 start here. The Manual file declares WriT0 to WriT3 with identical base
    /// strings, so for those four suffixes two classes share one base string while their keys
    /// differ by AUTO_ versus MANUAL_.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT0")]
    public class WriT0AutoParameter : ObjectsParameter
    {
        public WriT0AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT1")]
    public class WriT1AutoParameter : ObjectsParameter
    {
        public WriT1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT2")]
    public class WriT2AutoParameter : ObjectsParameter
    {
        public WriT2AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT3")]
    public class WriT3AutoParameter : ObjectsParameter
    {
        public WriT3AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT4")]
    public class WriT4AutoParameter : ObjectsParameter
    {
        public WriT4AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT4")
        {
        }
    }

    /// <summary>
    /// The WreT suffixes do not occur in the Manual file, so each of these base strings is passed
    /// by exactly one class.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT0")]
    public class WreT0AutoParameter : ObjectsParameter
    {
        public WreT0AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT1")]
    public class WreT1AutoParameter : ObjectsParameter
    {
        public WreT1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT2")]
    public class WreT2AutoParameter : ObjectsParameter
    {
        public WreT2AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT3")]
    public class WreT3AutoParameter : ObjectsParameter
    {
        public WreT3AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT4")]
    public class WreT4AutoParameter : ObjectsParameter
    {
        public WreT4AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WreT4")
        {
        }
    }

    /// <summary>
    /// U, Ua, Ub and Uc come first, then Uab1, Ubc1 and Uca1. Each suffix keeps the same casing in
    /// the key and the base string, for example Ua in both, so the AUTO_ insertion stays the only
    /// difference between them.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_U")]
    public class UAutoParameter : ObjectsParameter
    {
        public UAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_U")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ua")]
    public class UaAutoParameter : ObjectsParameter
    {
        public UaAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ua")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ub")]
    public class UbAutoParameter : ObjectsParameter
    {
        public UbAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ub")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uc")]
    public class UcAutoParameter : ObjectsParameter
    {
        public UcAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Uc")
        {
        }
    }

    /// <summary>
    /// The trailing 1 is part of the suffix in both strings; no Uab0 or Uab2 stands beside it.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uab1")]
    public class Uab1AutoParameter : ObjectsParameter
    {
        public Uab1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Uab1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ubc1")]
    public class Ubc1AutoParameter : ObjectsParameter
    {
        public Ubc1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ubc1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uca1")]
    public class Uca1AutoParameter : ObjectsParameter
    {
        public Uca1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Uca1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_I")]
    public class IAutoParameter : ObjectsParameter
    {
        public IAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_I")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ia")]
    public class IaAutoParameter : ObjectsParameter
    {
        public IaAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ia")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ib")]
    public class IbAutoParameter : ObjectsParameter
    {
        public IbAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ib")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ic")]
    public class IcAutoParameter : ObjectsParameter
    {
        public IcAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Ic")
        {
        }
    }

    /// <summary>
    /// I0 is a suffix of its own, separate from I, so the keys AT_INDICATION_ORDER_BY_FRAMES_AUTO_I
    /// and AT_INDICATION_ORDER_BY_FRAMES_AUTO_I0 exist side by side.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_I0")]
    public class I0AutoParameter : ObjectsParameter
    {
        public I0AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_I0")
        {
        }
    }

    /// <summary>
    /// The P, Q and S groups each begin with the bare letter and then add a, b and c variants, with
    /// the suffix written identically in the key and the base string.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_P")]
    public class PAutoParameter : ObjectsParameter
    {
        public PAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_P")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pa")]
    public class PaAutoParameter : ObjectsParameter
    {
        public PaAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Pa")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pb")]
    public class PbAutoParameter : ObjectsParameter
    {
        public PbAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Pb")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Pc")]
    public class PcAutoParameter : ObjectsParameter
    {
        public PcAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Pc")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Q")]
    public class QAutoParameter : ObjectsParameter
    {
        public QAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Q")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qa")]
    public class QaAutoParameter : ObjectsParameter
    {
        public QaAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Qa")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qb")]
    public class QbAutoParameter : ObjectsParameter
    {
        public QbAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Qb")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Qc")]
    public class QcAutoParameter : ObjectsParameter
    {
        public QcAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Qc")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_S")]
    public class SAutoParameter : ObjectsParameter
    {
        public SAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_S")
        {
        }
    }

    /// <summary>
    /// This key carries an extra PHT_ segment, AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sa, while the
    /// base string stays AT_INDICATION_ORDER_BY_FRAMES_Sa. Here the key is not just the base string
    /// with AUTO_ inserted. S and Sc have no such segment.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sa")]
    public class SaAutoParameter : ObjectsParameter
    {
        public SaAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Sa")
        {
        }
    }

    /// <summary>
    /// This class has the same PHT_ segment as Sa: its key ends in AUTO_PHT_Sb and its base string
    /// ends in Sb.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Sb")]
    public class SbAutoParameter : ObjectsParameter
    {
        public SbAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Sb")
        {
        }
    }

    /// <summary>
    /// Sc returns to the plain pattern, with no PHT_ in its key.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Sc")]
    public class ScAutoParameter : ObjectsParameter
    {
        public ScAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Sc")
        {
        }
    }

    /// <summary>
    /// The suffix is lowercase cos in both the key and the base string; only the class name
    /// capitalises it.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_cos")]
    public class CosAutoParameter : ObjectsParameter
    {
        public CosAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_cos")
        {
        }
    }

    /// <summary>
    /// The key ends in PHT_Cosa with a capital C, while the base string ends in lowercase cosa. The
    /// two strings therefore differ in the extra segment and in letter case. Cosb and Cosc below
    /// follow the same form, unlike cos above.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosa")]
    public class CosaAutoParameter : ObjectsParameter
    {
        public CosaAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_cosa")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosb")]
    public class CosbAutoParameter : ObjectsParameter
    {
        public CosbAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_cosb")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PHT_Cosc")]
    public class CoscAutoParameter : ObjectsParameter
    {
        public CoscAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_cosc")
        {
        }
    }

    /// <summary>
    /// The suffix is a lowercase f in both strings; the class name is FAutoParameter.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_f")]
    public class FAutoParameter : ObjectsParameter
    {
        public FAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_f")
        {
        }
    }

    /// <summary>
    /// From here on the suffixes are multi-letter names rather than letter codes, but each key is
    /// still the base string with AUTO_ inserted.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_DeviceTime")]
    public class DeviceTimeAutoParameter : ObjectsParameter
    {
        public DeviceTimeAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_DeviceTime")
        {
        }
    }

    /// <summary>
    /// Four speed items follow: Opto, then Com1 to Com3, with the port name inside the suffix. For
    /// example, the key AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom2Speed pairs with the base string
    /// AT_INDICATION_ORDER_BY_FRAMES_PortCom2Speed.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortOptoSpeed")]
    public class PortOptoSpeedAutoParameter : ObjectsParameter
    {
        public PortOptoSpeedAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortOptoSpeed")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom1Speed")]
    public class PortCom1SpeedAutoParameter : ObjectsParameter
    {
        public PortCom1SpeedAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortCom1Speed")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom2Speed")]
    public class PortCom2SpeedAutoParameter : ObjectsParameter
    {
        public PortCom2SpeedAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortCom2Speed")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_PortCom3Speed")]
    public class PortCom3SpeedAutoParameter : ObjectsParameter
    {
        public PortCom3SpeedAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_PortCom3Speed")
        {
        }
    }

    /// <summary>
    /// This group has three items, numbered Com1 to Com3 in the suffix, and no Opto entry, unlike
    /// the speed group above.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom1")]
    public class ComModuleStatePortCom1AutoParameter : ObjectsParameter
    {
        public ComModuleStatePortCom1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom2")]
    public class ComModuleStatePortCom2AutoParameter : ObjectsParameter
    {
        public ComModuleStatePortCom2AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ComModuleStatePortCom3")]
    public class ComModuleStatePortCom3AutoParameter : ObjectsParameter
    {
        public ComModuleStatePortCom3AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ComModuleStatePortCom3")
        {
        }
    }

    /// <summary>
    /// The relay group holds ControlModeRelayLoad and then Signal1 to Signal3, all following the
    /// plain AUTO_ pattern.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelayLoad")]
    public class ControlModeRelayLoadAutoParameter : ObjectsParameter
    {
        public ControlModeRelayLoadAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelayLoad")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal1")]
    public class ControlModeRelaySignal1AutoParameter : ObjectsParameter
    {
        public ControlModeRelaySignal1AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal1")
        {
        }
    }

    /// <summary>
    /// The class name lacks the 2 that its key and base string both end in. A search for Signal2
    /// among class names finds nothing; the type is ControlModeRelaySignalAutoParameter.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal2")]
    public class ControlModeRelaySignalAutoParameter : ObjectsParameter
    {
        public ControlModeRelaySignalAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_ControlModeRelaySignal3")]
    public class ControlModeRelaySignal3AutoParameter : ObjectsParameter
    {
        public ControlModeRelaySignal3AutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_ControlModeRelaySignal3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_TerminalCoverOpeningCounter")]
    public class TerminalCoverOpeningCounterAutoParameter : ObjectsParameter
    {
        /// <summary>
        /// The line break inside the base call does not change the argument, which is one literal
        /// ending in TerminalCoverOpeningCounter, paired with the AUTO_ key above.
        /// </summary>
        public TerminalCoverOpeningCounterAutoParameter() : base(
            "AT_INDICATION_ORDER_BY_FRAMES_TerminalCoverOpeningCounter")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_CaseOpeningCounter")]
    public class CaseOpeningCounterAutoParameter : ObjectsParameter
    {
        public CaseOpeningCounterAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_CaseOpeningCounter")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_MetrologicallySignPartVersion")]
    public class MetrologicallySignPartVersionAutoParameter : ObjectsParameter
    {
        /// <summary>
        /// As with the terminal cover counter, the wrapped argument is a single literal ending in
        /// MetrologicallySignPartVersion.
        /// </summary>
        public MetrologicallySignPartVersionAutoParameter() : base(
            "AT_INDICATION_ORDER_BY_FRAMES_MetrologicallySignPartVersion")
        {
        }
    }

    /// <summary>
    /// Firmware is the last class. Any item added after it needs three matched names: the class,
    /// the AUTO_ key and the base string.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Firmware")]
    public class FirmwareAutoParameter : ObjectsParameter
    {
        public FirmwareAutoParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_Firmware")
        {
        }
    }
}
