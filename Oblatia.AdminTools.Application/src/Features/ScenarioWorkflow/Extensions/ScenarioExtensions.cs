using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Application.Features.ScenarioWorkflow.Extensions;

public static class ScenarioExtensions
{
    /// <summary>
    /// The scenario's hash is the SHA-256 of its scripts' content hashes in sequence order, each
    /// with its position: the same scripts in another order, or one script more or less, give
    /// another hash.
    /// </summary>
    public static void RefreshHash(this Scenario scenario, IEnumerable<(string HashContent, int Sequence)> scripts)
    {
        scenario.Hash = string.Join(";", scripts.OrderBy(x => x.Sequence).Select(x => $"{x.Sequence}:{x.HashContent}")).ToSha256Hash();
    }
}
