/*
 * Builds a group of flag parameters and exchanges them with a device session as one stored
 * string-array state. The constructor picks which injected parameters belong to the group from
 * substrings of the device version symbol, and links each chosen one back to the group.
 * HandleAction sends Get to Read and Set to Write, but only when at least one parameter is active.
 * Read fetches a JSON string array under the State key and gives its comma-joined form to every
 * active keyed read parameter. Write gathers the members flagged by each parameter, stores their
 * names as a JSON array under that same key, and reports the outcome to every read parameter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDeviceImplementation;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames
{
    public class ParametersAutoGroup : GroupEx
    {
        private readonly Runtime _runtime;

        private const string Version2 = "v2";

        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        /// <summary>
        /// Read and Write both use this one key, so both directions of the exchange address the
        /// same stored array.
        /// </summary>
        private const string State = "ST_INDICATION_SETUP_SPODES_AUTO";

        /// <summary>
        /// Every parameter object is injected, but only those placed into one of the three lists
        /// below end up in Parameters. The version symbol tests decide which list is used.
        /// </summary>
        public ParametersAutoGroup(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version,
            WaiT0AutoParameter WaiT0AutoParameter,
            WaiT1AutoParameter WaiT1AutoParameter,
            WaiT2AutoParameter WaiT2AutoParameter,
            WaiT3AutoParameter WaiT3AutoParameter,
            WaiT4AutoParameter WaiT4AutoParameter,
            WaeT0AutoParameter WaeT0AutoParameter,
            WaeT1AutoParameter WaeT1AutoParameter,
            WaeT2AutoParameter WaeT2AutoParameter,
            WaeT3AutoParameter WaeT3AutoParameter,
            WaeT4AutoParameter WaeT4AutoParameter,
            WriT0AutoParameter WriT0AutoParameter,
            WriT1AutoParameter WriT1AutoParameter,
            WriT2AutoParameter WriT2AutoParameter,
            WriT3AutoParameter WriT3AutoParameter,
            WriT4AutoParameter WriT4AutoParameter,
            WreT0AutoParameter WreT0AutoParameter,
            WreT1AutoParameter WreT1AutoParameter,
            WreT2AutoParameter WreT2AutoParameter,
            WreT3AutoParameter WreT3AutoParameter,
            WreT4AutoParameter WreT4AutoParameter,
            UAutoParameter UAutoParameter,
            UaAutoParameter UaAutoParameter,
            UbAutoParameter UbAutoParameter,
            UcAutoParameter UcAutoParameter,
            Uab1AutoParameter Uab1AutoParameter,
            Ubc1AutoParameter Ubc1AutoParameter,
            Uca1AutoParameter Uca1AutoParameter,
            IAutoParameter IAutoParameter,
            IaAutoParameter IaAutoParameter,
            IbAutoParameter IbAutoParameter,
            IcAutoParameter IcAutoParameter,
            I0AutoParameter I0AutoParameter,
            PAutoParameter PAutoParameter,
            PaAutoParameter PaAutoParameter,
            PbAutoParameter PbAutoParameter,
            PcAutoParameter PcAutoParameter,
            QAutoParameter QAutoParameter,
            QaAutoParameter QaAutoParameter,
            QbAutoParameter QbAutoParameter,
            QcAutoParameter QcAutoParameter,
            SAutoParameter SAutoParameter,
            SaAutoParameter SaAutoParameter,
            SbAutoParameter SbAutoParameter,
            ScAutoParameter ScAutoParameter,
            CosAutoParameter CosAutoParameter,
            CosaAutoParameter CosaAutoParameter,
            CosbAutoParameter CosbAutoParameter,
            CoscAutoParameter CoscAutoParameter,
            FAutoParameter FAutoParameter,

            DeviceTimeAutoParameter DeviceTimeAutoParameter,

            PortOptoSpeedAutoParameter PortOptoSpeedAutoParameter,
            PortCom1SpeedAutoParameter PortCom1SpeedAutoParameter,
            PortCom2SpeedAutoParameter PortCom2SpeedAutoParameter,
            PortCom3SpeedAutoParameter PortCom3SpeedAutoParameter,

            ComModuleStatePortCom1AutoParameter ComModuleStatePortCom1AutoParameter,
            ComModuleStatePortCom2AutoParameter ComModuleStatePortCom2AutoParameter,
            ComModuleStatePortCom3AutoParameter ComModuleStatePortCom3AutoParameter,
            ControlModeRelayLoadAutoParameter ControlModeRelayLoadAutoParameter,
            ControlModeRelaySignal1AutoParameter ControlModeRelaySignal1AutoParameter,
            ControlModeRelaySignalAutoParameter ControlModeRelaySignal2AutoParameter,
            ControlModeRelaySignal3AutoParameter ControlModeRelaySignal3AutoParameter,
            TerminalCoverOpeningCounterAutoParameter TerminalCoverOpeningCounterAutoParameter,
            CaseOpeningCounterAutoParameter CaseOpeningCounterAutoParameter,
            MetrologicallySignPartVersionAutoParameter MetrologicallySignPartVersionAutoParameter,
            FirmwareAutoParameter FirmwareAutoParameter
            )
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            // The caption text is looked up through the localizer by key. The three flags after it
            // are set once here and not changed elsewhere in this class.
            Caption = localizer["AT_INDICATION_ORDER_BY_FRAMES_Auto"];
            Visible = true;
            Editable = true;
            CheckBoxShow = true;

            ObservableCollection<Parameter> test;

            // The SPODES v2 test comes first, so a symbol containing both "SPODES v2" and "CE401"
            // still gets the full 33-entry list. string.Contains with a string argument is an
            // ordinal, case-sensitive match, so a differently cased symbol falls into the other
            // branch.
            if (!version.Symbol.Contains("SPODES v2"))
            {
                // Without SPODES v2, a symbol containing CE401 gets the 7-entry list below, and
                // any other symbol gets the 25-entry list here.
                if (!version.Symbol.Contains("CE401"))
                {
                    // The order matters beyond display. Write walks Parameters in this order and
                    // appends flagged members as it goes, so this order becomes the order of names
                    // in the stored array.
                    test = new ObservableCollection<Parameter>
                    {
                        WaiT0AutoParameter,
                        WaiT1AutoParameter,
                        WaiT2AutoParameter,
                        WaiT3AutoParameter,
                        WaiT4AutoParameter,
                        WaeT0AutoParameter,
                        WaeT1AutoParameter,
                        WaeT2AutoParameter,
                        WaeT3AutoParameter,
                        WaeT4AutoParameter,
                        WriT0AutoParameter,
                        WriT1AutoParameter,
                        WriT2AutoParameter,
                        WriT3AutoParameter,
                        WriT4AutoParameter,
                        WreT0AutoParameter,
                        WreT1AutoParameter,
                        WreT2AutoParameter,
                        WreT3AutoParameter,
                        WreT4AutoParameter,
                        FAutoParameter,
                        DeviceTimeAutoParameter,
                        PortOptoSpeedAutoParameter,
                        PortCom1SpeedAutoParameter,
                        PortCom2SpeedAutoParameter
                    };
                }
                else
                {
                    // This list holds only the five WaiT entries plus F and DeviceTime, so Write
                    // on such a device can only collect flags from these seven parameters.
                    test = new ObservableCollection<Parameter>
                    {
                        WaiT0AutoParameter,
                        WaiT1AutoParameter,
                        WaiT2AutoParameter,
                        WaiT3AutoParameter,
                        WaiT4AutoParameter,
                        FAutoParameter,
                        DeviceTimeAutoParameter
                    };
                }
            }
            else
            {
                // These are the same 25 entries as the non-CE401 list, in the same order, followed
                // by eight more. That makes 33 in all.
                test = new ObservableCollection<Parameter>
                    {
                        WaiT0AutoParameter,
                        WaiT1AutoParameter,
                        WaiT2AutoParameter,
                        WaiT3AutoParameter,
                        WaiT4AutoParameter,
                        WaeT0AutoParameter,
                        WaeT1AutoParameter,
                        WaeT2AutoParameter,
                        WaeT3AutoParameter,
                        WaeT4AutoParameter,
                        WriT0AutoParameter,
                        WriT1AutoParameter,
                        WriT2AutoParameter,
                        WriT3AutoParameter,
                        WriT4AutoParameter,
                        WreT0AutoParameter,
                        WreT1AutoParameter,
                        WreT2AutoParameter,
                        WreT3AutoParameter,
                        WreT4AutoParameter,
                        FAutoParameter,
                        DeviceTimeAutoParameter,
                        PortOptoSpeedAutoParameter,
                        PortCom1SpeedAutoParameter,
                        PortCom2SpeedAutoParameter,

                        ControlModeRelayLoadAutoParameter,
                        ControlModeRelaySignal1AutoParameter,
                        ControlModeRelaySignal2AutoParameter,
                        ControlModeRelaySignal3AutoParameter,
                        TerminalCoverOpeningCounterAutoParameter,
                        CaseOpeningCounterAutoParameter,
                        MetrologicallySignPartVersionAutoParameter,
                        FirmwareAutoParameter,
                    };
            }

            Parameters = test;

            // Every chosen parameter gets this group as its GroupObj. Injected parameters that
            // were left out of the chosen list don't get it.
            foreach (Parameter par in Parameters)
            {
                par.GroupObj = this;
            }
        }

        /// <summary>
        /// This is the entry point for page actions. It filters on active state before any session
        /// call, so an all-inactive group causes no device traffic for either direction.
        /// </summary>
        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Where is lazy, and Any stops at the first active parameter it finds. With none
            // active, the method returns before Read or Write is reached.
            var check = Parameters.Where(w => w.State == ParStates.Active);

            if (!check.Any()) return;

            // Actions other than Get and Set end in a silent return with no state changes.
            switch (context.Action)
            {
                case Actions.Get:
                    await Read(context, cancellationToken);
                    break;
                case Actions.Set:
                    await Write(context, cancellationToken);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Reads the stored array once and pushes the same joined text to each qualifying
        /// parameter. It can only mark parameters failed on the way, never successful.
        /// </summary>
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // A missing state (ReadState returning null) and a stored JSON literal null both leave
            // result null. Malformed JSON makes Deserialize throw here, before the loop's try, so
            // the exception propagates with no parameter state changed.
            var json = await context.Session.ReadState(State, cancellationToken);
            var result = json == null ? null : System.Text.Json.JsonSerializer.Deserialize<string[]>(json);

            if (result is null)
            {
                // When there is no stored array, every read parameter is marked failed, whether or
                // not it is active.
                foreach (var p in Parameters.OfType<CommonReadParameter>()) p.SetState(false);
                return;
            }

            foreach (var para in Parameters.OfType<CommonReadParameter>())
            {
                if (para is not CommonReadParameter)
                {
                    continue;
                }

                try
                {
                    // A parameter with no state key is left untouched, keeping both its value and
                    // its state.
                    var meta = para.GetStateKey();

                    if (meta is null)
                    {
                        continue;
                    }

                    // Inactive parameters keep their current value even when a stored array
                    // exists.
                    if (para.State != ParStates.Active) continue;

                    // Each active keyed parameter receives the whole stored list, not a part
                    // matching its own key. For example, a stored array of three names becomes one
                    // string with those three names separated by commas and no spaces.
                    para.SetValue(string.Join(",", result), true);
                }
                catch (System.Exception)
                {
                    // The failing parameter is marked failed and the exception propagates, so
                    // parameters after it in the loop are not processed.
                    para.SetState(false);
                    throw;
                }
            }
        }
        /// <summary>
        /// Collects a nullable flag from each parameter and stores the names of the set ones as one
        /// JSON array. Nothing is sent unless at least one parameter yields a non-null value.
        /// </summary>
        private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // fl records whether any parameter produced a non-null value, true or false. Example:
            // values true, false and null give objs with one entry and fl true. All-false values
            // give fl true and an empty objs, which is still written.
            var fl = false;

            var objs = new List<IndicationSetupSpodes>();

            // continue is used for every skip below. A parameter with no key, an unknown key or
            // no value is skipped, and later parameters are still collected.
            foreach (var para in Parameters.OfType<ObjectsParameter>())
            {
                if (para is null)
                {
                    continue;
                }

                try
                {
                    // A parameter without a state key is skipped without changing its state.
                    var meta = para.GetStateKey();

                    if (meta is null)
                    {
                        continue;
                    }

                    // The state key must match an IndicationSetupSpodes member name exactly. If it
                    // doesn't, that parameter is marked failed and skipped.
                    if (!Enum.TryParse(meta, out IndicationSetupSpodes o))
                    {
                        para.SetState(false);
                        continue;
                    }

                    // GetCurrentValue yields a nullable bool. Null means the parameter contributes
                    // nothing and does not set fl.
                    var flag = para.GetCurrentValue();

                    if (flag is null)
                    {
                        continue;
                    }

                    // A false value still sets fl on the next line, so unchecking every parameter
                    // writes an empty JSON array instead of skipping the write.
                    if (flag.Value) objs.Add(o);

                    fl = true;
                }
                catch (System.Exception)
                {
                    // As in Read, the failing parameter is marked failed and the exception leaves
                    // the method before WriteState is ever called, so nothing is stored.
                    para.SetState(false);
                    throw;
                }
            }

            // If every parameter was skipped or had a null value, the session is not touched and
            // no states change beyond failures already set for unparsable keys.
            if (!fl) return;

            bool res;

            try
            {
                // ToString on an enum value gives its member name, so the stored array holds names
                // rather than numbers. For example, two flagged members give a two-element JSON
                // string array in collection order.
                var write = objs.Select(s => s.ToString()).ToList();

                res = await context.Session.WriteState(State, System.Text.Json.JsonSerializer.Serialize(write), cancellationToken);
            }
            catch (System.Exception)
            {
                // Unlike the collection loop and Read, a failure here is not rethrown. It becomes
                // res false and is reported only through the parameter states below.
                res = false;
            }

            // Every CommonReadParameter in the group gets the same outcome, including ones that
            // were skipped or contributed no flag.
            foreach (var p in Parameters.OfType<CommonReadParameter>()) p.SetState(res);
        }
    }

    /// <summary>
    /// Each parameter type below only binds a library key and a caption localization key through
    /// attributes, and passes a flag to the ObjectsParameterAuto constructor. WaiT0 is the only one
    /// here that passes false. The WaiT types are the only ones present in all three constructor
    /// lists.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT0")]
    public class WaiT0AutoParameter : ObjectsParameterAuto
    {
        public WaiT0AutoParameter() : base(false)
        {
        }
    }

    /// <summary>
    /// From here on, every type passes true. In each attribute pair, the library key differs from
    /// the caption key only by the AUTO_ segment after the shared prefix.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT1")]
    public class WaiT1AutoParameter : ObjectsParameterAuto
    {
        public WaiT1AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT2")]
    public class WaiT2AutoParameter : ObjectsParameterAuto
    {
        public WaiT2AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT3")]
    public class WaiT3AutoParameter : ObjectsParameterAuto
    {
        public WaiT3AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaiT4")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT4")]
    public class WaiT4AutoParameter : ObjectsParameterAuto
    {
        public WaiT4AutoParameter() : base(true)
        {
        }
    }

    /// <summary>
    /// The Wae, Wri and Wre types appear in the 25- and 33-entry constructor lists but not in the
    /// 7-entry CE401 list. A CE401 symbol without SPODES v2 therefore never reads or writes them.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaeT0")]
    public class WaeT0AutoParameter : ObjectsParameterAuto
    {
        public WaeT0AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaeT1")]
    public class WaeT1AutoParameter : ObjectsParameterAuto
    {
        public WaeT1AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaeT2")]
    public class WaeT2AutoParameter : ObjectsParameterAuto
    {
        public WaeT2AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaeT3")]
    public class WaeT3AutoParameter : ObjectsParameterAuto
    {
        public WaeT3AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WaeT4")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaeT4")]
    public class WaeT4AutoParameter : ObjectsParameterAuto
    {
        public WaeT4AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WriT0")]
    public class WriT0AutoParameter : ObjectsParameterAuto
    {
        public WriT0AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WriT1")]
    public class WriT1AutoParameter : ObjectsParameterAuto
    {
        public WriT1AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WriT2")]
    public class WriT2AutoParameter : ObjectsParameterAuto
    {
        public WriT2AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WriT3")]
    public class WriT3AutoParameter : ObjectsParameterAuto
    {
        public WriT3AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WriT4")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WriT4")]
    public class WriT4AutoParameter : ObjectsParameterAuto
    {
        public WriT4AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT0")]
    public class WreT0AutoParameter : ObjectsParameterAuto
    {
        public WreT0AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT1")]
    public class WreT1AutoParameter : ObjectsParameterAuto
    {
        public WreT1AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT2")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT2")]
    public class WreT2AutoParameter : ObjectsParameterAuto
    {
        public WreT2AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT3")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT3")]
    public class WreT3AutoParameter : ObjectsParameterAuto
    {
        public WreT3AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_WreT4")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WreT4")]
    public class WreT4AutoParameter : ObjectsParameterAuto
    {
        public WreT4AutoParameter() : base(true)
        {
        }
    }
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_U")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_U")]
    public class UAutoParameter : ObjectsParameterAuto
    {
        public UAutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ua")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ua")]
    public class UaAutoParameter : ObjectsParameterAuto
    {
        public UaAutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ub")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ub")]
    public class UbAutoParameter : ObjectsParameterAuto
    {
        public UbAutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uc")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uc")]
    public class UcAutoParameter : ObjectsParameterAuto
    {
        public UcAutoParameter() : base(true)
        {
        }
    }
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Uab1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Uab1")]
    public class Uab1AutoParameter : ObjectsParameterAuto
    {
        public Uab1AutoParameter() : base(true)
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_AUTO_Ubc1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_Ubc1")]
    public class Ubc1AutoParameter : ObjectsParameterAuto
    {
        public Ubc1AutoParameter() : base(true)
        {
        }
    }

}
