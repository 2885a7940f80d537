using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// Реализует простое добавление измерений из токена к устройству
/// </summary>
public interface IInjectMeasurementStrategy
{
    /// <summary>
    /// Adds a timestamped measurement sequence to the device as described by the descriptor.
    /// </summary>
    void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence);
}
