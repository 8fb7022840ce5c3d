using System.Collections.Generic;

namespace MiroLin.Web.Widgets
{
   /// <summary>
   ///     Provides a way for getting list of available categories
   /// </summary>
   public interface IEnumProvider
   {
      /// <summary>
      /// Parallel lists; the same index is expected to describe one category.
      /// </summary>
      IReadOnlyList<string> Values { get; }
      IReadOnlyList<string> Names { get; }
      IReadOnlyList<string> Groups { get; }
   }
}
