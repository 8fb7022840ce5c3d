/*
 * For a controller type T that handles attachments, writes JavaScript constants named
 * window.fileUploadConst into the given StringBuilder. The constants hold the URLs of T's upload,
 * file-delete and draft-delete actions in the given area, built by
 * TypeReflection.GetControllerActionUrl from lambdas that name each action.
 */
using Castle.Windsor;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace MiroLin.Web.Extenders
{
    public static class HtmlExtender<T>
        where T : IEntityWithAttachmentsController
    {
        public static void GetFileUploadJSvaliables(StringBuilder sb, string area, object a)
        {
            JsHelper.AddCsConstants(sb, "window.fileUploadConst", typeof(FileUploadJsVariables), new FileUploadJsVariables(area));
        }

        /// <summary>
        /// Its public fields become the emitted constants, and AddCsConstants receives this type
        /// together with an instance.
        /// </summary>
        private class FileUploadJsVariables
        {
            public string UploadFilesUrl;
            public string DeleteFileUrl;
            public string DeleteDraftFilesUrl;

            public FileUploadJsVariables(string area)
            {
                UploadFilesUrl = TypeReflection.GetControllerActionUrl<T>(c => c.UploadFiles(null, null, null, null), area);
                DeleteFileUrl = TypeReflection.GetControllerActionUrl<T>(c => c.DeleteFile(null, null), area);
                DeleteDraftFilesUrl = TypeReflection.GetControllerActionUrl<T>(c => c.DeleteDraftFiles(null, null), area);
            }
        }
    }
}
