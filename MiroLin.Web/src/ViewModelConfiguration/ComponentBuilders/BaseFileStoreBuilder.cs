/*
 * Builds attachment view models for a file property that an MVC view renders. The property's
 * metadata is looked up lazily from the helper's view data by PropertyName and cached, unless a
 * derived builder presets _modelMetadata. Every other member reads the model through that
 * metadata. Derived builders call GetAttachmentsModel or the protected GetAttachmentModel to turn
 * one file or a collection of files into AttachmentInfoModel entries wrapped in an
 * AttachmentModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL;
using MiroLin.Web.Models.AttachmentModel;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
	public class BaseFileStoreBuilder
	{
		protected ModelMetadata _modelMetadata;
		private AttachedFileStore _model;

		protected HtmlHelper HtmlHelper { get; set; }

		public bool Editable { get; set; }

		protected BaseFileStoreBuilder()
		{
		}

		public BaseFileStoreBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
		{
			HtmlHelper = helper;
			Editable = isForEdit;
			PropertyName = propertyName;
		}

		protected string PropertyName { get; set; }

		protected ModelMetadata ModelMetadata
		{
			// The first lookup is cached, but a null result is looked up again on the next read.
			get { return (_modelMetadata = _modelMetadata ?? HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName)); }
		}

		protected AttachedFileStore Model
		{
			get
			{
				if (_model == null && ModelMetadata != null)
				{
					_model = ModelMetadata.Model as AttachedFileStore;
				}

				return _model;
			}
		}

		public AttachmentInfoModel GetAttachmentInfoModel(IEntityWithAttachment<AttachedFileStore> file)
		{
			if (file == null)
			{
				throw new ArgumentNullException("file");
			}

			return new AttachmentInfoModel
			{
				FileName = file.FileStore.Name,
				FileSize = file.FileStore.FileSize,
				FileId = file.FileStore.Id,
				FileLinkId = HtmlHelper.ViewData["SetFileLinkId"] != null ? file.GetEntityId<long>() : 0,
				Description = file.FileStore.Description
			};
		}

		protected AttachmentModel GetAttachmentModel(bool singleFileMode, List<AttachmentInfoModel> attachements, string fileTypeRegExp = null, string title = null, bool showToggleBar = true, bool encrypted = true)
		{
			var attachmentModel = new AttachmentModel
			{
				SingleFileMode = singleFileMode,
				FilePropertyName = PropertyName ?? "Entity." + this.ModelMetadata.PropertyName,
				ViewMode = !Editable,
				Files = attachements,
				FileTypeRegExp = fileTypeRegExp,
				AttachmentSectionTitle = title,
				ShowToggleBar = showToggleBar,
				Encrypted = encrypted
			};

			// Multi-file models also name each entry's id field as "File.Id".
			if (!singleFileMode)
			{
				attachmentModel.FileIdPropertyName = "File.Id";
			}

			return attachmentModel;
		}

		internal bool TryGetAttachmentInfoModel(out AttachmentInfoModel model)
		{
			model = null;
			var file = ModelMetadata.Model as AttachedFileStore;
			if (file == null)
			{
				return false;
			}

			model = new AttachmentInfoModel()
			{
				FileName = file.Name,
				FileSize = file.FileSize,
				FileId = file.Id,
				FileLinkId = HtmlHelper.ViewData["SetFileLinkId"] != null ? file.GetEntityId<long>() : 0,
				Description = file.Description
			};

			return true;
		}

		public virtual AttachmentModel GetAttachmentsModel()
		{
			var attachements = new List<AttachmentInfoModel>();

			// A model that isn't a collection yields an empty list. Each element must be an
			// IEntityWithAttachment<AttachedFileStore>, or the foreach cast throws
			// InvalidCastException; a null element makes GetAttachmentInfoModel throw.
			if (ModelMetadata.Model is IEnumerable)
			{
				foreach (IEntityWithAttachment<AttachedFileStore> file in ModelMetadata.Model as IEnumerable)
				{
					attachements.Add(GetAttachmentInfoModel(file));
				}
			}

			return GetAttachmentModel(false, attachements);
		}
	}
}
