/*
 * Renders a collection of attached files as the "AttachmentsPanel" partial inside a
 * "card-attachments" div, using the multi-file model from the base builder.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
	public class FileStoreSetBuilder: BaseFileStoreBuilder
	{
		public const string TypeName = "FileStoreSet";

		public FileStoreSetBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
			: base(helper, propertyName, isForEdit)
		{
		}

		public MvcHtmlString ToHtml()
		{
			// Any "ModelState" entry in the view data suppresses the panel and yields empty HTML.
			if (this.HtmlHelper.ViewData["ModelState"] != null)
			{
				return new MvcHtmlString(string.Empty);
			}

			var div = new TagBuilder("div");
			div.AddCssClass("card-attachments");

			div.InnerHtml = this.HtmlHelper.Partial("AttachmentsPanel", this.GetAttachmentsModel(), this.HtmlHelper.ViewData).ToString();

			return new MvcHtmlString(div.ToString());
		}		
	}
}
