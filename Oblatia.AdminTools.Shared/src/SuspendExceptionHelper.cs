/*
 * Runs an action and discards any exception it throws.
 */
namespace Oblatia.AdminTools.Shared
{
    public static class SuspendExceptionHelper
    {
        public static void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {
                return;
            }
        }

        public static async Task InvokeAsync(Func<Task> action)
        {
            try
            {
                // A synchronous throw from action and a faulted or canceled task are both
                // swallowed, so the returned task always completes successfully.
                await action();
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
