/*
 * Extends the generic attachment helper with employee photo handling. The photo is the attached
 * file with role code "PHOTO" and type name "PICTURE". When an employee is edited or files are
 * attached, EditEmployee shrinks the photo to fit 80×80 and stores it as an unencrypted PNG with
 * role "PHOTO_CMPRSD" and type "INTERNAL". If compression fails, the original picture is used
 * instead, and the chosen store's id goes into Thumb. A previous thumbnail whose id differs from
 * the new one is marked draft and detached. Uploads are encrypted unless their type name is
 * "PICTURE".
 */
namespace BRADEREX.GeneralSetup.Web.Controllers
{
	using MiroLin.BL.Localization;
	using MiroLin.BL;
	using MiroLin.BL.WindsorTools;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Attachments;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tools;
	using MiroLin.Web.Controllers.AttachmentController;
	using MiroLin.Web.ViewModels;
	using ALRIMEX.Web.Main.Controllers.AttachmentController;
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Web;
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.GeneralSetup.Web.Models.Employee;

	public interface IEmployeeViewEntityWithAttachmentsHelper : IViewEntityWithAttachmentsHelper<EmployeeFileStore> {
		void EditEmployee(Employee entity, Employee prevVerEntity);
		EmployeeFileStore GetAttachedPicture(EmployeeVM entity);
	}

	public class EmployeeViewEntityWithAttachmentsHelper :
		ViewEntityWithAttachmentsHelper<EmployeeFileStore>,
		IEmployeeViewEntityWithAttachmentsHelper
	{

		public EmployeeViewEntityWithAttachmentsHelper(
			Lazy<ISessionHelper> sessionHelper,
			Lazy<IRepository<AttachedFileStore, long>> fileStoreRepository,
			Lazy<IRepository<AttachmentRole, short>> attachRoleReposotiry,
			Lazy<IRepository<AttachmentType, short>> attachTypeReposotiry,
			Lazy<IRepository<EmployeeFileStore, long>> customAttachmentReposotiry,
			Lazy<ICryptoAPI> cryptoAPI,
			Lazy<MiroLin.BL.Logging.ILogHelper> logHelper
		) : base(
			sessionHelper,
			fileStoreRepository,
			attachRoleReposotiry,
			attachTypeReposotiry,
			customAttachmentReposotiry,
			cryptoAPI,
			logHelper
		) { }

		/// <summary>
		/// Suffix that replaces the original extension: "me.jpg" becomes "me_s.png".
		/// </summary>
		protected const string NEW_PICTURE_FILE_NAME = "_s.png";

		private AttachmentType GetAttachmentTypeBy(string name) {
			return AttachTypeReposotiry.Queryable.FirstOrDefault(t => t.Name == name);
		}

		public override void UploadFile(HttpPostedFileBase file, AttachedFileStore fileStore, bool isEncrypted, Action<MiroLin.Web.Models.AttachmentModel.AttachmentInfoModel, AttachedFileStore> setResult) {
			if (fileStore == null) {
				throw new ArgumentNullException(nameof(fileStore));
			}

			// The caller's isEncrypted value is not used: uploads typed "PICTURE" are stored
			// unencrypted and every other type encrypted.
			base.UploadFile(file, fileStore, string.CompareOrdinal(fileStore.Type.Name, "PICTURE") != 0, setResult);
		}

		#region Get picture
				/// <summary>
				/// First file with role code "PHOTO" and type name "PICTURE", compared ordinally
				/// and case-sensitively; null input or no match gives null.
				/// </summary>
				private static EmployeeFileStore GetPicture(IEnumerable<EmployeeFileStore> files) {
			if (files == null) {
				return null;
			}

			return files.FirstOrDefault(f => 
				f.FileStore?.Role != null
				&& string.CompareOrdinal(f.FileStore.Role.Code, "PHOTO") == 0
				&& string.CompareOrdinal(f.FileStore.Type.Name, "PICTURE") == 0
			);
		}

		public static EmployeeFileStore GetPicture(Employee entity) {
			if (entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			return GetPicture(entity.Files);
		}
		#endregion
		#region Get compressed picture
		/// <summary>
		/// Finds the thumbnail CompressPicture creates, matched by role "PHOTO_CMPRSD" and type
		/// "INTERNAL".
		/// </summary>
		public static EmployeeFileStore GetCompressedPicture(IEnumerable<EmployeeFileStore> files) {
			if (files == null) {
				return null;
			}
			return files.FirstOrDefault(
				f =>
					f.FileStore?.Role != null
					&& string.CompareOrdinal(f.FileStore.Role.Code, "PHOTO_CMPRSD") == 0
					&& string.CompareOrdinal(f.FileStore.Type.Name, "INTERNAL") == 0
			);
		}

		public static EmployeeFileStore GetCompressedPicture(Employee entity) {
			if(entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			return GetCompressedPicture(entity.Files);
		}
		#endregion
		#region Compress Picture
		private static System.Drawing.Image ReduceImage(System.Drawing.Image oriImg) {
			// Compression of the picture 
			// to 80x80 saving proportions

			if (oriImg.Size.Height <= 80 & oriImg.Size.Width <= 80) {
				// Images already within 80×80 on both sides come back as the same instance,
				// unscaled.
				return oriImg;
			}

			// Scales by the larger side so both fit: 400×200 gives ratio max(5, 2.5) = 5 and a new
			// size of 80×40.
			var oriSizeRatio = Math.Max(oriImg.Size.Width / 80d, oriImg.Size.Height / 80d);

			var repSize = new Size(
				(int)Math.Round(oriImg.Size.Width / oriSizeRatio),
				(int)Math.Round(oriImg.Size.Height / oriSizeRatio)
			);

			return new System.Drawing.Bitmap(
				oriImg,
				repSize
			);

		}
		private AttachedFileStore CompressPicture(AttachedFileStore oriPicture) {
			if (oriPicture == null) {
				return null;
			}

			// A null or blank name yields just the suffix, "_s.png"; otherwise the text after the
			// last dot is dropped.
			var imageFileName = String.Empty;

			if (!String.IsNullOrWhiteSpace(oriPicture.Name)) {
				var lastPoint = oriPicture.Name.LastIndexOf('.');

				imageFileName = (lastPoint == -1 ?
					oriPicture.Name :
					oriPicture.Name.Remove(lastPoint));
			}

			imageFileName = imageFileName + NEW_PICTURE_FILE_NAME;

			var picture = new AttachedFileStore() {
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = imageFileName,
				IsEncrypted = false,
				Type = GetAttachmentTypeBy("INTERNAL"),
				Role = AttachRoleReposotiry.Queryable.FirstOrDefault(r => r.Code == "PHOTO_CMPRSD"),
			};
			// Any failure while decoding, scaling or encoding falls back to the original store,
			// which is then returned as is and not saved again.
			try {
				using (var oriMs = new MemoryStream(oriPicture.GetContentPrepared()))
				using (var oriImage = Image.FromStream(oriMs, false))
				using (var image = ReduceImage(oriImage))
				using (var ms = new MemoryStream()) {
					image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					picture.SetContentWithoutEncryption(ms.ToArray());
					picture.FileSize = ms.Length;
				}
			} catch (Exception ex) {
				picture = oriPicture;
				Log.Error("Compress picture fail", ex);
			}

			// Only a successfully built thumbnail is persisted.
			if (picture != oriPicture) {
				UpdateFile(picture);
			}

			return picture;
		}
		#endregion

		public override IReadOnlyList<EmployeeFileStore> AttachFilesToEntity(
			IEntityWithAttachments<EmployeeFileStore> entity,
			IEntityWithAttachments<EmployeeFileStore> prevVerEntity
		) {
			var ret = base.AttachFilesToEntity(entity, prevVerEntity);
			// The as casts yield null for non-Employee entities, and EditEmployee then returns
			// without doing anything.
			EditEmployee(entity as Employee, prevVerEntity as Employee);
			return ret;
		}

		public void EditEmployee(Employee entity, Employee prevVerEntity) {
			
			if (entity == null) {
				return;
			}

			// Zero means no thumbnail; a null previous version is treated the same.
			var oldThumb = prevVerEntity?.Thumb ?? 0;

			#region Set new thumb	
			var pic = GetPicture(entity);
			if (pic != null) {
				var oriPicture = GetFileBy(pic.FileStore.Id);
				// Falls back to the store already on the file link when the lookup finds nothing;
				// each successful call builds and saves a new compressed store rather than reusing
				// the old one.
				var result = CompressPicture(oriPicture ?? pic.FileStore);
				entity.Thumb = result.Id;
			} else {
				entity.Thumb = 0;
			}
			#endregion

			var newThumb = entity.Thumb;
			var oldThumbExists = oldThumb != 0;
			// Detaches the old thumbnail only when one existed and differs from the new one: old 7
			// and new 9 detaches 7; old 7 and new 0 also detaches 7; old 7 and new 7, or old 0,
			// leaves everything alone.
			if (newThumb != 0 && oldThumbExists && newThumb == oldThumb) {
				return;
			}
			if (!oldThumbExists) {
				return;
			}
			var previousPicture = GetFileBy(oldThumb);
			if (previousPicture == null) {
				return;
			}
			previousPicture.IsDraft = true;
			DetachFile(previousPicture);
		}

		public EmployeeFileStore GetAttachedPicture(EmployeeVM entity) {
			var files = entity?.Files;
			// The view-model lookup also requires a non-null Type, and an empty or null file list
			// returns null directly.
			if (files == null || files.Count <= 0) {
				return null;
			}

			return files.FirstOrDefault(
				f =>
					f.FileStore?.Role != null
					&& string.CompareOrdinal(f.FileStore.Role.Code, "PHOTO") == 0
					&& f.FileStore.Type != null
					&& string.CompareOrdinal(f.FileStore.Type.Name, "PICTURE") == 0
			);
		}
		
	}
}
