/*
 * Runs an action with retries: each call makes a fresh ExecutionContext that tries the action up
 * to _maxAttempts times in a row, with no delay between attempts. Every failure is passed to
 * onException and collected. If no attempt succeeds, onFail receives all the collected exceptions
 * and the call returns normally, with onFailResult for the value-returning form. No exception
 * reaches the caller unless a callback throws.
 */
namespace Oblatia.AdminTools.Shared
{
    public class Policy
    {
        class ExecutionContext
        {
            public ExecutionContext(Policy policy)
            {
                _policy = policy;
            }

            public void Invoke(Action action)
            {
                var exceptions = new List<Exception>();

                // With maxAttempts 3 and an action that fails twice and then succeeds, onException
                // runs twice and onFail never runs; with maxAttempts 0 the action never runs and
                // onFail gets an empty list.
                for (int i = 0; i < _policy._maxAttempts; i++)
                {
                    try
                    {
                        action();
                        return;
                    }
                    catch (Exception ex)
                    {
                        _policy._onException?.Invoke(ex);
                        exceptions.Add(ex);
                        continue;
                    }
                }

                _policy._onFail?.Invoke(exceptions);
            }

            internal T Invoke<T>(Func<T> action, T onFail)
            {
                var exceptions = new List<Exception>();

                for (int i = 0; i < _policy._maxAttempts; i++)
                {
                    try
                    {
                        // A returned value ends the loop at once; onFail is returned only after
                        // every attempt has failed.
                        return action();
                    }
                    catch (Exception ex)
                    {
                        _policy._onException?.Invoke(ex);
                        exceptions.Add(ex);
                        continue;
                    }
                }

                _policy._onFail?.Invoke(exceptions);
                return onFail;
            }

            private Policy _policy;
        }


        private Policy(string name, int maxAttempts, Action<Exception> onException, Action<IEnumerable<Exception>>? onFail)
        {
            _name = name;
            _maxAttempts = maxAttempts;
            _onException = onException;
            _onFail = onFail;
        }

        public static Policy Create(string policyName, int maxAttempts = 10, Action<Exception> onException = null!, Action<IEnumerable<Exception>>? onFail = null)
        {
            return new Policy(policyName, maxAttempts, onException, onFail);
        }

        public void Invoke(Action action)
        {
            new ExecutionContext(this).Invoke(action);
        }

        public T Invoke<T>(Func<T> action, T onFailResult = default)
        {
            return new ExecutionContext(this).Invoke(action, onFailResult);
        }

        private readonly string _name;
        private readonly int _maxAttempts;
        private readonly Action<Exception>? _onException;
        private readonly Action<IEnumerable<Exception>>? _onFail;
    }
}
