/*
 * Sets up the card display for structure entities. InitializeCustomDisplay builds four responsive
 * width settings and passes them, with the Code resource, to ConfigureProperties to get a property
 * group. It then adds the Columns property to that group. PropertyOrder is shared state: it is set
 * to 3 before DefineColumns runs. DefineColumns uses that value for both the property order and
 * the responsive setting order of Columns, so both are 3. It then leaves PropertyOrder at 4 for
 * any property a subclass defines afterwards.
 */
using System.Linq.Expressions;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public class EntityUnboundStructureVmConfiguratorBase<TEntity> : EntityProjectionSettingVmConfigurator<TEntity>
		where TEntity : EntityUnboundStructureBase, new()
	{
		protected int PropertyOrder { get; set; }

		protected override void InitializeCustomDisplay()
		{
			// Col3, Col6 and Col12 are a quarter, a half and the full width of the 12-column
			// Bootstrap grid.
			var colors = new[]
			{
				new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12)),
				new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12)),
				new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12)),
				new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
			};

			var securityGroup = ConfigureProperties(SR.Code, colors);

			PropertyOrder = 3;
			DefineColumns(securityGroup);
		}

		protected virtual PropertyMetadataDescriptor DefineColumns(PropertyGroup group)
		{
			return Define(entity => entity.Columns)
				.SetPropertyOrder(PropertyOrder)
				.SetResponsiveColumnSettingOrder(PropertyOrder++)
				.SetGroup(group)
				.SetCustomDataType("EntityUnboundStructureColumns");
		}
	}
}
