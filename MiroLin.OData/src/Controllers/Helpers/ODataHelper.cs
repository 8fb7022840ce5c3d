using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.UriParser;

namespace MiroLin.OData.Controllers.Helpers
{
    public static class ODataHelper
    {
        /// <summary>
        /// Member paths of the $expand items, nested ones joined by dots (for example "Owner" and
        /// "Owner.Currency"), prefixed with prefix; these are the members a projection expands.
        /// </summary>
        public static string[] ProcessExpands(IEnumerable<SelectItem> items, string prefix)
        {
            if (items == null)
                return new string[0];
            var result = new List<string>();
            foreach (var item in items.OfType<ExpandedNavigationSelectItem>())
            {
                var path = prefix + string.Join(".", item.PathToNavigationProperty.Select(s => s.Identifier));
                result.Add(path);
                result.AddRange(ProcessExpands(item.SelectAndExpand?.SelectedItems, path + "."));
            }
            return result.ToArray();
        }
    }
}
