/*
 * Sets up how the BaseLogsPortletFilter view model lays out six of its properties. It first builds
 * one property group named by SR.Code from four responsive column settings. It then places
 * LogStatus, LogType, FromDate, ToDate, DefaultView and LayoutId into that group in that order,
 * each with a running property order and a responsive setting order, and shows LayoutId as text.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.FilterGridModel;
namespace BRADEREX.Administration.Web.Models.BaseLogsPortlet
{
	/// <summary>
	/// Extends EntityProjectionSettingVmConfigurator for BaseLogsPortletFilter and overrides only
	/// the custom display step.
	/// </summary>
	public class BaseLogsPortletFilterVmConfigurator : EntityProjectionSettingVmConfigurator<BaseLogsPortletFilter>
	{
		protected override void InitializeCustomDisplay()
		{
			// Each of the four settings wraps a ColumnBootstrap of four widths. The first, second
			// and fourth start with Col3 and the third with Col6, and all four go on with Col6,
			// Col12, Col12, where Col12 spans the full 12-column Bootstrap grid.
			PropertyGroup responsiveposition = this.ConfigureProperties(SR.Code, new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings[]
			{
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12), new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.EmptyColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col0, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col0))
			});
			// Property orders start at 3, and each later Define pre-increments the counter, so
			// LogStatus gets 3, LogType 4, FromDate 5, ToDate 6, DefaultView 7 and LayoutId 8. A
			// Define inserted into this chain pushes every later property up by one.
			int order = 3;
			// Responsive setting orders alternate between 0 and 3. LogStatus, FromDate and
			// DefaultView share 0, while LogType, ToDate and LayoutId share 3.
			this.Define((BaseLogsPortletFilter e) => e.LogStatus).SetPropertyOrder(order).SetResponsiveColumnSettingOrder(0).SetGroup(responsiveposition);
			this.Define((BaseLogsPortletFilter e) => e.LogType).SetPropertyOrder(++order).SetResponsiveColumnSettingOrder(3).SetGroup(responsiveposition);
			this.Define((BaseLogsPortletFilter e) => e.FromDate).SetPropertyOrder(++order).SetResponsiveColumnSettingOrder(0).SetGroup(responsiveposition);
			this.Define((BaseLogsPortletFilter e) => e.ToDate).SetPropertyOrder(++order).SetResponsiveColumnSettingOrder(3).SetGroup(responsiveposition);
			this.Define((BaseLogsPortletFilter e) => e.DefaultView).SetPropertyOrder(++order).SetResponsiveColumnSettingOrder(0).SetGroup(responsiveposition);
			// LayoutId is given DataType.Text and a fake type of string, so the view model handles
			// it as a string text field rather than by its own property type.
			this.Define((BaseLogsPortletFilter e) => e.LayoutId).SetPropertyOrder(++order).SetResponsiveColumnSettingOrder(3).SetGroup(responsiveposition).SetDataType(DataType.Text).SetFakeType(typeof(string));
		}
	}
}
