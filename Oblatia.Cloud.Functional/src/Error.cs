/*
 * Describes a failure as a numeric code, a message and a tree of nested errors, with shared
 * instances for common HTTP-style codes. ToArray and Walk flatten that tree depth-first, and
 * IsSame compares two trees structurally.
 */
namespace Oblatia.Cloud.Functional;

public class Error {
    public static readonly Error BadEntity = new(400, "Bad entity");
    public static readonly Error NotFound = new(404, "Not found");
    public static readonly Error InternalError = new(500);
    public static readonly Error Forbid = new(403, "Not allowed");

    public int Code { get; init; }
    public string Message { get; init; }
    public ICollection<Error> Inner { get; init; }

    /// <summary>
    /// Code -1 marks an error built without a code.
    /// </summary>
    public Error() {
        Message = "";
        Inner = [];
        Code = -1;
    }

    public Error(int code) : this(code, "", Array.Empty<Error>()) {
    }

    public Error(int code, string message) : this(code, message, Array.Empty<Error>()) {
    }

    public Error(int code, string message, ICollection<Error> inner) {
        Code = code;
        Message = message;
        // A null collection passed in is replaced by an empty array, so Inner is non-null after
        // this constructor.
        Inner = inner ?? Array.Empty<Error>();
    }

    public override string ToString() => $"Error!\n" +
                                         $"Code : {Code};\n" +
                                         $"Message: {Message}\n" +
                                         $"InnerError: {Inner}\n";

    protected int CompareRecordValue(Error other) => 0;

    /// <summary>
    /// Same when codes and messages are equal, inner counts are equal, and each inner error of this
    /// one has some IsSame match, checked recursively, anywhere in the other's inner list.
    /// </summary>
    protected bool IsSame(Error other) {
        var codeIsSame = Code == other.Code;
        var messageIsSame = Message == other.Message;
        var innerIsSame = Inner?.Count == other.Inner?.Count;
        if (innerIsSame && Inner != null && other.Inner != null) {
            foreach (var it in Inner) {
                innerIsSame = other.Inner.Any(x => x.IsSame(it));
                if (!innerIsSame) {
                    break;
                }
            }
        }

        return codeIsSame && messageIsSame && innerIsSame;
    }

    public static Error CreateNotFound(string message) => new(404, message);

    /// <summary>
    /// Returns this error followed by its inner errors in depth-first pre-order: A with inner [B
    /// (inner C), D] gives [A, B, C, D].
    /// </summary>
    public Error[] ToArray() {
        List<Error> exceptions = [this];
        if (Inner is { Count: > 0 }) {
            foreach (var inner in Inner) {
                inner.Walk(exceptions);
            }
        }

        return exceptions.ToArray();
    }

    /// <summary>
    /// Appends to the caller's list rather than creating one, so repeated calls keep adding to it.
    /// </summary>
    public void Walk(List<Error> errors) {
        errors.Add(this);
        if (Inner is {Count: > 0}) {
            foreach (var e in Inner) {
                e.Walk(errors);
            }
        }
    }

    public static Error CreateBadEntity(string message) => new(400, message);
}
