/*
 * Moves a scenario to and from a single JSON file. Export serializes the root action with the
 * action converter options into a string, stores it in a ScenarioEntity, then serializes that
 * entity with default options, so the actions end up as a nested JSON string. Import reverses
 * these two steps. A missing root action is written as "[]" and read back as null.
 */
using Oblatia.AdminTools.Application.Features.Scenarios.Abstraction;
using Oblatia.AdminTools.Application.Features.Scenarios.Queries;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.CompilerServices;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Services
{
    public class ScenarioJsonExchange : IScenarioExchange
    {
        private readonly JsonSerializerOptions _serializerOptions = new()
        {
            Converters = { new ActionConverterFactory() }
        };

        public async Task Export(string directoryPath, ScenarioResponse scenario)
        {
            if (scenario == null)
                throw new ArgumentNullException(nameof(scenario));

            if (string.IsNullOrWhiteSpace(directoryPath))
                throw new ArgumentException("Path is empty", nameof(directoryPath));


            var actionsJson = scenario.RootAction != null ? JsonSerializer.Serialize(scenario.RootAction, _serializerOptions) : "[]";

            ScenarioEntity scenarioEntity = new ScenarioEntity(scenario.Id, scenario.Name)
            {
                ActionsJson = actionsJson,
                CreateAt = scenario.Created,
                UpdateAt = scenario.Updated,
            };

            var scenarioJson = JsonSerializer.Serialize(scenarioEntity);

            // The name is split at each invalid file-name character and rejoined with underscores,
            // so "a/b" becomes "a_b" where '/' is invalid. A null name gives ".json", and
            // scenarios whose cleaned names match overwrite each other.
            var safeName = string.Join("_", (scenario.Name ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
            var pathFile = Path.Combine(directoryPath, $"{safeName}.json");
            var tempFile = pathFile + ".tmp";
            // Writing to a .tmp file first and then moving it over the target replaces the final
            // file in one rename, rather than leaving it half-written if the write fails.
            await File.WriteAllTextAsync(tempFile, scenarioJson).ConfigureAwait(false);
            File.Move(tempFile, pathFile, overwrite: true);

        }

        public async Task<ScenarioResponse> Import(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("Path is empty", nameof(filePath));


            if (!File.Exists(filePath))
                throw new FileNotFoundException("Scenario file not found.", filePath);

            var json = await File.ReadAllTextAsync(filePath).ConfigureAwait(false);
            // A file whose content is JSON null deserializes to null, which is turned into a
            // JsonException.
            var scenarioEntity = JsonSerializer.Deserialize<ScenarioEntity>(json)
                   ?? throw new JsonException("Failed to deserialize scenario");

            ActionBase? actionBase = null;
            // "[]" is the marker Export writes for a scenario with no root action, so it is
            // skipped here and not parsed as an ActionBase.
            if (!string.IsNullOrWhiteSpace(scenarioEntity.ActionsJson) && scenarioEntity.ActionsJson.Trim() != "[]")
            {
                actionBase = JsonSerializer.Deserialize<ActionBase>(scenarioEntity.ActionsJson, _serializerOptions)
                    ?? throw new JsonException($"Failed to deserialize root action from ActionsJson.");
            }

            return new ScenarioResponse(scenarioEntity.Id, scenarioEntity.Name, actionBase, scenarioEntity.CreateAt, scenarioEntity.UpdateAt);
        }

     

    }
}
