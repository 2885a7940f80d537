/*
 * Pairs an LCD backlight setting with the LCD inactivity mode; either may be null.
 */
#pragma warning disable CS1591
namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;


public record LcdBacklightModeDTO(LcdOperationModeWhenButtonsInactivity? LcdOperationModeWhenButtonsInactivity, LcdBacklight? LcdBacklight);
