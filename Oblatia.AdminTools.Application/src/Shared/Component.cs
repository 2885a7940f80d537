using System;

namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// Компонент. Компонент компонуется на контейнере, реализует один или несколько модулей.  
/// </summary>
public abstract class Component : IDisposable
{
    #region Поля

    private bool _isDisposed;

    #endregion

    #region Свойства

    public IComposable Owner { get; set; }

    #endregion

    #region Методы

    public void Dispose()
    {
        Dispose(true);
        // Cleanup is done, so no finalizer needs to run.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Skips the managed hook; afterwards Dispose does nothing.
    /// </summary>
    protected void Destroy() => Dispose(false);

    private void Dispose(bool disposing)
    {
        // Проверка, что объект ещё не был уничтожен
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            // освобождение управляемых ресурсов
            OnDisposeManaged();
        }

        // освобождение неуправляемых ресурсов
        // если есть свои неуправляемые ресурсы, то освободить их здесь
        OnDisposeUnmanaged();
        // Set only after both hooks return; if one throws, a later call runs them again.
        _isDisposed = true;
    }

    protected virtual void OnDisposeManaged() { }

    protected virtual void OnDisposeUnmanaged() { }

    #endregion
}
