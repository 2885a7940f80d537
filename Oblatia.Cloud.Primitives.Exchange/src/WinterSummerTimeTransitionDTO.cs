/*
 * Carries a permission flag with the winter and summer clock-change moments.
 */
namespace Oblatia.Cloud.Primitives.Exchange;

public record WinterSummerTimeTransitionDTO(bool Permission, DateTimeTransition WinterTimeTransition,
                                            DateTimeTransition SummerTimeTransition);
