using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Application.Features.Devices.JobsHandlers.Exchange;
using Oblatia.AdminTools.Application.Features.Jobs.Commands;
using Oblatia.AdminTools.Application.Shared.AtDataContractModel;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Application.Shared.Features.Devices.Commands;
using Oblatia.AdminTools.Application.Shared.Features.Events.GetAtLogEvents;
using Oblatia.AdminTools.Application.Shared.Features.Events.GetSystemEvents;
using Oblatia.AdminTools.Application.Shared.Features.Processors.Processor;
using Oblatia.AdminTools.Application.Shared.JobSchedulers;
using Oblatia.AdminTools.Application.Shared.JobSchedulers.Tasks;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Exceptions;
using Oblatia.AdminTools.Core.Helpers;
using Oblatia.AdminTools.Core.Management.DependencyManagement;
using Oblatia.AdminTools.Core.Models.Devices;
using Oblatia.AdminTools.Core.Models.Jobs;
using Oblatia.AdminTools.Core.Models.Processes;
using Oblatia.Hes.Exchanger.Core.Extensions;
using MediatR;
using System.Net.NetworkInformation;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;

/// <summary>
/// Entry point for creating exchange jobs from a CreateExchangeJobRequest; its implementation
/// decides how the request is scheduled and run.
/// </summary>
public interface IExchangeJobHandler
{
    void CreateExchangeJob(CreateExchangeJobRequest request);
}
