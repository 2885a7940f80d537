/*
 * Collects the five current measurement parameters, T0 to T4, into one state group captioned by
 * the localized MeasurementsCurrent text.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;

/// <summary>
/// Holds no logic of its own: reading and state handling come from StateGroupCommon, which gets the
/// runtime, version and localizer as passed, plus the parameters in T0 to T4 order.
/// </summary>
public class MeasCurrentParametersGroup(Runtime runtime,
                                        DeviceVersion version,
                                        ICEStringLocalizer localizer,
                                        MeasWaiT0Parameter measWaiT0Parameter,
                                        MeasWaiT1Parameter measWaiT1Parameter,
                                        MeasWaiT2Parameter measWaiT2Parameter,
                                        MeasWaiT3Parameter measWaiT3Parameter,
                                        MeasWaiT4Parameter measWaiT4Parameter
    ) : StateGroupCommon(runtime,
                         version,
                         localizer,
                         localizer["MeasurementsCurrent"],
                         [measWaiT0Parameter,
                          measWaiT1Parameter,
                          measWaiT2Parameter,
                          measWaiT3Parameter,
                          measWaiT4Parameter])
{
}
