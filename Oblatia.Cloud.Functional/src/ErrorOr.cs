/*
 * Specializes Either so the left side carries a successful value and the right side carries an
 * Error, adding value and error helpers on top.
 */
namespace Oblatia.Cloud.Functional;

public class ErrorOr<T> : Either<T, Error> {
    public ErrorOr(T value) : base(value) {
    }

    public ErrorOr(Error error) : base(error) {
    }

    public bool IsError => Status == EitherStatus.Right;

    /// <summary>
    /// Throws InvalidOperationException when an error is held instead of returning it.
    /// </summary>
    public T GetValue() {
        if (IsError) throw new InvalidOperationException();
        return GetLeft();
    }

    /// <summary>
    /// Each helper runs its action only when the matching side is held.
    /// </summary>
    public void OnError(Action<Error> action) => Process(onRight: action);
    public void OnValue(Action<T> action) => Process(onLeft: action);

    public async Task OnErrorAsync(Func<Error, CancellationToken, Task> action, CancellationToken cancellationToken = default) => await ProcessAsync(onRight: action, cancellationToken: cancellationToken);
    public async Task OnValueAsync(Func<T, CancellationToken, Task> action, CancellationToken cancellationToken = default) => await ProcessAsync(onLeft: action, cancellationToken: cancellationToken);

    public static implicit operator ErrorOr<T>(Error e) => new (e);
    public static implicit operator ErrorOr<T>(T it) => new (it);
}
