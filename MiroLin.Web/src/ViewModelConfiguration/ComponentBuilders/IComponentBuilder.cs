using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Interface of all Component Builders
    /// </summary>
    public interface IComponentBuilder
    {
        /// <summary>
        /// Returns the finished component markup.
        /// </summary>
        MvcHtmlString ToHtml();
    }
}
