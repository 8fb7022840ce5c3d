using System;

using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
	//' Данный класс создает html-инструкции, реализующие возможность свернуть-сложить панель с любым содержимым при нажатии на ссылку.

	//' Принимаемые аргументы:
	//' 1. Внутренний html.
	//' 2. Заголовок ссылки.
	//' В результате получаем переменную в которой находится сложенная html-инструкция.
	public class HideShowPanelBuilder {

		private const string componentName = "contentToHide";

		private string InnerContent { get; }
		private string LinkTitle { get; }

		public HideShowPanelBuilder(string innerContent, string linkTitle) {
			InnerContent = innerContent;
			LinkTitle = linkTitle;
		}

		/// <summary>
		/// A new Guid per call keeps the content id unique when several panels are on one page, so
		/// each link toggles only its own block.
		/// </summary>
		public MvcHtmlString ToHtml() {
			var guid = Guid.NewGuid();

			var fieldsetTag = new TagBuilder("fieldset");

			var spanTag = new TagBuilder("span");
			var contentIdName = $"{componentName}_{guid}";
			spanTag.MergeAttribute("onclick", $"$('#{contentIdName}').toggle()");

			var aTag = new TagBuilder("a");
			aTag.MergeAttribute("href", "#");
			aTag.SetInnerText(LinkTitle);

			spanTag.InnerHtml += aTag;
			fieldsetTag.InnerHtml += spanTag;

			var contentToHideTag = new TagBuilder("div");
			contentToHideTag.MergeAttribute("id", contentIdName);
			// The content starts collapsed; the click handler sits on the span around the link,
			// and the "#" href may scroll the page to the top.
			contentToHideTag.MergeAttribute("style", "display:none");
			contentToHideTag.InnerHtml += InnerContent;

			fieldsetTag.InnerHtml += contentToHideTag;

			return new MvcHtmlString(fieldsetTag.ToString());
		}
	}
}
