/*
 * Wraps a task so that bindings can observe when it ends. The constructor starts
 * WaitForCompletion, which awaits the task and stores any exception instead of rethrowing it. When
 * the task ends, WaitForCompletion sets IsComplete, whose setter raises PropertyChanged through
 * A.CallMainThreadSafe.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Oblatia.AdminTools.Application.Shared.RX
{
    public class NotifyTaskCompletion: INotifyPropertyChanged
    {
        private bool _complete;

        private Task _task;

        public NotifyTaskCompletion(Task task)
        {
            // If the task has already finished, WaitForCompletion sets IsComplete before the
            // constructor returns, so no subscriber can have attached in time to be notified.
            _task = WaitForCompletion(task);
        }

        async Task WaitForCompletion(Task task)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                // Exception is set before IsComplete in finally, so a handler that reacts to
                // IsComplete can already read it. A cancelled task is recorded here as well.
                Exception = ex;
            }
            finally
            {
                IsComplete = true;
            }
        }

        /// <summary>
        /// Task is the wrapper task, which does not fault, so callers should read Exception instead
        /// of awaiting Task for errors.
        /// </summary>
        public Task Task => _task;

        public bool IsComplete
        {
            get => _complete;
            private set
            {
                // The guard means PropertyChanged is raised at most once, because IsComplete only
                // ever moves from false to true.
                if (_complete == value) return;
                _complete = value;
                A.CallMainThreadSafe(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsComplete))));
            }
        }

        public Exception? Exception { get; private set; }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
