/*
 * Supplies this library's concrete meter device by passing the executing assembly, version,
 * localizer and runtime to the shared base, and resolves a DLMS device version by building a
 * symbol string.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Tree;
using Oblatia.AdminTools.DataModel.UILib;
using System.Reflection;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel.StringUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.DataModel.DeviceLibrary;
namespace Oblatia.AdminTools.Libs.CE210;

internal sealed class CEMeter : CEMeterBase
{

	public CEMeter(DeviceVersion version, Runtime runtime) : base(Assembly.GetExecutingAssembly(), version, Main.StringLocalizer, runtime)
	{

	}

	protected override DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion)
	{

		// Matches the whole symbol exactly, so type "X" with version "1.2" looks for "CEX (SPODES
		// v1.2)"; when nothing matches, null is returned.
		return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SPODES v{spodesVersion})");
	}

}
