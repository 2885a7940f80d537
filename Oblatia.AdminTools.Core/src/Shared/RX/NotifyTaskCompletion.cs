/*
 * Wraps a task so bindings can observe when it ends: the constructor starts an async wrapper that
 * awaits it, records any exception, then raises PropertyChanged for IsComplete.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Core.Shared.RX
{
    public class NotifyTaskCompletion : INotifyPropertyChanged
    {
        private bool _complete;

        public NotifyTaskCompletion(Task task)
        {
            // If the given task has already finished, this runs to the end synchronously, so
            // IsComplete is true before any handler subscribes.
            Task = WaitForCompletion(task);
        }

        public Task Task { get; }

        public bool IsComplete
        {
            get => this._complete;
            private set
            {
                if(this._complete == value) return;
                this._complete = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsComplete)));
            }
        }

        public System.Exception Exception { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private async Task WaitForCompletion(Task task)
        {
            try
            {
                await task;
            
            }
            catch(System.Exception ex)
            {
                // Cancellation is caught here as well.
                Exception = ex;
            }
            finally
            {
                // Runs on success or failure, after Exception is stored, so handlers reacting to
                // IsComplete can read it.
                IsComplete = true;
            }

        }

    }

}
