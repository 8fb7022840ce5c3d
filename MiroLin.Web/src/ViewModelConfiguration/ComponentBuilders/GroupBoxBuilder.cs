using System;

using System.Web.Mvc;

using static System.FormattableString;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {

	#region GroupBoxBuilder
	//' Класс который будет возвращать сложенные html-инструкции в заключающие их теги.
	//' Принимаемые аргументы:
	//' 	1. Внутренний html.
	//' 	2. Заголовок.
	//' В результате получаем переменную в которой находится сложенная html-инструкция.
	public class GroupBoxBuilder {
		private string InnerContent { get; }
		private string Title { get; }

		public GroupBoxBuilder(string innerContent, string title = null) {
			InnerContent = innerContent;
			Title = title;
		}

		/// <summary>
		/// The legend is added only for a non-empty title; the title is HTML-encoded, the inner
		/// content is inserted as given.
		/// </summary>
		public MvcHtmlString ToHtml() {
			var fieldsetTag = new TagBuilder("fieldset");
			if(!string.IsNullOrEmpty(Title)) {
				var legend = new TagBuilder("legend");
				legend.SetInnerText(Title);
				fieldsetTag.InnerHtml += legend.ToString();
			}

			fieldsetTag.InnerHtml += InnerContent;
			return new MvcHtmlString(fieldsetTag.ToString());
		}

	}
	#endregion
}
