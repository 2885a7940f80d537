/*
 * Holds one of two values, tagged by Status, or neither when built from an object that matches no
 * type argument. The constructors and the implicit conversions set the tag once. Match,
 * MatchAsync, MatchUntyped, GetLeft and GetRight check the tag first, then the stored field. They
 * throw InvalidOperationException for a none tag and InvalidDataException when the tagged field is
 * null. Process and ProcessAsync take an optional handler per side, while Match needs both. Is and
 * TryGet test the stored value's runtime type.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Oblatia.Cloud.Functional;

public class Either<TLeft, TRight> {
    /// <summary>
    /// Value 0 is none, which only the object constructor assigns, for input that matches neither
    /// type argument.
    /// </summary>
    public enum EitherStatus {
        none,
        Left,
        Right,
    }

    private readonly TLeft? _left;
    private readonly TRight? _right;

    public Either(TLeft left) {
        Status = EitherStatus.Left;
        _left = left;
        _right = default;
    }

    public Either(TRight right) {
        Status = EitherStatus.Right;
        _left = default;
        _right = right;
    }

    /// <summary>
    /// Patterns are tried in order, so a value matching both TLeft and TRight becomes Left; a null
    /// o matches neither type pattern and yields none.
    /// </summary>
    public Either(object o) {
        (_left, _right, Status) = o switch {
            TLeft l => (l, default(TRight), EitherStatus.Left),
            TRight r => (default(TLeft), r, EitherStatus.Right),
            _ => (default(TLeft), default(TRight), EitherStatus.none)
        };
    }

    /// <summary>
    /// Runs only the handler for the tagged side; a null handler for that side, or a none tag,
    /// makes the call do nothing. A null stored value on the tagged side throws before any handler
    /// runs.
    /// </summary>
    public void Process(Action<TLeft>? onLeft = null, Action<TRight>? onRight = null) {
        if (Status == EitherStatus.Left && onLeft != null) {
            if (_left is not {} left) {
                throw new InvalidDataException("Data corrupted");
            }

            onLeft(left);
        } else if (Status == EitherStatus.Right && onRight != null) {
            if (_right is not {} right) {
                throw new InvalidDataException("Data corrupted");
            }

            onRight(right);
        }
    }

    /// <summary>
    /// Not async, so the null check throws straight to the caller rather than inside a returned
    /// task; with no matching handler a completed task is returned.
    /// </summary>
    public Task ProcessAsync(Func<TLeft, CancellationToken, Task>? onLeft = null, Func<TRight, CancellationToken, Task>? onRight = null, CancellationToken cancellationToken = default) {
        if (Status == EitherStatus.Left && onLeft != null) {
            if (_left is not { } left) {
                throw new InvalidDataException("Data corrupted");
            }

            return onLeft(left, cancellationToken);
        }
        if (Status == EitherStatus.Right && onRight != null) {
            if (_right is not { } right) {
                throw new InvalidDataException("Data corrupted");
            }

            return onRight(right, cancellationToken);
        }

        return Task.CompletedTask;
    }

    public EitherStatus Status { get; }

    /// <summary>
    /// Unlike Process, both handlers are required and a none tag throws instead of doing nothing.
    /// </summary>
    public TResult Match<TResult>(Func<TLeft, TResult> onLeft, Func<TRight, TResult> onRight)
        => Status switch {
            EitherStatus.Left => onLeft(_left ?? throw new InvalidDataException("Data corrupted")),
            EitherStatus.Right => onRight(_right ?? throw new InvalidDataException("Data corrupted")),
            _ => throw new InvalidOperationException()
        };

    public async Task<TResult> MatchAsync<TResult>(Func<TLeft, Task<TResult>> onLeft, Func<TRight, Task<TResult>> onRight)
        => Status switch {
            EitherStatus.Left => await onLeft(_left ?? throw new InvalidDataException("Data corrupted")),
            EitherStatus.Right => await onRight(_right ?? throw new InvalidDataException("Data corrupted")),
            _ => throw new InvalidOperationException()
        };

    public TResult MatchUntyped<TResult>(Func<object, TResult> onLeft, Func<object, TResult> onRight)
        => Status switch {
            EitherStatus.Left => onLeft(_left ?? throw new InvalidDataException("Data corrupted")),
            EitherStatus.Right => onRight(_right ?? throw new InvalidDataException("Data corrupted")),
            _ => throw new InvalidOperationException()
        };

    public Type GetUnderlyingRightType() => typeof(TRight);
    public Type GetUnderlyingLeftType() => typeof(TLeft);

    /// <summary>
    /// Reading the wrong side throws InvalidOperationException, e.g. GetRight on an Either built
    /// from a TLeft.
    /// </summary>
    public TLeft GetLeft() => Status == EitherStatus.Left ? _left ?? throw new InvalidDataException("Data corrupted") : throw new InvalidOperationException();
    public TRight GetRight() => Status == EitherStatus.Right ? _right ?? throw new InvalidDataException("Data corrupted") : throw new InvalidOperationException();

    /// <summary>
    /// Tests the runtime type of the stored value, not the declared side: for Either&lt;object,
    /// string&gt; holding Left "a", Is&lt;string&gt;() is true. A null stored value gives false.
    /// </summary>
    public bool Is<T>() =>
        Status switch {
            EitherStatus.Left => _left is T,
            EitherStatus.Right => _right is T,
            _ => false
        };

    public bool TryGet<T>([MaybeNullWhen(false)] out T result) {
        result = default;
        object? value = Status switch {
            EitherStatus.Left => _left,
            EitherStatus.Right => _right,
            _ => null
        };

        if (value is T t) {
            result = t;
            return true;
        }

        return false;
    }

    public static implicit operator Either<TLeft, TRight>(TLeft left) => new Either<TLeft, TRight>(left);
    public static implicit operator Either<TLeft, TRight>(TRight right) => new Either<TLeft, TRight>(right);

    public override string ToString() => Status switch {
        EitherStatus.none => "NONE",
        EitherStatus.Left => $"Left {_left}",
        EitherStatus.Right => $"Right {_right}",
        _ => ""
    };
}
