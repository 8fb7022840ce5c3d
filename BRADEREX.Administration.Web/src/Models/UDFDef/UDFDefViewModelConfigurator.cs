/*
 * Sets up how the UDF definition view model is laid out for display and editing: which entity
 * properties appear, their order, their grouping into responsive Bootstrap grids and pages, and
 * which are skipped. InitializeCustomDisplay passes a running counter through five private Init
 * helpers in a fixed sequence. Each helper increments the counter before every property order it
 * assigns and returns the new value, so properties defined by later helpers sort after earlier
 * ones. Each helper builds its own PropertyGroup, and some of those groups carry a custom group
 * id.
 */
using BRADEREX.Administration.Web.Models.UDFDef;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.UDF;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.UDFDef
{
	public class UDFDefViewModelConfigurator : ViewModelConfigurator<UDFDefVM, Int32>
	{
		/// <summary>
		/// Takes the current order counter and returns it after three increments (ClassId, UDFTp,
		/// Order). For example, entering with 0 assigns orders 1, 2 and 3 and returns 3.
		/// </summary>
		private Int32 InitGeneralGroup(Int32 i)
		{
			// A single column setting with four positional widths, Col4 for the first two and
			// Col12 for the last two. All three ordered properties below use setting index 0.
			var colSettings = new[] { new ResponsiveColumnSettings(
				new ColumnBootstrap(
					BootstrapColumnWidth.Col4,
					BootstrapColumnWidth.Col4,
					BootstrapColumnWidth.Col12,
					BootstrapColumnWidth.Col12
				))
			};
			var generalGroup = new PropertyGroup(
				() => SR.General,
				new FullResponsiveGridLayoutBuilder(
					new PropertiesLayoutBuilder(), true, null, colSettings));

			#region Данные UDF

			//Не показывать иерархию и пути к элементам иерархии для UDF.
			Define(e => e.Entity.EntityPath).SetToSkip();

			// The UDF type tree is supplied through a delegate instead of being built here. The
			// display name comes from the shared business-layer resources, not the local SR.
			Define(e => e.Entity.ClassId).SetPropertyOrder(++i).SetDropDownTree(
				() => DropDownTreeHelper.GetUdfTypesTree()).SetAdditionalHtmlAttributes(new
				{
					style = @"width:100%;",
					@class = "form-control"
				}).SetGroup(generalGroup).SetResponsiveColumnSettingOrder(0).SetDisplayName(MiroLin.Tech.BL.SR.EntityName);
			// Takes no order number or group; only SetHiddenInput(false) is applied.
			Define(e => e.Entity.Entity).SetHiddenInput(false);
			Define(e => e.Entity.UDFTp).SetPropertyOrder(++i).SetLookupDisplayProperty<MiroLin.Tech.BL.UDF.UDFType>(e => e.Code).SetResponsiveColumnSettingOrder(0).SetGroup(generalGroup);
			Define(e => e.Entity.Order).SetPropertyOrder(++i).SetResponsiveColumnSettingOrder(0).SetGroup(generalGroup);

			#endregion

			return i;
		}

		/// <summary>
		/// Places six properties in one behavior group, split across two pages (General and
		/// Validation) of a single page group. QSetPage is a local function that captures i, so
		/// each call advances the outer counter. The return executes after all six calls. For
		/// example, entering with 3 assigns orders 4 to 9 and returns 9.
		/// </summary>
		private Int32 InitCommonBehavior(Int32 i)
		{
			// Index 0 is Col3 on lg and full width elsewhere. Index 1 is full width at every size.
			// The four flag and mode fields use index 0, and the two multiline fields use index 1.
			var colSettings1 = new[] {
				new ResponsiveColumnSettings(new ColumnBootstrap(lg: BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col12, xs: BootstrapColumnWidth.Col12)),
				new ResponsiveColumnSettings(new ColumnBootstrap(lg: BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col12, xs: BootstrapColumnWidth.Col12)),};
			var behaviorCategory = new PropertyGroup(() => SR.Behavior,
				new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, colSettings1), customGroupId: "commonValuePanel");
			var pageGr = new PageGroup(1, false);
			var page1 = new Page(() => SR.General);
			var page2 = new Page(() => MiroLin.Tech.BL.SR.Validation);

			QSetPage(e => e.Entity.IsRequired, page1);
			QSetPage(e => e.Entity.ValueMode, page1);
			QSetPage(e => e.Entity.RecalculationType, page1);
			QSetPage(e => e.Entity.IsReadOnly, page1);

			// AllowHtml lets MVC model binding accept markup in this field without request
			// validation rejecting it. The explicit id "valueField" is rendered on the textarea.
			QSetPage(e => e.Entity.DefaultVal, page1, 1).SetResponsiveColumnSettingOrder(1).SetDataType(DataType.MultilineText)
			.SetAdditionalHtmlAttributes(new { rows = 4, style = @"width:100%;", id = "valueField" })
			.AddAttribute(new AllowHtmlAttribute());

			QSetPage(e => e.Entity.ValidationScript, page2, 1).SetResponsiveColumnSettingOrder(1).SetDataType(DataType.MultilineText)
			.SetAdditionalHtmlAttributes(new { rows = 4, style = @"width:100%;" })
			.AddAttribute(new AllowHtmlAttribute());

			return i;

			// Defines a property, gives it the next order, and attaches it to behaviorCategory on
			// page pg of pageGr. colSetOrder defaults to column setting 0.
			PropertyMetadataDescriptor QSetPage<TPropertyType>(
				Expression<Func<EntityWithExtenders<UDFDefVM, int>, TPropertyType>> getPropertyExpression,
				Page pg,
				int colSetOrder = 0)
			{
				PropertyMetadataDescriptor pmd = Define(getPropertyExpression);
				int order = ++i;
				return pmd.SetPropertyOrder(order)
					.SetGroup(behaviorCategory)
					.SetPageToGroup(pageGr, pg)
					.SetResponsiveColumnSettingOrder(colSetOrder);
			}
		}

		/// <summary>
		/// Renders Condition2Values as a table in a "Calculated" group. Its row fields go into a
		/// separate untitled group with three column settings. The layout slots (Condition 1,
		/// ConditionResultValue 0, Value 2) differ from property order. Six increments occur here;
		/// Owner is skipped and takes no number.
		/// </summary>
		private Int32 InitConditionValue(Int32 i)
		{
			PropertyGroup conditionDefValues = new PropertyGroup(
				() => SR.Calculated,
				new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null), customGroupId: "conditionGroupPanel");
			var colSettings = new[] { new ResponsiveColumnSettings(
				new ColumnBootstrap(
					BootstrapColumnWidth.Col1,
					BootstrapColumnWidth.Col4,
					BootstrapColumnWidth.Col12,
					BootstrapColumnWidth.Col12)),
				new ResponsiveColumnSettings(
				new ColumnBootstrap(
					BootstrapColumnWidth.Col6,
					BootstrapColumnWidth.Col8,
					BootstrapColumnWidth.Col12,
					BootstrapColumnWidth.Col12)),
				new ResponsiveColumnSettings(
				new ColumnBootstrap(
					BootstrapColumnWidth.Col5,
					BootstrapColumnWidth.Col12,
					BootstrapColumnWidth.Col12,
					BootstrapColumnWidth.Col12))
			};
			var byConditionGroup = new PropertyGroup(
				null,
				new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, colSettings), customGroupId: "byCondGroupPanel");
			Define(e => e.Entity.Condition2Values).SetPropertyOrder(++i).SetGroup(conditionDefValues).SetCustomType(CustomType.Table);
			// The single-select lookup for EntityCondition is filtered so its ClassId follows the
			// ClassId of the UDFDefVM being edited.
			DefineChildItem(x => x.Entity.Condition2Values, x => x.Condition)
				.SetPropertyOrder(++i).SetGroup(byConditionGroup)
				.SetResponsiveColumnSettingOrder(1)
				.SetSingleSelectLookup(typeof(EntityCondition), true)
				.SetPropertyFilteredBy(PropertyPathInfo.New<UDFDefVM>(x => x.ClassId), PropertyPathInfo.New<EntityCondition>(x => x.ClassId))
				.SetAdditionalHtmlAttributes(new { @class = "conditionSSL" })
				.SetDisplayName(SR.IfCondition);
			DefineChildItem(x => x.Entity.Condition2Values, x => x.ConditionResultValue)
				.SetPropertyOrder(++i).SetGroup(byConditionGroup)
				.SetResponsiveColumnSettingOrder(0)
				.SetDisplayName(SR.Is);
			DefineChildItem(x => x.Entity.Condition2Values, x => x.Value)
				.SetPropertyOrder(++i).SetGroup(byConditionGroup)
				.SetResponsiveColumnSettingOrder(2)
				.SetAdditionalHtmlAttributes(new { @class = "valueField" })
				.SetDisplayName(SR.Then);
			// Id and Order still receive order numbers and sit in the row group, with
			// SetHiddenInput(false) applied. Order also carries the "conditionOrder" CSS class.
			DefineChildItem(e => e.Entity.Condition2Values, r => r.Id)
				.SetPropertyOrder(++i).SetGroup(byConditionGroup)
				.SetHiddenInput(false);
			DefineChildItem(e => e.Entity.Condition2Values, r => r.Order)
				.SetPropertyOrder(++i).SetGroup(byConditionGroup)
				.SetAdditionalHtmlAttributes(new { @class = "conditionOrder" }).SetHiddenInput(false);
			DefineChildItem(e => e.Entity.Condition2Values, r => r.Owner).SetToSkip();

			return i;
		}

		/// <summary>
		/// Adds one property, CalculatedVal, so the counter advances by exactly one. The display
		/// name is a literal rather than a resource string.
		/// </summary>
		private Int32 InitScriptValue(Int32 i)
		{
			// This group, the condition group and the template group share the SR.Calculated title
			// and are told apart only by their customGroupId.
			PropertyGroup scriptGroup = new PropertyGroup(
				() => SR.Calculated,
				new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null), customGroupId: "scriptGroupPanel");

			Define(e => e.Entity.CalculatedVal).SetPropertyOrder(++i).SetGroup(scriptGroup).SetDataType(DataType.MultilineText)
			.SetAdditionalHtmlAttributes(new { rows = 4, style = @"width:100%;" }).SetDisplayName("Script")
			.AddAttribute(new AllowHtmlAttribute());
			return i;
		}

		/// <summary>
		/// Adds one property, CalcTemplate. It is a TicketTemplate lookup restricted to templates
		/// whose Mode equals the string value of ReportTable and whose ClassId matches the edited
		/// item's ClassId.
		/// </summary>
		private Int32 InitTemplateValue(Int32 i)
		{
			PropertyGroup templateGroup = new PropertyGroup(
				() => SR.Calculated,
				new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null), customGroupId: "templateGroupPanel");

			Define(e => e.Entity.CalcTemplate).SetPropertyOrder(++i).SetGroup(templateGroup).SetSingleSelectLookup(typeof(TicketTemplate), true)
			.SetLookupPropertyFilters(new EntityFilterParametersBuilder<TicketTemplate, long>
			{
				{ c => c.Mode, FilterOperator.Equal, TicketMode.ReportTable.ToStringEnumVal() }
			})
			.SetPropertyFilteredBy(PropertyPathInfo.New<UDFDefVM>(x => x.ClassId), PropertyPathInfo.New<TicketTemplate>(x => x.ClassId));

			return i;
		}

		#region Skip propertes

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			// Call order decides sort order. General takes 1–3, behavior 4–9, script 10, condition
			// 11–16 and template 17, so the script field precedes the condition table.
			var i = 0;

			#region Factory methods

			i = this.InitGeneralGroup(i);
			i = this.InitCommonBehavior(i);
			i = this.InitScriptValue(i);
			i = this.InitConditionValue(i);
			i = this.InitTemplateValue(i);
			#endregion

			#region skip properties

			// Skipped properties get no order number, so they do not shift the numbering above.
			Define(e => e.Entity.Owner).SetToSkip();
			Define(e => e.Entity.Default).SetToSkip();
			Define(e => e.Entity.WithExtenders).SetToSkip();
			Define(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();
			#endregion
		}
		#endregion
	}
}
