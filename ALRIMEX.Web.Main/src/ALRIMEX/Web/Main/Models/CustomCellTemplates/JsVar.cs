using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>The row fields (by column code) whose values, of type T, a portlet's client script reads; given to GetScript as its server data.</summary>
    public class JsVar<T>
    {
        public JsVar(params string[] names)
        {
            Names = names;
        }

        public IReadOnlyList<string> Names { get; }
    }
}
