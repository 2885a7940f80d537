using System.ComponentModel;

namespace Oblatia.AdminTools.Shared.RX
{
    /// <summary>
    /// Wraps a Task so that its completion can be observed. When the Task finishes, the
    /// IsComplete property becomes true and raises PropertyChanged; if the Task failed,
    /// the Exception property holds the error.
    /// </summary>
    public sealed class NotifyTaskCompletion : INotifyPropertyChanged
    {
        public NotifyTaskCompletion(Task task)
        {
            // Task ends when the wrapped task ends and never faults, because failures are stored
            // in Exception.
            Task = WaitForCompletion(task);
        }

        public Task Task { get; }

        public bool IsComplete
        {
            get => _complete;
            private set
            {
                // Only the false-to-true change raises the event, so PropertyChanged fires at most
                // once.
                if (_complete == value)
                    return;

                _complete = value;
                PropertyChanged?.Invoke(this, new(nameof(IsComplete)));
            }
        }

        public Exception? Exception { get; private set; }

        public event PropertyChangedEventHandler? PropertyChanged;

        private async Task WaitForCompletion(Task task)
        {
            try
            {
                // Because of ConfigureAwait(false), PropertyChanged may be raised on a thread-pool
                // thread instead of the caller's context.
                await task.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Exception is set before IsComplete, so a handler reacting to IsComplete already
                // sees the error. A canceled task lands here too.
                Exception = ex;
            }
            finally
            {
                IsComplete = true;
            }
        }

        private bool _complete;
    }
}
