/*
 * Holds a name and value pair of strings, both null until set.
 */
namespace Oblatia.AdminTools.DataModel
{
    public class Tag
    {
        public string? Name { get; set; }
        public string? Value { get; set; }
    }
}
