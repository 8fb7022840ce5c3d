/*
 * Builds the edit-card layout for process definitions. A titled general group holds the code, the
 * description and the notes, with the notes in a rich editor. A steps group shows the step
 * collection as a table. Each step field is placed in an untitled sub-group, and the sub-groups
 * differ in their layout arguments. Small helpers build groups and layout builders with fixed
 * settings. DefineInGroup places top-level properties, and DefineStepItem places properties of
 * each step under Entity.Steps with a column order.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
	public class XEyeProcessDefinitionVMConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<XEyeProcessDefinitionVM, long>
	{
		#region Overrides of EntityWithWarnAndXEyeViewModelConfigurator<XEyeProcessDefinitionVM,long>

		/// <summary>
		/// The caption id is taken from the entity's Code.
		/// </summary>
		public override string GetCaptionId(object entity)
		{ return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity); }
		protected override void InitializeCustomDisplay()
		{
			// Base display settings are applied first so the definitions below can build on them.
			base.InitializeCustomDisplay();
			var generalGroup = CreateGroup(() => SR.General, new ResponsiveGridLayoutBuilder(CreatePropertiesLayoutBuilder(), true, null, 2, 0));
			this.DefineInGroup(e => e.Entity.Code, generalGroup);
			this.DefineInGroup(e => e.Entity.Description, generalGroup);
			this.DefineInGroup(e => e.Entity.Notes, generalGroup).SetKendoEditor();
			var stepsMainGroup = CreateGroup(() => SR.Steps, new FullResponsiveGridLayoutBuilder(CreatePropertiesLayoutBuilder(), true, null));
			// Sub-groups have no caption, so only the main steps group shows a title.
			var extGeneralStepGroup = CreateGroup(null, new ResponsiveGridLayoutBuilder(CreatePropertiesLayoutBuilder(), true, null, 2, 0));
			var extGeneralStep2Group = CreateGroup(null, new ResponsiveGridLayoutBuilder(CreatePropertiesLayoutBuilder(), true, null, 3, 0));
			var extConditionStepGroup = CreateGroup(null, new ResponsiveGridLayoutBuilder(CreatePropertiesLayoutBuilder(), true, null, 3, 0));
			var technicalStepGroup = CreateGroup(null, new FullResponsiveGridLayoutBuilder(CreatePropertiesLayoutBuilder(), true, null, 2, 0));
			// Renders Steps as a table whose cells are the step fields defined by the
			// DefineStepItem calls below.
			this.DefineInGroup(e => e.Entity.Steps, stepsMainGroup).SetCustomType(CustomType.Table, true, false);
			// Order is shown but cannot be edited. The stepOrder class is added to its HTML
			// attributes.
			this.DefineStepItem(e => e.Order, extGeneralStep2Group).SetDisabled().SetAdditionalHtmlAttributes(new { @class = "stepOrder" });
			this.DefineStepItem(e => e.Description, extGeneralStep2Group);
			this.DefineStepItem(e => e.ApprovalType, extGeneralStep2Group);
			// Post-increment gives TargetRoles column order 0 and TargetUsers column order 1, so
			// the two multi-selects get separate slots in the same group.
			var column = 0;
			// The display name comes from the shared user-roles resource string instead of the
			// property name.
			this.DefineStepItem(e => e.TargetRoles, extGeneralStepGroup, column++).SetKendoMultiSelect(null, false, false).SetDisplayName(MiroLin.Tech.BL.SR.UserRoles);
			this.DefineStepItem(e => e.TargetUsers, extGeneralStepGroup, column).SetKendoMultiSelect(null, false, false).SetDisplayName(MiroLin.Tech.BL.SR.Users);
			this.DefineStepItem(e => e.ManagersOfInitiator, extConditionStepGroup);
			this.DefineStepItem(e => e.SubordinatesOfInitiator, extConditionStepGroup);
			this.DefineStepItem(e => e.OnBehalfOfAllowed, extConditionStepGroup);
			// Id travels as a hidden input so posted steps keep their Id. The mapping profile
			// matches existing steps by Id.
			this.DefineStepItem(e => e.Id, technicalStepGroup).SetHiddenInput();
			// Owner is left out of the form. The mapping profile sets it again after mapping.
			this.DefineStepItem(e => e.Owner, technicalStepGroup).SetToSkip();
		}

		#endregion Overrides of EntityWithWarnAndXEyeViewModelConfigurator<XEyeProcessDefinitionVM,long>

		/// <summary>
		/// A new builder is created on each call, so groups never share a layout builder instance.
		/// </summary>
		private static PropertiesLayoutBuilder CreatePropertiesLayoutBuilder()
		{
			return new PropertiesLayoutBuilder(null, true, null);
		}

		private static PropertyGroup CreateGroup(Func<string> caption, IGeneralLayoutBuilder layoutBuilder)
		{
			// Passes string.Empty and a fixed set of flags, so every group differs only in its
			// caption and layout builder.
			return new PropertyGroup(caption, layoutBuilder, string.Empty, true, true, null, true, null);
		}

		private PropertyMetadataDescriptor DefineInGroup<TPropertyType>(Expression<Func<EntityWithExtenders<XEyeProcessDefinitionVM, long>, TPropertyType>> getPropertyExpression, PropertyGroup group)
		{
			// Every top-level property gets column order 0.
			return DefineOrdered(getPropertyExpression).SetGroup(group).SetResponsiveColumnSettingOrder(0);
		}

		/// <summary>
		/// column defaults to 0, so step fields share one slot unless a caller passes a value.
		/// </summary>
		private PropertyMetadataDescriptor DefineStepItem<TFieldType>(Expression<Func<XEyeProcessOneStep, TFieldType>> getPropertyExpression, PropertyGroup group, int column = 0)
		{
			// Binds the step field as a child item of Entity.Steps, so it is defined per row of
			// the steps table.
			return DefineOrderedChildItem<XEyeProcessOneStep, TFieldType>(e => e.Entity.Steps, getPropertyExpression).SetGroup(group).SetResponsiveColumnSettingOrder(column);
		}
	}
}
