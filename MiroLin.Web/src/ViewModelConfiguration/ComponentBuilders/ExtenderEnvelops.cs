/*
 * Produces the HTML and client-script hooks for the checkbox that turns an entity extender on or
 * off, plus the shared empty extender dictionary. The four public delegates fix two choices,
 * existing or absent extender and enabled or disabled checkbox, and all four lead to one renderer
 * that registers the client extenders script. The absent variants also schedule a document-ready
 * script that hides the extender's id element. Arguments arrive as a list of id, entity caption
 * and tab caption.
 */
using System;
using System.Collections.Generic;

using System.Web.Mvc;
using System.Web.WebPages;

using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {

	#region HelperClasses.
	internal static class EntityWithExtendersCardBuilderHlp {
		/// <summary>
		/// Shared empty result for entities without an extender property; it is one static
		/// instance.
		/// </summary>
		public static readonly System.Collections.IDictionary _noExtenderts = new Dictionary<Type, BL.IEntityExtender>();
	}

	internal static class ExtenderBuilder {

		#region HelperMethods.
		
		/// <summary>
		/// In batch mode the output is a caption label, a hidden span holding the removal-dialog
		/// message, and a nullable boolean input named by inputID that starts with no value.
		/// Otherwise it is a checkbox inside a div, checked when the extender exists, with an
		/// onchange call to the client extenders module carrying the ids and dialog text. When the
		/// extender is absent, the label carries the same data as attributes.
		/// </summary>
		private static MvcHtmlString ExtenderToHtml(IList<string> par, bool isExtenderExists, bool isForBatch = false, bool disableCheckbox = false) {
			JavascriptHelper.Create(WebPageContext.Current).Std("extenders");

			string inputID = "Input_" + par[0];
			
			if(isForBatch) {
				var labelForHeaderCheckboxBatch = new TagBuilder("label");
				labelForHeaderCheckboxBatch.MergeAttribute("for", inputID);
				labelForHeaderCheckboxBatch.InnerHtml = new TagBuilder("span").ToString() + string.Format(Cult.Inv(), SR.UseInExtender, par[1], par[2]);
				var divForHeaderCheckboxBatch = new TagBuilder("span");
				divForHeaderCheckboxBatch.AddCssClass("hidden");
				divForHeaderCheckboxBatch.MergeAttribute("name", inputID);
				divForHeaderCheckboxBatch.InnerHtml = string.Format(Cult.Inv(), SR.DelDlgExtenderContent, par[1], par[2]);
				return new MvcHtmlString(labelForHeaderCheckboxBatch?.ToString() + divForHeaderCheckboxBatch.ToString() + BooleanBuilder.GetNullableHtml(inputID, default(bool?), true)?.ToString());
			} else {
				var chb = new TagBuilder("input");
				chb.AddCssClass("extender-usage-check-box");
				chb.MergeAttribute("type", "checkbox");
				chb.MergeAttribute("id", inputID);
				if(disableCheckbox) {
					chb.MergeAttribute("disabled", "disabled");
				}

				string onChangeClientAction =
					$"braderex.moduleData[\"braderex.extenders\"].instance.addDeleteExtender(\"{inputID}\", \"{par[0]}\", \"hidden\", \"{string.Format(Cult.Inv(), SR.DelDlgExtenderContent, par[1], par[2])}\")";
				var lbl = new TagBuilder("label");
				if(isExtenderExists) {
					chb.MergeAttribute("checked", "checked");
				} else {
					lbl.AddCssClass("label-for-extender");
					lbl.MergeAttribute("extender-id", par[0]);
					lbl.MergeAttribute("extender-hidden-class", "hidden");
					lbl.MergeAttribute("extender-dialog-message", string.Format(Cult.Inv(), SR.DelDlgExtenderContent, par[1], par[2]));
				}

				chb.MergeAttribute("onchange", onChangeClientAction);
				lbl.MergeAttribute("for", inputID);
				lbl.InnerHtml = new TagBuilder("span").ToString() + string.Format(Cult.Inv(), SR.UseInExtender, par[1], par[2]);

				var sp = new TagBuilder("span");
				sp.AddCssClass("custom-checkmark");

				var div = new TagBuilder("div");
				div.AddCssClass("checkbox");
				div.InnerHtml = chb.ToString() + lbl.ToString() + sp.ToString();

				return new MvcHtmlString(div.ToString());
			}
		}

		#endregion

		#region Construtibles
		private static MvcHtmlString WithExtenderToHtml(object o, bool isForBatch) { return ExtenderToHtml(o as IList<string>, true, isForBatch); }
		private static MvcHtmlString WithExtenderDisableCheckboxToHtml(object o, bool isForBatch) { return ExtenderToHtml(o as IList<string>, true, isForBatch, true); }
				
		/// <summary>
		/// Accepts either a bare id string or the caption list, using its first item; a blank id
		/// schedules no script.
		/// </summary>
		private static void HiddenExtenderId(object o) {
			var idValHtmlId = o as string ?? (o as IList<string>)?[0];
			if(string.IsNullOrWhiteSpace(idValHtmlId)) {
				return;
			}

			//Убираем расширитель.
			JavascriptHelper.Create(WebPageContext.Current).AddOnDocumentReadyScript(
				"braderex.moduleData[\"braderex.extenders\"].instance.renameExtender($('#" + idValHtmlId + "'), false, 'hidden')"
			);
		}
		private static MvcHtmlString WithoutExtenderToHtml(object o, bool isForBatch) {
			HiddenExtenderId(o);

			return ExtenderToHtml(o as IList<string>, false, isForBatch);
		}
		private static MvcHtmlString WithoutExtenderDisableCheckboxToHtml(object o, bool isForBatch) {
			HiddenExtenderId(o);

			return ExtenderToHtml(o as IList<string>, false, isForBatch, true);
		}

		#endregion

		/// <summary>
		/// These delegates are what the card builder picks from for each extender tab.
		/// </summary>
		public static readonly Func<object, bool, object> WithoutExtenderToHtmlFunc = WithoutExtenderToHtml;
		public static readonly Func<object, bool, object> WithoutExtenderDisableCheckboxToHtmlFunc = WithoutExtenderDisableCheckboxToHtml;
		public static readonly Func<object, bool, object> WithExtenderToHtmlFunc = WithExtenderToHtml; 
		public static readonly Func<object, bool, object> WithExtenderDisableCheckboxToHtmlFunc = WithExtenderDisableCheckboxToHtml; 
	}
	#endregion
	
}
