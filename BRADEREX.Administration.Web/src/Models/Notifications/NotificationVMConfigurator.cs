/*
 * Builds the card layout for a NotificationVM. Each property is given a group, a position from a
 * shared counter and, for the general fields, a slot in a two-entry responsive column setup. The
 * card has four parts. A general group holds three read-only fields, and a untitled group holds
 * the hidden NotificationContent. A Users group holds a read-only table of the per-user delivery
 * rows. Properties that should not appear are then marked to skip. Because the order values come
 * from one counter, adding a field in the middle shifts every later position.
 */
using System;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;

namespace BRADEREX.Administration.Web.Models.Notifications
{
	/// <summary>
	/// Описывает формирования карточки на сайт
	/// </summary>
	public class NotificationVMConfigurator : ViewModelConfigurator<NotificationVM, long>
	{
		#region Protected methods

		/// <inheritdoc />
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// The counter gives these positions: CreateDateTime 0, Type 1, Origin 2,
			// NotificationContent 3 and UserNotifications 4. TargetUser takes 5 for its property
			// order and 6 for its table column. IsShowed, IsRead and IsClosed then take 7, 8 and
			// 9.
			var propertyOrder = 0;

			#region Responsive (from 1.6 to 4 columns)
			// Bootstrap uses a 12-column grid, so Col4 takes a third of a row and Col12 a full
			// row. The first setting has Col4 in its first slot and full width in the rest. The
			// second setting is full width in all four slots.
			var columnSettingsLayout = new[]
			{
				new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(
					new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
						MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col4,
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
			// The general and data groups share the same column settings array.
			var generalGroup = new PropertyGroup(
				() => SR.General,
				new FullResponsiveGridLayoutBuilder(
					new PropertiesLayoutBuilder(),
					true, null, columnSettingsLayout));

			// Order 0 puts each of the three general fields into the first column setting, the one
			// that starts with Col4.
			Define(v => v.Entity.CreateDateTime)
				.SetPropertyOrder(propertyOrder)
				.SetGroup(generalGroup)
				.SetResponsiveColumnSettingOrder(0)
				.SetReadOnly();

			Define(v => v.Entity.Type)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(generalGroup)
				.SetResponsiveColumnSettingOrder(0)
				.SetReadOnly();

			Define(v => v.Entity.Origin)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(generalGroup)
				.SetResponsiveColumnSettingOrder(0)
				.SetReadOnly();
			#endregion

			#region data
			// A null title makes the data group untitled.
			var dataGroup = new PropertyGroup(
				null,
				new FullResponsiveGridLayoutBuilder(
					new PropertiesLayoutBuilder(),
					true, null, columnSettingsLayout));

			// This field carries the JSON that NotificationProfile writes after mapping. It is
			// rendered as a hidden input, not as a visible field.
			Define(v => v.Entity.NotificationContent)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(dataGroup)
				.SetHiddenInput();
			#endregion

			#region UserNotifications
			var userNotificationGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.Users, true, null, false);

			// The table is locked twice: its CRUD rights are ReadOnly, and the property itself is
			// read-only.
			Define(v => v.Entity.UserNotifications)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(userNotificationGroup)
				.SetCustomType(CustomType.Table)
				.SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.ReadOnly)
				.SetReadOnly();

			var tableFieldsGroup = new PropertyGroup(null, true);

			// Two increments happen here, one for the property order and one for the table column.
			// The lookup cell shows the user's Code, not the whole User.
			DefineTableField(v => v.Entity.UserNotifications, t => t.TargetUser)
				.SetPropertyOrder(++propertyOrder)
				.SetLookupDisplayProperty<MiroLin.Tech.BL.Users.User>(p => p.Code)
				.SetTableField(SR.UserCode, ++propertyOrder, width: 45, widthType: WidthType.PerCent, align: HorizontalAlignment.Left, fieldType: DetailFieldType.Lookup)
				.SetGroup(tableFieldsGroup);

			// The column widths are percentages: 45 for the user and 15 for each of the three
			// flags, 90 in total. The flag columns are set as not editable.
			DefineTableField(v => v.Entity.UserNotifications, r => r.IsShowed)
				.SetTableField(MiroLin.Tech.BL.SR.IsShowed, ++propertyOrder, width: 15, widthType: WidthType.PerCent, editable: false, fieldType: DetailFieldType.Boolean)
				.SetGroup(tableFieldsGroup);

			DefineTableField(v => v.Entity.UserNotifications, r => r.IsRead)
				.SetTableField(MiroLin.Tech.BL.SR.IsRead, ++propertyOrder, width: 15, widthType: WidthType.PerCent, editable: false, fieldType: DetailFieldType.Boolean)
				.SetGroup(tableFieldsGroup);

			DefineTableField(v => v.Entity.UserNotifications, r => r.IsClosed)
				.SetTableField(MiroLin.Tech.BL.SR.IsClosed, ++propertyOrder, width: 15, widthType: WidthType.PerCent, editable: false, fieldType: DetailFieldType.Boolean)
				.SetGroup(tableFieldsGroup);
			#endregion

			// These members are excluded from the card. Owner is also ignored by the mapping
			// profile.
			Define(v => v.Entity.Title).SetToSkip();
			Define(v => v.Entity.Data).SetToSkip();
			Define(v => v.Entity.Owner).SetToSkip();
			Define(v => v.Entity.Default).SetToSkip();
			Define(v => v.Entity.UseVMValidationOnModelBind).SetToSkip();
			Define(v => v.Entity.WithExtenders).SetToSkip();
		}

		#endregion
	}
}
