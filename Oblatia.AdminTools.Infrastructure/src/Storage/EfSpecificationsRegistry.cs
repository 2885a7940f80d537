/*
 * Resolves a specification instance by its interface type from the collection given at
 * construction.
 */
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Infrastructure.Storage;

public class EfSpecificationsRegistry : ISpecificationsRegistry
{
   public EfSpecificationsRegistry(IEnumerable<ISpecification> specifications)
   {
      // The collection is enumerated once and copied, so later lookups scan a fixed list.
      _specifications = specifications.ToList();
   }

   public T GetSpecification<T>() where T : ISpecification
   {
      // The first entry whose runtime type is assignable to T wins, so the list order decides when
      // several match; if none matches, the method throws with T's name.
      ISpecification? specification = _specifications.FirstOrDefault(x => x.GetType().IsAssignableTo(typeof(T)));
      if (specification is T t)
         return t;
      throw new NullReferenceException("Specification could not be found for " + typeof(T).Name);
   }

   private readonly List<ISpecification> _specifications;
}
