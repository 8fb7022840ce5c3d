/*
 * Serves employee records through the generic attachment controller and adds photo handling on top
 * of it. Details and edit loads pass the photo's file-store id and a full-name alt title to the
 * view through ViewData. The LoadPicture actions stream a stored file back as an image by its
 * numeric id. On create, posted uploads are read into byte content, then the helper's EditEmployee
 * runs and the entity is saved. Every employee-specific call goes through a cast of the shared
 * base helper.
 */
namespace BRADEREX.GeneralSetup.Web.Controllers
{
	using System;
	using MiroLin.Tools.ExtensionClasses;
	using System.IO;
	using System.Linq;
	using System.Web;
	using System.Web.Mvc;
	using System.Collections.Generic;
	using BRADEREX.GeneralSetup.BL;
	using MiroLin.BL;
	using MiroLin.Tech.BL;
	using ALRIMEX.Web.Main.Core;
	using MiroLin.Tools;
	using ALRIMEX.Web.Main.Controllers.AttachmentController;
	using BRADEREX.GeneralSetup.Web.Models.Employee;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.Attachments;
    using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
    using ALRIMEX.Web.Main.Controllers.EditController;
	using BRADEREX.GeneralSetup.Web.Models;

	[ContentSecurityPolicyAllowSrcDataFilter]
	public class EmployeeController :
        EntityWithAttachmentsController
        <
        BRADEREX.GeneralSetup.BL.Employee,
        BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM,
        int,
        BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeIndexModel,
        BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeCardModel,
        BRADEREX.GeneralSetup.BL.EmployeeFileStore,
        BRADEREX.GeneralSetup.BL.EmployeeRights
        >
	{

		protected override void InitializeScriptsForIndex()
		{			
			base.InitializeScriptsForIndex();
			
			// Assigned after the base call, so this list replaces any GridScripts value the base
			// may have put there.
			ViewData["GridScripts"] = new List<string>()
			{
				"employeeGrid",
			};
		}

		#region Attachment


		/// <summary>
		/// Null when the registered helper does not implement the employee interface; the callers
		/// below use it without a null check, so that registration is a precondition.
		/// </summary>
		protected IEmployeeViewEntityWithAttachmentsHelper EmployeeEntityWithAttachmentHelper {
			get {
				return WithAttachmentControllerHelper as IEmployeeViewEntityWithAttachmentsHelper;
			}
		}
		#endregion


		#region Construct

		public EmployeeController(
			Lazy<IEntityWithAttachmentsControllerHelper<BRADEREX.GeneralSetup.BL.Employee, BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int, BRADEREX.GeneralSetup.BL.EmployeeFileStore>> controllerHelper
			) : base(controllerHelper) { }

		#endregion
		#region Attachment

		/// <summary>
		/// Returns null when the store or its prepared content is null; the MIME subtype is the
		/// text after the last dot of the stored name, so "photo.jpg" gives "image/jpg", and a name
		/// without a dot is used whole.
		/// </summary>
		private FileResult GetFileContents(AttachedFileStore fs)
		{
			var content = fs?.GetContentPrepared();
			if (content == null)
			{
				return null;
			}
			var contents = content;
			var metka = fs.Name.Split('.').Last();

			return File(contents, "image/" + metka);
		}

		/// <summary>
		/// Null, non-numeric or zero ids give a null result without calling the lookup; "42" is
		/// parsed to 42 and passed to getFileBy.
		/// </summary>
		private ActionResult LoadPicture(string picId, Func<long, AttachedFileStore> getFileBy)
		{
			if (picId == null ||
				!long.TryParse(picId, out var picNumber) ||
				picNumber == 0)
			{
				return null;
			}
	        var imageFile = getFileBy(picNumber);
	        return GetFileContents(imageFile);
	    }


		[HttpGet]
		public ActionResult LoadPicture(string picId)
		{
			return LoadPicture(
				picId,
				(id) => 
				EmployeeEntityWithAttachmentHelper.GetFileBy(id)
			);
		}

		/// <summary>
		/// Uses the same GetFileBy lookup as LoadPicture, so both actions return the same file for
		/// a given id.
		/// </summary>
		[HttpGet]
		public ActionResult LoadAttachedPicture(string picId)
		{
			return LoadPicture(
				picId,
				(id) => EmployeeEntityWithAttachmentHelper.GetFileBy(id)
			);
		}

		protected override IReadOnlyList<EmployeeFileStore> AttachFilesToEntity(
			EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int> entity,
			BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM prevVerEntity
		) {
			if (entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			
			// The base attach runs first, so the helper's EditEmployee sees the entity with its
			// files already attached; the previous version is passed along unchanged.
			var ret = base.AttachFilesToEntity(entity, prevVerEntity);
			EmployeeEntityWithAttachmentHelper.EditEmployee(entity.Entity, prevVerEntity);
			return ret;
		}

		protected override object GetEntityForDetails(int id) {
			var ret = base.GetEntityForDetails(id);
			// If the base result is not this extenders type, the cast yields null and no picture
			// data is put in ViewData.
			SetPictureIdToViewData(ret as EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int>);
			return ret;
		}

		protected override object GetEntityForEdit(int id) {
			var ret = base.GetEntityForEdit(id);
			SetPictureIdToViewData(ret as EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int>);
			return ret;
		}

		private void SetPictureIdToViewData(EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int> entityWithExtenders) {
			if (entityWithExtenders == null) {
				return;
			}

			var entity = entityWithExtenders.Entity;

			var picture = EmployeeEntityWithAttachmentHelper.GetAttachedPicture(entity);
			// Zero stands for no picture and becomes an empty pictureIdString; id 15 becomes "15"
			// via invariant formatting.
			long pictureId = 0;
			
			if (picture?.FileStore != null) {
				var pName = entity.Contact.Person;
				// Set only when a photo exists; a null Middle name concatenates as empty, leaving
				// two spaces between First and Last.
				ViewData["altPictureTitle"] = pName.First + " "+ pName.Middle + " " + pName.Last;
                pictureId = picture.FileStore.Id;
			}
			
	        ViewData["pictureIdString"] = pictureId == 0 ? "" : pictureId.ToStringInvariant();
		}
		#endregion
		#region AttachFilesFixer
		protected override ActionResult CreateEntityWithExtenders(
            EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int> entity)
        {
            // Invalid input returns the validated view before any uploaded stream is read.
            if (!ModelState.IsValid)
            {
                return GetValidatedView(entity);
            }

            var result = DoActionWithExceptionsHandling
                (
                    () =>
                    {

                        var employeeWithDescendantEntityCollectionsBl = ControllerHelper.GetBusinessEntityWithExtenders(entity);
                        foreach (var emplFile in employeeWithDescendantEntityCollectionsBl.Entity.Files)
                        {
                            if (emplFile.FileStore.File != null)
                            {
                                // Reads exactly ContentLength bytes from the posted stream into
                                // the store's content and records that length as the size; File is
                                // then cleared so only the copied bytes stay on the entity.
                                var fb = new byte[emplFile.FileStore.File.ContentLength];
                                emplFile.FileStore.File.InputStream.ReadFully(fb);
                                emplFile.FileStore.SetContent(fb);
                                emplFile.FileStore.FileSize = emplFile.FileStore.File.ContentLength;
                                emplFile.FileStore.File = null;
                            }
                        }
                        // Called with a null previous version because a new employee has no
                        // earlier state, and before CreateEntity so whatever it changes on the
                        // entity is part of what gets saved.
                        EmployeeEntityWithAttachmentHelper.EditEmployee(employeeWithDescendantEntityCollectionsBl.Entity, null);
                        CreateEntity(employeeWithDescendantEntityCollectionsBl);
                        return null;
                    },
                    entity, true
                );
            return result;
        }
        #endregion

    }
}
