/*
 * Carries a measurement snapshot's optional timestamp and its values keyed by measurement item.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CA1819
namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;


public record FreezeFrameCurrentMeasurementsDTO(DateTime? DateTime, Dictionary<FreezeFrameCurrentMeasurementItem, double> MeasValues);
