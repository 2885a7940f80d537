/*
 * A link record that places one Script in one Scenario by their ids, with its position in Sequence
 * and a ContinueOnError flag; each new instance gets a fresh Id.
 */
namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// This class represents the script in the automation scenario.
/// </summary>
public class ScriptInScenario
{
    public ScriptInScenario()
    {
    }

    public ScriptInScenario(Guid scenarioId, Guid scriptId)
    {
        ScenarioId = scenarioId;
        ScriptId = scriptId;
    }

    /// <summary>
    /// Chains to the two-id constructor, then sets Sequence; the other constructors leave Sequence
    /// at 0.
    /// </summary>
    public ScriptInScenario(Guid scenarioId, Guid scriptId, int sequence) : this(scenarioId, scriptId)
    {
        Sequence = sequence;
    }

    public Guid Id { get; set; } = Guid.NewGuid();

    public Guid ScenarioId { get; set; }

    public virtual Scenario Scenario { get; set; }

    public Guid ScriptId { get; set; }

    public virtual Script Script { get; set; }

    public int Sequence { get; set; }

    public bool ContinueOnError { get; set; }
}
