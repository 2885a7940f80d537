/*
 * Declares one operation, CreateExchangeJob, which takes a CreateExchangeJobRequest and returns
 * nothing; implementations decide how the job is created.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Exceptions;
using System.Net.NetworkInformation;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;

public interface IExchangeJobHandler
{
    void CreateExchangeJob(CreateExchangeJobRequest request);
}
