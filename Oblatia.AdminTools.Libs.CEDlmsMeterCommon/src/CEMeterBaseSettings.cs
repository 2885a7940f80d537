/*
 * Bundles an assembly, device version, localizer, runtime and core client into one settings value
 * whose properties are init-only.
 */
using System;
using System.Reflection;

using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

/// <summary>
/// As a record, two instances are equal when all five members compare equal.
/// </summary>
public record CEMeterBaseSettings(Assembly LibraryAssembly, DeviceVersion Version, StringLocalizerComposite Localizer, Runtime Runtime, ICoreClient CoreClient) ;
