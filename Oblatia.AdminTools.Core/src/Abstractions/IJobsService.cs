/*
 * Keeps a read-only observable job list and lets callers schedule jobs asynchronously or remove
 * them.
 */
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IJobsService
{
    ReadOnlyObservableCollection<AtJob> Jobs { get; }

    void RemoveJob(AtJob job);
    Task ScheduleJob(AtJob job);
}
