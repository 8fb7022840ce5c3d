/*
 * Configures how a view-parameters model is shown and edited in a grid settings form.
 * InitializeCustomDisplay overrides the base configurator's hook. It defines four responsive
 * column width sets and hands them to ConfigureProperties for the view name. It then places the
 * grid type and paging-related properties in a group built on the same widths, numbering them from
 * 3. Collection and layout properties are skipped, and the two entity path values are kept as
 * hidden inputs.
 */
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public class EntitySpecificViewParametersVmConfigurator<TViewParamsModel> : EntityProjectionSettingVmConfigurator<TViewParamsModel>
		where TViewParamsModel : EntityViewParameters, new()
	{
		protected virtual PropertyGroup GetEntitySpecificGroup()
		{
			// Each call builds a new layout builder and group, so callers never share an instance,
			// and the custom group id marks the group as the entity-specific one.
			var propertiesLayoutBuilder = new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(isForEdit: true), true, null, 3, 0);
			var entSpecificGroup = new PropertyGroup(null, propertiesLayoutBuilder, customGroupId: "entity-specific-params");
			return entSpecificGroup;
		}

		/// <inheritdoc />
		protected override void InitializeCustomDisplay()
		{
			// Widths follow the 12-column Bootstrap grid. For example, the first set takes 3 of 12
			// columns on large screens, half the row at md, and the full row at sm and xs.
			var columns = new[]
				{
					new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col6, sm: BootstrapColumnWidth.Col12,
																	xs: BootstrapColumnWidth.Col12)),
					new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col12,
																	xs: BootstrapColumnWidth.Col12)),
					new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, md: BootstrapColumnWidth.Col6, sm: BootstrapColumnWidth.Col12,
																	xs: BootstrapColumnWidth.Col12)),
					new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, md: BootstrapColumnWidth.Col4, sm: BootstrapColumnWidth.Col12,
																	xs: BootstrapColumnWidth.Col12))
				};

			// The same columns array feeds both ConfigureProperties and the group builder below,
			// so both use one set of widths.
			ConfigureProperties(SR.ViewName, columns);


			// Each following Define pre-increments position, so GridType gets 3, PagingDisabled 4,
			// ForeverScroll 5, OnlyTopRecords 6 and PageSize 7.
			var position = 3;
			var propertiesLayoutBuilder = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(isForEdit: true), true, null, columns);
			var entSpecificGroup = new PropertyGroup(null, propertiesLayoutBuilder);

			// All five grouped properties use column setting 0, the first width set. Only GridType
			// and PageSize are made editable.
			Define(model => model.GridType).SetPropertyOrder(position).SetGroup(entSpecificGroup).SetResponsiveColumnSettingOrder(0).SetEditable();
			Define(model => model.PagingDisabled).SetPropertyOrder(++position).SetGroup(entSpecificGroup).SetResponsiveColumnSettingOrder(0).SetEditable(false);

			Define(model => model.ForeverScroll).SetPropertyOrder(++position).SetFollowingHiddenPlaceholder().SetGroup(entSpecificGroup).SetResponsiveColumnSettingOrder(0).SetEditable(false);
			Define(model => model.OnlyTopRecords).SetPropertyOrder(++position).SetGroup(entSpecificGroup).SetResponsiveColumnSettingOrder(0).SetEditable(false);
			// The min and max attributes limit the rendered input to the range 0 to int.MaxValue
			// on the browser side.
			Define(model => model.PageSize).SetPropertyOrder(++position).SetGroup(entSpecificGroup).SetResponsiveColumnSettingOrder(0).SetEditable().SetAdditionalHtmlAttributes(new { min = 0, max = int.MaxValue });
			// Skipped properties are left out of this form.
			Define(model => model.ColumnsWidthBestFit).SetToSkip();

			Define(model => model.AllowFrozenColumns).SetToSkip();

			Define(model => model.RememberCollapsedGroups).SetToSkip();

			Define(model => model.ServerGrouping).SetToSkip();

			Define(model => model.Plot).SetToSkip();
			Define(model => model.Groupings).SetToSkip();
			Define(model => model.Sortings).SetToSkip();
			Define(model => model.Columns).SetToSkip();
			Define(model => model.Details).SetToSkip();
			Define(model => model.DetailConfiguration).SetToSkip();

			Define(model => model.EntitySpecificParameters).SetToSkip();

			// Hidden inputs carry the entity path values through a form post without showing them
			// to the user.
			Define(model => model.EntityPathSuffix).SetHiddenInput();
			Define(model => model.EntityPath).SetHiddenInput();
		}
	}
}
