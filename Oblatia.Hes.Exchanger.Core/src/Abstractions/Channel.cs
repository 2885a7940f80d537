using System;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Core.Abstractions
{
    /// <summary>
    /// Дополнительный слой абстракции - низкоуровневое интерфейсное подключение к линии для обмена с устройством
    /// </summary>
    public abstract class Channel : IDisposable
    {
        /// <summary>
        /// Protected so derived channels can use it directly; assigning the field skips the null
        /// check in the setter.
        /// </summary>
        protected Runtime _runtime;
        private bool _disposed;

        /// <summary>
        /// Открывает канал для обмена с устройством
        /// </summary>
        /// <param name="cancellationToken">Токен для отмены ожидания подключения</param>
        /// <returns>Возвращает true в случае успешного открытия порта</returns>
        public abstract bool Open(CancellationToken cancellationToken = default);

        /// <summary>
        /// Закрывает канал
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Устанавливает или возвращает состояние канала
        /// </summary>
        public abstract bool IsOpen { get; protected set; }

        /// <summary>
        /// Возвращает true в случае если допустима операция с записью в канал связи
        /// </summary>
        public abstract bool AllowWrite { get; }

        /// <summary>
        /// Возвращает true в случае если допустима операция с чтением из канала связи
        /// </summary>
        public abstract bool AllowRead { get; }

        /// <summary>
        /// Возвращает true в случае если все операции с каналом выполняются асинхронно.
        /// В противном случае все операции с каналом выполняются синхронно но допускают выполнение в неблокирующем режиме
        /// </summary>
        public abstract bool AllowAsyncOperation { get; }

        /// <summary>
        /// Считывает последовательность байт из канала связи
        /// </summary>
        /// <param name="buffer">Буфер в который выполняется считывание байт</param>
        /// <param name="offset">Позиция с которой начинается запись байтов от в буфер</param>
        /// <param name="lenght">Количество байт которое следует записать в буфер</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public abstract int Read(byte[] buffer, int offset, int lenght);

        /// <summary>
        /// Записывает последовательность байт в канал связи
        /// </summary>
        /// <param name="buffer">Буфер из которого выполняется запись байт</param>
        /// <param name="offset">Позиция с которой начинается чтение байтов из буфера</param>
        /// <param name="lenght">Количество байт которое следует записать</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public abstract int Write(byte[] buffer, int offset, int lenght);

        /// <summary>
        /// Асинхронно считывает последовательность байт из канала связи
        /// </summary>
        /// <param name="buffer">Буфер в который выполняется считывание байт</param>
        /// <param name="offset">Позиция с которой начинается запись байтов от в буфер</param>
        /// <param name="lenght">Количество байт которое следует записать в буфер</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public abstract ValueTask<int> ReadAsync(byte[] buffer, int offset, int lenght, CancellationToken cancellationToken = default);

        /// <summary>
        /// Асинхронно записывает последовательность байт в канал связи
        /// </summary>
        /// <param name="buffer">Буфер из которого выполняется запись байт</param>
        /// <param name="offset">Позиция с которой начинается чтение байтов из буфера</param>
        /// <param name="lenght">Количество байт которое следует записать</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public abstract ValueTask<int> WriteAsync(byte[] buffer, int offset, int lenght, CancellationToken cancellationToken = default);

        protected Channel(Runtime runtime)
        {
            _runtime = runtime;
        }

        /// <summary>
        /// Возвращает или устанавливает ссылку на объект с которым связан канал
        /// </summary>
        public virtual Runtime Runtime
        {
            get => _runtime;
            // Rejects null, while the constructor stores its argument as given, so Runtime can
            // still be null after construction.
            set
            {
                ArgumentNullException.ThrowIfNull(value);
                _runtime = value;
            }
        }

        /// <summary>
        /// Считывает всю последовательность байт из канала связи
        /// </summary>
        /// <param name="buffer">Буфер в который выполняется считывание байт</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public int Read(byte[] buffer) => Read(buffer, 0, buffer.Length);

        /// <summary>
        /// Записывает всю последовательность байт в канал связи
        /// </summary>
        /// <param name="buffer">Буфер из которого выполняется запись байт</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public int Write(byte[] buffer) => Write(buffer, 0, buffer.Length);

        /// <summary>
        /// Асинхронно считывает всю последовательность байт из канала связи
        /// </summary>
        /// <param name="buffer">Буфер в который выполняется считывание байт</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public ValueTask<int> ReadAsync(byte[] buffer, CancellationToken cancellationToken = default) => ReadAsync(buffer, 0, buffer.Length, cancellationToken);

        /// <summary>
        /// Асинхронно записывает всю последовательность байт в канал связи
        /// </summary>
        /// <param name="buffer">Буфер из которого выполняется запись байт</param>
        /// <returns>Количество фактически записанных байт в буфер</returns>
        public ValueTask<int> WriteAsync(byte[] buffer, CancellationToken cancellationToken = default) => WriteAsync(buffer, 0, buffer.Length, cancellationToken);

        /// <summary>
        /// Explicit disposal is the only path that runs OnDisposing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was never called, and then releases unmanaged resources only.
        /// </summary>
        ~Channel() => Dispose(false);

        /// <summary>
        /// Shared by Dispose and the finalizer; disposing is true only on the explicit path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Makes a second Dispose call a no-op.
            if (_disposed) return;
            // Managed cleanup runs only on explicit disposal, because during finalization other
            // managed objects may already have been finalized.
            if (disposing) OnDisposing();
            FreeUnmanaged();
            // Set last, so if a hook throws, the flag stays false and a later Dispose call repeats
            // the cleanup.
            _disposed = true;
        }

        /// <summary>
        /// Override to release managed resources; it is called only from Dispose(), never from the
        /// finalizer.
        /// </summary>
        protected virtual void OnDisposing() { }
        /// <summary>
        /// Called on both paths, including from the finalizer thread, so overrides must not rely on
        /// other managed objects.
        /// </summary>
        protected virtual void FreeUnmanaged() { }
    }
}
