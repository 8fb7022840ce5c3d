using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration
{
    public static class ViewDataDictionaryExtensions
    {
        /// <summary>
        /// Hands a partial view the entries of the calling view that its own dictionary does not set,
        /// and the calling view's validation state.
        /// </summary>
        public static ViewDataDictionary InitializeBy(this ViewDataDictionary viewData, ViewDataDictionary parent)
        {
            if (parent == null)
                return viewData;
            foreach (var entry in parent)
                if (!viewData.ContainsKey(entry.Key))
                    viewData.Add(entry);
            viewData.ModelState.Merge(parent.ModelState);
            return viewData;
        }
    }
}
