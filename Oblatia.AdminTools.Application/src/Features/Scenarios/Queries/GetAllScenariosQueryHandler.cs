/*
 * Lists every stored scenario as a ScenarioResponse by opening a storage session from the factory,
 * mapping each entry of its Scenarios collection, and rebuilding the actions JSON into an
 * ActionBase through shared converter options.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using System.Text.Json;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;


namespace Oblatia.AdminTools.Application.Features.Scenarios.Queries
{
    public class GetAllScenariosQueryHandler : ICoreService, IListOperationHandler<ScenarioResponse>
    {
        private readonly JsonSerializerOptions _serializerOptions;
        IAdminToolsStorageFactory _storageFactory;

        public GetAllScenariosQueryHandler(IAdminToolsStorageFactory storageFactory)
        {
            _storageFactory = storageFactory;
            // Options are built once per handler and reused for every row, so each deserialization
            // uses the same converter factory.
            _serializerOptions = new()
            {
                Converters = { new ActionConverterFactory() }
            };
        }

        public async Task<List<ScenarioResponse>> List()
        {
            using (var store = _storageFactory.CreateAdminToolsStorage())
            {
                // A blank or whitespace-only ActionsJson gives a null root action without parsing,
                // and the list is built before the using block disposes the store.
                var res = store.Scenarios.Values.ToList().Select(x =>
                    new ScenarioResponse(x.Id, x.Name, string.IsNullOrWhiteSpace(x.ActionsJson) == true ? null : JsonSerializer.Deserialize<ActionBase>(x.ActionsJson, _serializerOptions),
                        x.CreateAt, x.UpdateAt)).ToList();

                return await Task.FromResult(res);
            }
        }
    }
}
