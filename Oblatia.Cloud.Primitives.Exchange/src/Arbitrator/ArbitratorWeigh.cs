namespace Oblatia.Cloud.Primitives.Exchange.Arbitrator;

/// <summary>
/// Вес запроса арбитратора: 0 or a power of two. Callers pass the ushort weight read from the
/// device to Enum.IsDefined, so the underlying type is ushort.
/// </summary>
public enum ArbitratorWeigh : ushort
{
    Weigh0 = 0,
    Weigh1 = 1,
    Weigh2 = 2,
    Weigh4 = 4,
    Weigh8 = 8,
    Weigh16 = 16,
    Weigh32 = 32,
    Weigh64 = 64,
    Weigh128 = 128,
    Weigh256 = 256,
    Weigh512 = 512,
    Weigh1024 = 1024,
    Weigh2048 = 2048,
    Weigh4096 = 4096,
    Weigh8192 = 8192,
    Weigh16384 = 16384,
    Weigh32768 = 32768,
}
