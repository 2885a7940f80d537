/*
 * Marker attribute with no members, placed on the EF query specification classes.
 */
namespace Oblatia.AdminTools.Infrastructure.Storage;

internal class EfSpecificationAttribute : Attribute
{
}
