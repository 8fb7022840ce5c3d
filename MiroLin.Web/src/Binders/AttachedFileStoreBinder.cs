/*
 * Turns a posted file into an AttachedFileStore when the request carries a non-empty file under
 * the model's name, reading the whole upload into memory. Otherwise binding is handed to
 * BaseConfigurableModelBinder.
 */
using System;
using MiroLin.Tools.ExtensionClasses;
using System.Web.Mvc;
using System.IO;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;

namespace MiroLin.Web.Binders
{
	public class AttachedFileStoreBinder : DefaultModelBinder
	{
		public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			if (controllerContext == null) throw new ArgumentNullException("controllerContext");

			if (bindingContext == null) throw new ArgumentNullException("bindingContext");

			var file = controllerContext.HttpContext.Request.Files[bindingContext.ModelName];

			if (file != null && file.ContentLength > 0) {
				var attachedFileStore = new AttachedFileStore {
					AttacheDateTime = DateTimeHelper.UtcNow,
					IsDraft = false,
					Type = new AttachmentType(),
					Name = Path.GetFileName(string.Join("_", file.FileName.Split(Path.GetInvalidFileNameChars()))),
					FileSize = file.ContentLength,
					IsEncrypted = false,
				};
				// The buffer is sized to ContentLength, and ReadFully fills it from the input
				// stream.
				var fileContent = new byte[file.ContentLength];
				file.InputStream.ReadFully(fileContent);
				attachedFileStore.SetContent(fileContent);
				return attachedFileStore;
			}

			return new BaseConfigurableModelBinder().BindModel(controllerContext, bindingContext);
		}
	}
}
