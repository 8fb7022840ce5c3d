/*
 * Describes a Kendo cash-flow grid for views: it gives action URLs, builds client-side column
 * templates and decides which CashFlowModel fields are read-only. Read-only sets are held as
 * lambda expressions and matched by the member each one touches. ConfigureFieldsEditability pushes
 * the general set into the Kendo data source, so SetReadonlyFields must run before it. Subclasses
 * override GetRateUrl and GetContextDataHandler, which default to an empty URL and a JavaScript
 * null.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.Web.Controllers;
using MiroLin.BL.Direction;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models.CashGrid {
	public class CashFlowsGridModel : BaseGridModel {
		/// <summary>
		/// Resolved from the container on each construction, and used only for the symbols the
		/// IsDebit column shows.
		/// </summary>
		private readonly ICashDirectionConverter _converter = IocContainer.Get<ICashDirectionConverter>();
		public bool Editable { get; set; } = true;
		public CashFlowsGridModel(string entityPathSuffix) : base(entityPathSuffix) { }
		public bool RenderTemplate { get; set; }
		public string Header { get; set; }
		public string GridId { get; set; }
		public string DetailTemplateId { get; set; }
		public List<CashFlowModel> Flows { get; set; }
		public static string GetDeleteUrl() {
			return ControllerTools.GetControllerActionLink<CashGridController>(c => c.DeleteFlow(0), null);
		}
		public static string GetValueDateUrl() {
			return ControllerTools.GetControllerActionLink<CashGridController>(c => c.GetValueDate(null, null, null), null);
		}
		public virtual string GetRateUrl() => string.Empty;
		public virtual string GetContextDataHandler() => "null";
		public string GetColumnClientTemplate(string name, Type type) {
			// IsDebit gets a hand-written Kendo template that picks between two symbols on the
			// client; every other column uses the base helpers, keyed by its name and type.
			var template = name == nameof(CashFlowModel.IsDebit)
				? $"#= (IsDebit === true) ? '{_converter.BoolToSymbol(true)}' : '{_converter.BoolToSymbol(false)}' #"
				: GetGridColumnTemplate(type, GetValueClientTemplateStr(name, type, typeof(CashFlowModel), name, ViewColumnModifier.None));
			// Kendo treats # as template code, so a template nested in another template must
			// escape it as \# to be evaluated per row rather than by the outer template.
			return RenderTemplate ? template.Replace("#", @"\#") : template;
		}
		protected IReadOnlyCollection<Expression<Func<CashFlowModel, object>>> ReadonlyFields { get; set; }
		public bool IsReadOnlyField(Expression<Func<CashFlowModel, object>> fieldExpr) {
			if (fieldExpr == null)
				throw new ArgumentNullException(nameof(fieldExpr));
			// With no set, even IsDebit reports false, unlike ConfigureFieldsEditability, which
			// always locks it.
			if (ReadonlyFields == null)
				return false;
			// Value-type properties are boxed to object, so their lambdas compile to a Convert
			// node around the member; e => e.IsDebit arrives as a UnaryExpression and is matched
			// through its operand.
			var me = fieldExpr.Body as MemberExpression;
			if (me == null) {
				var ue = fieldExpr.Body as UnaryExpression;
				var ume = ue?.Operand as MemberExpression;
				if (ume != null)
					return string.CompareOrdinal(ume.Member.Name, nameof(CashFlowModel.IsDebit)) ==
						   0 || ReadonlyFields.Any(f => (f.Body as UnaryExpression)?.Operand is MemberExpression umef && umef.Member == ume.Member);
				return ReadonlyFields.Any(f => f.Body == fieldExpr.Body);
			}
			return string.CompareOrdinal(me.Member.Name, nameof(CashFlowModel.IsDebit)) ==
				   0 || ReadonlyFields.Any(f => (f.Body as MemberExpression)?.Member == me.Member);
		}
		protected IReadOnlyCollection<Expression<Func<CashFlowModel, object>>> ReadonlyConditionalFields { get; set; }
		public bool IsReadOnlyConditionalField(Expression<Func<CashFlowModel, object>> fieldExpr) {
			return IsReadOnlyField(ReadonlyConditionalFields, fieldExpr);
		}
		protected IReadOnlyCollection<Expression<Func<CashFlowModel, object>>> ReadonlyCreationFields { get; set; }
		public bool IsReadOnlyCreationField(Expression<Func<CashFlowModel, object>> fieldExpr) {
			return IsReadOnlyField(ReadonlyCreationFields, fieldExpr);
		}
		/// <summary>
		/// Same matching as the public overload but without the IsDebit rule, so it reports only
		/// what the given set lists.
		/// </summary>
		private static bool IsReadOnlyField(
			IReadOnlyCollection<Expression<Func<CashFlowModel, object>>> readOnlyFields,
			Expression<Func<CashFlowModel, object>> fieldExpr) {
			if (fieldExpr == null)
				throw new ArgumentNullException(nameof(fieldExpr));
			if (readOnlyFields == null)
				return false;
			var me = fieldExpr.Body as MemberExpression;
			if (me == null) {
				var ue = fieldExpr.Body as UnaryExpression;
				var ume = ue?.Operand as MemberExpression;
				if (ume != null)
					return readOnlyFields.Any(f =>
						(f.Body as UnaryExpression)?.Operand is MemberExpression umef && umef.Member == ume.Member);
				return readOnlyFields.Any(f => f.Body == fieldExpr.Body);
			}
			return readOnlyFields.Any(f => (f.Body as MemberExpression)?.Member == me.Member);
		}

		public void SetReadonlyFields(IReadOnlyCollection<Expression<Func<CashFlowModel, object>>> fields) {
			ReadonlyFields = fields;
		}

		public void ConfigureFieldsEditability(DataSourceModelDescriptorFactory<CashFlowModel> model) {
			if(model == null)
				throw new ArgumentNullException(nameof(model));

			// Locked before the null check, so IsDebit is never editable in the data source.
			model.Field(e => e.IsDebit).Editable(false);
			
			if(ReadonlyFields == null)
				return;
			
			foreach(var field in ReadonlyFields) {
				var member = field.ToMemberExpression();
				model.Field(member.Member.Name, member.Type).Editable(false);
			}
		}
	}
}
