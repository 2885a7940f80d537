/*
 * Wraps a sequence of definitions for one T so it can be passed around as a single typed object.
 */
using System.Collections.Generic;
namespace Oblatia.AdminTools.Libs.CEDevice.Internal
{
    public class DefinitionsCollection<T> 
    {
        public DefinitionsCollection(IEnumerable<Definition<T>> definitions)
        {
            Definitions = definitions;
        }

        public IEnumerable<Definition<T>> Definitions { get; }
    }
}
