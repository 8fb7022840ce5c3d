/*
 * Exposes a settable MVC HtmlHelper so an implementer can be handed the helper it renders through.
 */
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public interface IHtmlHelperContainer
    {
        HtmlHelper HtmlHelper { get; set; }
    }
}
