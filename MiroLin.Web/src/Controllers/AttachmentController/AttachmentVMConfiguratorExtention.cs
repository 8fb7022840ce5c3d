/*
 * Configures how a collection of attachment items is shown in a view model. The collection is
 * defined as a list view in its own group. Three child columns (type, file, role) follow it in a
 * shared two-column grid, with orders numbered one after another. The owner back-reference is
 * defined but skipped. ConfigureAttachmentForVM reuses the same setup for view models and then
 * hides the owner, typed as the underlying entity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;

namespace MiroLin.Web.Controllers.AttachmentController
{
	public static class AttachmentVMConfiguratorExtention
	{
		public static PropertyMetadataDescriptor ConfigureAttachment<T, TId, TItemType>(
			this ViewModelConfigurator<T, TId> vmConfigurator, Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<TItemType>>> propertyExpression,
			int i, bool hideAttachmentPanel = false, string groupTitle = null)
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
			where TItemType : class, IEntityWithAttachment<AttachedFileStore>
		{
			if (vmConfigurator == null) throw new ArgumentNullException("vmConfigurator");

			// When the panel is hidden, the group has a null title and string.Empty as its third
			// argument. Otherwise the title is SR.Attachments or the given groupTitle, supplied
			// through a lambda so it is read when needed.
			var attachmentsGroup = new PropertyGroup(!hideAttachmentPanel ? (groupTitle == null ? () => SR.Attachments : (() => groupTitle)) : null,
				new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()),
				hideAttachmentPanel ? string.Empty : null, true, true);

			// The collection takes order i and is marked with a data-attachment-list HTML
			// attribute. It is skipped entirely when hideAttachmentPanel is true.
			var collPmd = vmConfigurator.Define(propertyExpression)
				.SetPropertyOrder(i)
				.SetGroup(attachmentsGroup)
				.SetCustomType(CustomType.ListView)
				.SetToSkip(hideAttachmentPanel)
				.SetAdditionalHtmlAttributes(
					new { data_attachment_list = JSON.True },
					AdditionType.AddToExisting);

			// All child columns share this untitled grid: two columns, two label columns.
			var collItemGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), columns: 2, labelColumns: 2),
				string.Empty, false, false);

			// The pre-incremented i gives the child columns orders i+1, i+2 and i+3. For example,
			// i = 10 gives collection 10, type 11, file 12 and role 13. Only the local copy of i
			// changes.
			vmConfigurator.DefineChildItem<TItemType, AttachmentType>(propertyExpression, t => t.FileStore.Type)
				.SetPropertyOrder(++i)
				.SetGroup(collItemGroup)
				.SetDisplayName(MiroLin.Tech.BL.SR.AttachmentType)
				.SetLookupDisplayProperty<AttachmentType>(r => r.Name);

			// The file column suppresses its label and spans two table rows.
			vmConfigurator.DefineChildItem<TItemType, AttachedFileStore>(propertyExpression, t => t.FileStore)
				.SetPropertyOrder(++i)
				.SetGroup(collItemGroup)
				.SetLabelSupress(true, false)
				.SetTableRowspan(2)
				.SetFileAttachment(null, null, false);

			vmConfigurator.DefineChildItem<TItemType, AttachmentRole>(propertyExpression, t => t.FileStore.Role)
				.SetPropertyOrder(++i)
				.SetGroup(collItemGroup)
				.SetDisplayName(MiroLin.Tech.BL.SR.AttachmentRole)
				.SetLookupDisplayProperty<AttachmentRole>(r => r.Code);

			// The owner is only defined when the item is a child entity and T fails the
			// IViewModel<> check. View models are handled by ConfigureAttachmentForVM instead.
			if (ChildEntityHelper.IsChildEntity(typeof(TItemType)) && !typeof(T).IsGenericInterfaceImplementation(typeof(IViewModel<>)))
				vmConfigurator.DefineChildItem<TItemType, T>(propertyExpression, t => ((IChildEntity<T, TId>)t).Owner).SetToSkip();
			return collPmd;
		}
	
		public static PropertyMetadataDescriptor ConfigureAttachmentForVM<TVM, T, TId, TItemType>(
			this ViewModelConfigurator<TVM, TId> vmConfigurator, Expression<Func<EntityWithExtenders<TVM, TId>, IEnumerable<TItemType>>> propertyExpression,
			int i, bool hideAttachmentPanel, string groupTitle = null)
			where TVM : class, IEntity<TId>, IViewModel<T>
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
			where TItemType : class, IEntityWithAttachment<AttachedFileStore>, IChildEntity<T, TId>
		{
			// TVM implements IViewModel<T>, so the owner step inside ConfigureAttachment is
			// bypassed by its IViewModel<> check. The owner is therefore defined below using the
			// entity type T.
			var collPmd = vmConfigurator.ConfigureAttachment(propertyExpression, i, hideAttachmentPanel, groupTitle);

			if (ChildEntityHelper.IsChildEntity(typeof(TItemType)))
				vmConfigurator.DefineChildItem<TItemType, T>(propertyExpression, t => t.Owner)
					.SetToSkip();
			return collPmd;
		}
	}
}
