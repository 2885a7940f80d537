/*
 * Lets side effects run on a Maybe, or on a pending Task of Maybe, depending on whether it holds a
 * value, and returns that same Maybe so calls can be chained. Execute runs its action only when
 * HasValue is true, and ExecuteNoValue only when it is false. The task overloads await the source
 * before checking.
 */
namespace Oblatia.Cloud.Functional;

public static class MaybeExtensions
{
    /// <summary>
    /// The source task is awaited with ConfigureAwait(false), so the action may run on a
    /// thread-pool thread rather than in the caller's context.
    /// </summary>
    public static async Task<Maybe<T>> Execute<T>(this Task<Maybe<T>> maybeTask, Func<T, Task> asyncAction)
    {
        var maybe = await maybeTask.ConfigureAwait(false);
        
        if (maybe.HasValue)
        {
            await asyncAction(maybe.GetLeft());
        }

        return maybe;
    }
    
    public static async Task<Maybe<T>> Execute<T>(this Task<Maybe<T>> maybeTask, Action<T> action)
    {
        var maybe = await maybeTask.ConfigureAwait(false);
        
        if (maybe.HasValue)
        {
            action(maybe.GetLeft());
        }

        return maybe;
    }
    
    public static async Task<Maybe<T>> Execute<T>(this Maybe<T> maybe, Func<T, Task> asyncAction)
    {
        if (maybe.HasValue)
        {
            await asyncAction(maybe.GetLeft())
                .ConfigureAwait(false);
        }

        return maybe;
    }
    
    /// <summary>
    /// Synchronous overload: runs inline and returns the instance passed in.
    /// </summary>
    public static Maybe<T> Execute<T>(this Maybe<T> maybe, Action<T> action)
    {
        if (maybe.HasValue)
        {
            action(maybe.GetLeft());
        }

        return maybe;
    }

    public static async Task<Maybe<T>> ExecuteNoValue<T>(this Task<Maybe<T>> maybeTask, Func<Task> asyncAction)
    {
        var maybe = await maybeTask.ConfigureAwait(false);
        
        if (maybe.HasNoValue)
        {
            await asyncAction()
                .ConfigureAwait(false);
        }

        return maybe;
    }
    
    public static async Task<Maybe<T>> ExecuteNoValue<T>(this Task<Maybe<T>> maybeTask, Action action)
    {
        var maybe = await maybeTask.ConfigureAwait(false);
        
        if (maybe.HasNoValue)
        {
            action();
        }

        return maybe;
    }
    
    public static async Task<Maybe<T>> ExecuteNoValue<T>(this Maybe<T> maybe, Func<Task> asyncAction)
    {
        if (maybe.HasNoValue)
        {
            await asyncAction()
                .ConfigureAwait(false);
        }

        return maybe;
    }

    /// <summary>
    /// An exception thrown by action propagates, so nothing is returned in that case.
    /// </summary>
    public static Maybe<T> ExecuteNoValue<T>(this Maybe<T> maybe, Action action)
    {
        if (maybe.HasNoValue)
        {
            action();
        }

        return maybe;
    }
}
