/*
 * Job metadata for an exchange run: it holds the target devices, a per-device result map that is
 * safe for concurrent writers, and an identifier, with the total count taken from the device list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Oblatia.AdminTools.DataModel;

using Oblatia.AdminTools.Core.Shared;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;

public sealed class ExchangeJobMeta : AtJobMetadata
{
    public int TotalElements => Devices.Count;
    public ConcurrentDictionary<AtNetDevice, ActionResult> Results { get; } = new();
    public required List<AtNetDevice> Devices { get; init; } = [];
    public required Guid Id { get; init; }
}
