using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

/// <summary>
/// Reads measurements from meter.
/// </summary>
/// <param name="data">Data container.</param>
/// <param name="session">Device session.</param>
/// <param name="cancellationToken">Cancellation token.</param>
/// <returns>Read task.</returns>
public delegate Task ReadMeasurementDecoratorHandler(DataModel.MeasurementPageData data, DataModel.Common.UILib.IDeviceSession session, CancellationToken cancellationToken);
