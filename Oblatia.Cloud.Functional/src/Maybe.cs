/*
 * Models an optional value as an Either whose left side holds the value and whose right side holds
 * Unit for absence; the static class adds chaining and fallback helpers.
 */
namespace Oblatia.Cloud.Functional;

public static class Maybe {
    public static Maybe<T> From<T>(T value) => new (value);
    
    /// <summary>
    /// Returns self when it holds a value, otherwise other, which may itself be empty.
    /// </summary>
    public static Maybe<T> Or<T>(this Maybe<T> self, Maybe<T> other) => self.Status == Either<T, Unit>.EitherStatus.Left ? self : other;

    public static T Select<T>(this Maybe<T> self) {
        return self.Status == Either<T, Unit>.EitherStatus.Left 
            ? self.GetLeft() 
            : throw new InvalidOperationException("Value is None");
    }

    public static T SelectOr<T>(this Maybe<T> self, T onNone) => self.Status == Either<T, Unit>.EitherStatus.Left ? self.GetLeft() : onNone; 
    public static T SelectOrDefault<T>(this Maybe<T> self) => self.SelectOr(default(T)!);
}

public class Maybe<T> : Either<T, Unit> {
    private readonly bool _isValueSet;

    public Maybe(T value) : base(value)
    {
        // A null value is rejected here, so only the parameterless constructor or the implicit
        // conversion produces an empty Maybe.
        ArgumentNullException.ThrowIfNull(value, nameof(value));
        
        _isValueSet = true;
    }

    public Maybe() : base(Unit.Default)
    {
        _isValueSet = false;
    }
    
    public static readonly Maybe<T> None = new ();

    public bool HasValue => _isValueSet;
    public bool HasNoValue => !_isValueSet;

    public Maybe<T> Step(Action<T> action) {
        Process(onLeft: action);
        return this;
    }
    public Maybe<T> OnNone(Action action) {
        Process(onRight: _ => action());
        return this;
    }

    /// <summary>
    /// Unlike the constructor, null maps to an empty Maybe instead of throwing.
    /// </summary>
    public static implicit operator Maybe<T>(T value) => value is not null ? new Maybe<T>(value) : new Maybe<T>();
}
