/*
 * Edit controller helper for account-authorization entities that carry attachments. Besides the
 * session, repository and view-repository dependencies, it takes a file-store repository keyed by
 * long and an attachment view helper, and hands all six unchanged to the attachment-aware base. On
 * index pages it adds the "accAuthGrid" grid script after the base scripts.
 */
using System;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Web;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace BRADEREX.AccAuthorization.Web.Controllers.Base
{
	/// <summary>
	/// The constraints require the entity and its view model to use the same TFileStorage type, and
	/// each stored file record wraps an AttachedFileStore.
	/// </summary>
	public class AccAuthModuleEntityWithAttachmentControllerHelper<TEntity, TVMEntity, TId, TFileStorage>:
		EntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage>
		where TEntity : class, IEntity<TId>, IEntityWithAttachments<TFileStorage>, new()
		where TVMEntity : Entity<TId>, IEntityWithAttachments<TFileStorage>, new()
		where TId : IEquatable<TId>
		where TFileStorage : class, IEntityWithAttachment<AttachedFileStore>, new()
	{
		public AccAuthModuleEntityWithAttachmentControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage, 
			Lazy<IRepository<TEntity, TId>> repository, Lazy<IViewRepository<TVMEntity, TId>> viewRepository, 
			Lazy<IRepository<TFileStorage, long>> fileStoreRepository, Lazy<IViewEntityWithAttachmentsHelper<TFileStorage>> entityWithAttachmentHelper)
			: base(sessionHelper, mvcSessionStorage, repository, viewRepository, fileStoreRepository, entityWithAttachmentHelper)
		{
		}

		public override void InitializeScriptsForIndex(ViewDataDictionary viewData)
		{
			base.InitializeScriptsForIndex(viewData);
			// The base scripts are registered first, the same order the edit and grid helpers in
			// this module use for "accAuthGrid".
			viewData.AddGridScript("accAuthGrid");
		}
	}
}
