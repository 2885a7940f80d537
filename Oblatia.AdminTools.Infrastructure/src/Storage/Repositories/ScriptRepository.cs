/*
 * Gives create, update and delete access to Script entities through the EF context, and turns
 * registered specifications into filtered queries. Deleting scripts first renumbers the Sequence
 * of the remaining script links in each affected scenario and refreshes that scenario's hash.
 * Methods only change tracked state; nothing is saved here, and committing goes through
 * UnitOfWork.
 */
using Oblatia.AdminTools.Application.Features.ScenarioWorkflow.Extensions;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace Oblatia.AdminTools.Infrastructure.Storage.Repositories
{

    public class ScriptRepository : IGenericCrudRepository<Script>
    {

        private readonly EfAdminToolsStorage _storage;
        private readonly ISpecificationsRegistry _specificationsRegistry;

        public ScriptRepository(EfAdminToolsStorage storage, ISpecificationsRegistry specificationsRegistry)
        {
            _storage = storage;
            _specificationsRegistry = specificationsRegistry;
        }


        public IUnitOfWork UnitOfWork => _storage;



        public IQueryable<Script> Values => _storage.Context.Set<Script>();



        public void Add(Script value) => _storage.Context.Set<Script>().Add(value);
        


        public void AddRange(IEnumerable<Script> values) => _storage.Context.Set<Script>().AddRange(values);



        public void Update(Script value) => _storage.Context.Set<Script>().Update(value);
        


        public void UpdateRange(IEnumerable<Script> values) => _storage.Context.Set<Script>().UpdateRange(values);



        public void Delete(Script value)
        {
            // Runs before Remove, while link rows to this script still exist, because the
            // predicate finds the affected scenarios through those rows.
            UpdateRelatedScenarioSequence(_storage.Context, x => x.ScriptId == value.Id);
            _storage.Context.Scripts.Remove(value);
        }


        public void DeleteRange(IEnumerable<Script> values)
        {
            // Materialized once so the input is enumerated a single time and the same instances
            // feed both the id list and the removal.
            var valuesToDelete = values.ToList();
            var scriptIds = valuesToDelete.Select(x => x.Id).ToList();
            UpdateRelatedScenarioSequence(_storage.Context, x => scriptIds.Contains(x.ScriptId));
            _storage.Context.Scripts.RemoveRange(valuesToDelete);
        }


        /// <summary>
        /// Resolves the registered instance for TSpecification and applies it to the full Script
        /// set.
        /// </summary>
        public IQueryable<Script> GetValues<TSpecification>() where TSpecification : ISpecification<Script> => _specificationsRegistry.GetSpecification<TSpecification>().Apply(Values);
        


        private void UpdateRelatedScenarioSequence(AdminToolsDbContext context, Expression<Func<ScriptInScenario, bool>> predicate)
        {
            // Distinct ensures each scenario is processed once even when several deleted scripts
            // sit in it.
            var scenarioIds = context.ScriptInScenarios.Where(predicate).ToList().Select(x => x.ScenarioId).Distinct().ToList();
            foreach(var id in scenarioIds)
            {
                // Builds x => x.ScenarioId == id && !predicate(x), selecting the rows of this
                // scenario that survive the deletion.
                var row = Expression.Parameter(typeof(ScriptInScenario), "x");
                var scenarioId = Expression.Property(row, "ScenarioId");
                var thisScenarioId = Expression.Constant(id, typeof(Guid));
                var inThisScenario = Expression.Equal(scenarioId, thisScenarioId);
                var notDeleted = Expression.Not(Expression.Invoke(predicate, row));
                var remains = Expression.AndAlso(inThisScenario, notDeleted);
                var remainsFilter = Expression.Lambda<Func<ScriptInScenario, bool>>(remains, row);
                var scripts = context.ScriptInScenarios.Where(remainsFilter).Include(x => x.Script).Include(x => x.Scenario).OrderBy(x => x.Sequence).ToList();
                // Closes gaps left by the deletion: surviving sequences 1, 3, 4 become 1, 2, 3.
                for (int i = 0; i < scripts.Count; i++)
                    scripts[i].Sequence = i + 1;


                // When no scripts remain, the scenario is loaded by id and its hash is refreshed
                // from an empty list.
                var scenario = scripts.FirstOrDefault()?.Scenario ?? context.ScenarioScripts.FirstOrDefault(x => x.Id == id);
                if (scenario != null)
                    scenario.RefreshHash(scripts.Select(x => (x.Script.HashContent, x.Sequence)));
            }
        }
    }
}
