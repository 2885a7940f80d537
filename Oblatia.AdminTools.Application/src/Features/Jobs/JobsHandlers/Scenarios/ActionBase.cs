/*
 * Defines the base for scenario actions, which link into a singly linked chain where each action
 * holds an optional next action. Each action reports that next action as its child, runs
 * asynchronously against a shared ScenarioContext, and can clone itself. The generic subclass
 * routes CloneBase to a strongly typed Clone.
 */
using Oblatia.AdminTools.Core.Exceptions;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
public abstract class ActionBase
{
    protected ActionBase() : this(Guid.NewGuid())
    {
    }

    protected ActionBase(Guid id) => Id = id;
    public Guid Id { get; }

    #region Chain Of Responsibility
    private ActionBase? _nextAction;
    public ActionBase? NextAction
    {
        get => _nextAction;
        set
        {
            // Only an action pointing to itself is rejected here; a longer loop such as A to B to
            // A is not detected by this check.
            if (ReferenceEquals(this, value))
            {
                throw new CircularReferenceException("Cycle next action detected");
            }

            _nextAction = value;
        }
    }

    /// <summary>
    /// Yields zero or one child here; overriding types can yield more.
    /// </summary>
    public virtual IEnumerable<ActionBase> GetChildren()
    {
        if (NextAction is not null)
        {
            yield return NextAction;
        }
    }

    /// <summary>
    /// Returns the added action rather than this, so a.AddNextAction(b).AddNextAction(c) builds the
    /// chain a, b, c.
    /// </summary>
    public ActionBase AddNextAction(ActionBase nextAction)
    {
        NextAction = nextAction;
        return nextAction;
    }
    #endregion


    abstract public Task<ActionResult> ExecuteAsync(ScenarioContext context, CancellationToken cancellationToken = default);

    abstract public ActionBase CloneBase();
}

/// <summary>
/// An action that clones to its own type.
/// </summary>
public abstract class ActionBase<T> : ActionBase where T : ActionBase<T>
{
    protected ActionBase() { }

    protected ActionBase(Guid id) : base(id) { }

    public abstract T Clone();

    /// <summary>
    /// Lets callers holding only the base type clone, while subclasses expose the typed result.
    /// </summary>
    public override ActionBase CloneBase() => Clone();
}
