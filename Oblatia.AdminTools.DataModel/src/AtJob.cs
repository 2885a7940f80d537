using System;
using System.Threading;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.DataModel;

public partial class AtJob : ObservableObject, IDisposable
{
    #region Поля класса
    private readonly Func<string> _nameProvider;

    /// <summary>
    /// Работа задачи; null у задач, которые выполняет их планировщик.
    /// </summary>
    private readonly LongRunningOperationDelegate? _operation;

    /// <summary>
    /// Выполнение опроса завершено
    /// </summary>
    [ObservableProperty]
    private DateTime? _complete;

    /// <summary>
    /// Детальное описание опроса
    /// </summary>
    [ObservableProperty]
    private string? _description;

    /// <summary>
    /// Исключения при выполнении опроса.
    /// </summary>
    /// <remarks>
    /// 1. Таймаут: <see cref="TimeoutException"/>
    /// </remarks>
    [ObservableProperty]
    private Exception? _exception;

    /// <summary>
    /// Человекочитаемое имя операции.
    /// </summary>
    [ObservableProperty]
    private string _name;

    /// <summary>
    /// Фактическое значение прогресса выполнения.
    /// </summary>
    private int _progress;

    /// <summary>
    /// Опрос запущен
    /// </summary>
    [ObservableProperty]
    private DateTime? _start;

    /// <summary>
    /// Статус операции.
    /// </summary>
    [ObservableProperty]
    private AtJobStatus _status;

    /// <summary>
    /// Источник токенов отмены.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new();
    #endregion

    #region Конструкторы задачи
    /// <summary>
    /// Создать элемент состояния операции
    /// </summary>
    /// <param name="nameProvider">
    /// Метод для  получения актуального имени операции.
    /// </param>
    public AtJob(Func<string> nameProvider)
    {
        // Name is filled at construction from the provider, so nameProvider must be non-null or
        // this call throws.
        _nameProvider = nameProvider;
        UpdateName();
    }

    /// <summary>
    /// Создать задачу, которую выполняет <see cref="Run"/>.
    /// </summary>
    public AtJob(Func<string> nameProvider, LongRunningOperationDelegate operation) : this(nameProvider)
    {
        _operation = operation;
    }

    #endregion

    #region Параметры задачи
    /// <summary>
    /// Фактическое значение прогресса выполнения
    /// установка которого контролируется своим геттером и сеттером.
    /// </summary>
    public int Progress
    {
        get => _progress;
        set
        {
            // Out-of-range values are clamped, not rejected: 150 becomes 100 and -5 becomes 0.
            if (value > 100)
            {
                value = 100;
            }

            if (value < 0)
            {
                value = 0;
            }

            _progress = value;
            // Raised on every set, even when the clamped value equals the current one.
            OnPropertyChanged("Progress");
        }
    }

    /// <summary>
    /// Токен на отмену выполнения.
    /// </summary>
    public CancellationToken CancellationToken => _cancellationTokenSource.Token;

    /// <summary>
    /// Признак отмены выполнения
    /// </summary>
    public bool IsCanceled => CancellationToken.IsCancellationRequested;
    #endregion

    #region Методы
    /// <inheritdoc/>
    public void Dispose()
    {
        // After Dispose, reading CancellationToken or IsCanceled, or calling Cancel, throws
        // ObjectDisposedException.
        _cancellationTokenSource.Dispose();
    }

    /// <summary>
    /// Актуализировать имя операции
    /// </summary>
    public void UpdateName()
    {
        Name = _nameProvider.Invoke();
    }
    #endregion

    /// <summary>
    /// Выполняет работу задачи: Running, затем Complete, Cancelled (отмена через <see cref="Cancel"/>)
    /// или Error (исключение сохраняется в Exception). Прогресс работы переносится в Progress.
    /// </summary>
    public async Task Run()
    {
        Start = DateTime.Now;
        Status = AtJobStatus.Running;
        try
        {
            if (_operation != null)
            {
                await _operation(data => Progress = data.Progress, CancellationToken);
            }

            Status = IsCanceled ? AtJobStatus.Cancelled : AtJobStatus.Complete;
        }
        catch (OperationCanceledException) when (IsCanceled)
        {
            Status = AtJobStatus.Cancelled;
        }
        catch (Exception ex)
        {
            Exception = ex;
            Status = AtJobStatus.Error;
        }
        finally
        {
            Complete = DateTime.Now;
        }
    }

    #region RelayCommands
    /// <summary>
    /// The toolkit generates a CancelCommand from this method for UI binding.
    /// </summary>
    [RelayCommand]
    public void Cancel()
    {
        _cancellationTokenSource.Cancel();
        // IsCanceled is computed from the token and has no setter, so its change must be announced
        // by hand.
        OnPropertyChanged("IsCanceled");
    }
    #endregion
}
