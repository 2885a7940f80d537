/*
 * Blocks the calling thread until a task finishes and rethrows its failure.
 */
namespace Oblatia.AdminTools.Shared
{
    public static class TaskExtension
    {
        public static void RunSync(this Task task)
        {
            task.ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();
        }

        public static T RunSync<T>(this Task<T> task)
        {
            task.ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            // GetResult has already rethrown any failure unwrapped, so Result here only reads a
            // value that is already complete.
            return task.Result;
        }
    }
}
