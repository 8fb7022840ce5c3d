/*
 * Builds the card layout for one UserNotification. The target user's code and the read flag go
 * into a single general group with a two-entry responsive column setup. Both fields take order
 * values from a counter starting at 0, and both use the first column setting. Neither field is
 * marked read-only here, unlike the read-only fields of the notification card.
 */
using MiroLin.Tech.BL.Notifications;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using ALRIMEX.Web.Main;

namespace BRADEREX.Administration.Web.Models.UserNotifications
{
	/// <summary>
	/// Описывает формирования карточки на сайт
	/// </summary>
	public class UserNotificationVMConfigurator : ViewModelConfigurator<UserNotification, long>
	{
		#region Protected methods

		/// <inheritdoc />
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// The code gets order 0, and IsRead gets order 1 through the pre-increment.
			var propertyOrder = 0;

			#region Responsive (from 1.6 to 4 columns)
			// This matches the notification card, except that the first slot is Col6. That is half
			// of Bootstrap's 12-column row, where the other card uses a third.
			var columnSettingsLayout = new[]
			{
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(
					new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(
					new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12))
			};
			#endregion

			#region General
			var generalGroup = new PropertyGroup(
				() => SR.General,
				new FullResponsiveGridLayoutBuilder(
					new PropertiesLayoutBuilder(),
					true, null, columnSettingsLayout));

			// The path goes through TargetUser to Code, so the card shows the user's code rather
			// than the user itself.
			Define(v => v.Entity.TargetUser.Code)
				.SetPropertyOrder(propertyOrder)
				.SetGroup(generalGroup)
				.SetResponsiveColumnSettingOrder(0);

			// IsRead also uses column setting 0, so both fields sit in the half-width first
			// setting.
			Define(v => v.Entity.IsRead)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(generalGroup)
				.SetResponsiveColumnSettingOrder(0);
			#endregion
		}

		#endregion
	}
}
