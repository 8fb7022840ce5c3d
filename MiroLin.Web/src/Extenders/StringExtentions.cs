using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Web.Modularity;

namespace MiroLin.Web.Extenders
{
	/// <summary>
	/// Styring helper methods
	/// </summary>
	public static class StringExtentions
	{
		/// <summary>
		/// Gets the name of the without property suffixes.
		/// </summary>
		/// <param name="str">The property name.</param>
		/// <returns>Property name without suffixes designated to generate lookups(combo and autocomplete)</returns>
		public static string GetPropertyWoSuffixes(this string str)
		{
			// Each suffix is trimmed once in this order, so a name ending in "_DDL_Id_SSL_Id"
			// loses both, while "_SSL_Id_DDL_Id" keeps "_SSL_Id".
			return str.TrimEnd("_SSL_Id").TrimEnd("_DDL_Id");
		}

		/// <summary>
		/// Determines whether the specified property name is suffixed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="suffix">The suffix.</param>
		/// <returns>True | False</returns>
		public static bool IsSuffixed(this string propertyName, string suffix)
		{
			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}
			// The suffix match is case-sensitive, so "Name_ssl_id" is not treated as suffixed.
			return propertyName.EndsWith(suffix, StringComparison.InvariantCulture);
		}

		/// <summary>
		/// Determines whether the specified property name is suffixed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>True | False</returns> 
		public static bool IsPropertySuffixed(this string propertyName)
		{
			return (propertyName.IsSuffixed("_SSL_Id") || propertyName.IsSuffixed("_DDL_Id"));
		}

		/// <summary>
		/// Replaces the html special characters by their encoded equivalents
		/// </summary>
		/// <param name="s">string to be processed</param>
		/// <returns></returns>
		public static string HtmlEncode(this string s)
		{
			return HttpUtility.HtmlEncode(s);
		}

		/// <summary>
		/// Replaces endcoding of html special characters by their encoded equivalents back to char
		/// </summary>
		/// <param name="s">string to be processed</param>
		/// <returns></returns>
		public static string HtmlDecode(this string s)
		{
			return HttpUtility.HtmlDecode(s);
		}

		/// <summary>
		/// Extracts the index from complex indexed property name like: propertyName[conditionIndex].AnotherProperty. The result should be cnditionIndex
		/// </summary>
		/// <param name="indexedPropertyName">indexed property name</param>
		/// <returns>index</returns>
		public static int? GetIndex(this string indexedPropertyName)
		{
			if (indexedPropertyName == null)
			{
				throw new ArgumentNullException("indexedPropertyName");
			}
			int indxOpen = indexedPropertyName.IndexOf('[');
			if (indxOpen < 0)
			{
				return null;
			}
			// Only the first '[' and the first ']' are used, so "a[2].b[5]" gives 2, and a ']'
			// that comes before the '[' makes the substring length negative and throws.
			int indxClose = indexedPropertyName.IndexOf(']');
			if (indxClose < 0)
			{
				return null;
			}
			int index;
			// Anything that is not a plain integer between the brackets, such as "a[]" or "a[x]",
			// gives null rather than an error.
			if (!int.TryParse(indexedPropertyName.Substring(indxOpen + 1, indxClose - indxOpen - 1), out index))
			{
				return null;
			}
			return index;
		}

		/// <summary>
		/// Creates <see cref="MvcHtmlString"/> based on current string
		/// </summary>
		/// <param name="s">string which needs to be encoded as <see cref="MvcHtmlString"/></param>
		/// <returns><see cref="MvcHtmlString"/> based on its input</returns>
		public static MvcHtmlString ToMvcHtmlString(this string s)
		{
			return new MvcHtmlString(s);
		}

		/// <summary>
		/// Gets the index of a new attribute value start index
		/// </summary>
		/// <param name="html">the html where to search</param>
		/// <param name="attribute">the attribute we're looking</param>
		/// <param name="startIndex">the index in hrml string where to start search</param>
		/// <returns></returns>
		public static int GetHtmlAttributeValueStartIndex(this string html, string attribute, int startIndex)
		{
			if (html == null)
			{
				throw new ArgumentNullException("html");
			}
			// The leading space and the opening double quote are required, so attributes at the
			// very start, without a preceding space or written with single quotes are not found.
			string searchPattern = " " + attribute + "=\"";
			var index = html.IndexOf(searchPattern, startIndex, StringComparison.InvariantCulture);
			if (index >= 0)
			{
				// The returned index points just past the opening quote, for example 9 for "
				// class=\"" found at 0 in a longer string.
				return index + searchPattern.Length;
			}
			return index;
		}

		/// <summary>
		/// Recursive function to replace many instances of the same attribute within the same string
		/// </summary>
		/// <param name="html">hrml string</param>
		/// <param name="attribute">the attribute for which value needs to be found</param>
		/// <param name="newValue">the value to which we 'll update the attribute</param>
		/// <param name="startFromIndex">The start from index.</param>
		/// <returns>the modified html</returns>
		public static string ReplaceHtmlAttribute(this string html, string attribute, string newValue, int startFromIndex = 0)
		{
			if (html == null)
			{
				throw new ArgumentNullException("html");
			}
			int valueStartIndex = html.GetHtmlAttributeValueStartIndex(attribute, startFromIndex);
			if (valueStartIndex < 0)
			{
				return html;
			}
			// The value runs to the next double quote searched from the value start, so
			// an empty value ("") has length zero.
			var oldValue = html.Substring(valueStartIndex,
										  html.IndexOf("\"", valueStartIndex, StringComparison.InvariantCulture) - valueStartIndex);
			html = html.Substring(0, valueStartIndex) + newValue + html.Substring(valueStartIndex + oldValue.Length);
			// The search resumes from the start of the value just written, so each recursion
			// consumes one occurrence; a newValue containing the search pattern would be matched
			// again.
			return ReplaceHtmlAttribute(html, attribute, newValue, valueStartIndex);
		}

		/// <summary>
		/// Encodes the single and double quotes
		/// </summary>
		/// <param name="html">the html to be encoded</param>
		/// <returns>encoded html</returns>
		public static string EncodeQuotes(this string html)
		{
			if (html == null)
			{
				throw new ArgumentNullException("html");
			}
			// Quotes are escaped with backslashes for use inside script string literals, not
			// HTML-encoded.
			return html.Replace("'", @"\'").Replace("\"", "\\\"");
		}

		/// <summary>
		/// Returns the localized Area Name
		/// </summary>
		/// <param name="areaName">Name of the area.</param>
		/// <returns>Localized area name</returns>
		public static string GetLocalizedAreaName(this string areaName)
		{
			// Only the stored area name is lower-cased, so areaName must already be lower-case to
			// match; null is returned when no repository matches.
			return IocContainer.GetAll<IWebRepository>().FirstOrDefault(t => String.CompareOrdinal(t.AreaName.ToLowerInvariant(), areaName) == 0)?.GuiAreaName;
		}

	}
}
