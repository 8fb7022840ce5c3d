/*
 * Renders one hidden input whose name is the given property name, whose id comes from that name
 * through TagBuilder.GenerateId, and whose value is empty.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
	public class HiddenEmptyBuilder {
		private HiddenEmptyBuilder() : base() { }
		public HiddenEmptyBuilder(string propertyName) {
			// Whitespace-only names are rejected as well as null, both with ArgumentNullException.
			if(string.IsNullOrWhiteSpace(propertyName)) {
				throw new ArgumentNullException(nameof(propertyName)); 
			}

			PropertyName = propertyName;
		}

		public string PropertyName { get; set; }
		public MvcHtmlString ToHtml() {
			var input = new TagBuilder("input");
			input.GenerateId(PropertyName);
			input.MergeAttribute("name", PropertyName);
			input.MergeAttribute("type", HtmlHelper.GetInputTypeString(InputType.Hidden));
			input.MergeAttribute("value", string.Empty);

			return new MvcHtmlString(input.ToString());
		}
	}
}
