/*
 * Holds display settings and the file list for an attachment section; the constructor defaults to
 * encrypted files, a visible toggle bar and "Id" as the property holding each file's identifier.
 */
using System.Collections.Generic;

namespace MiroLin.Web.Models.AttachmentModel
{
    public class AttachmentModel
    {
        public AttachmentModel()
        {
            FileIdPropertyName = "Id";
            Encrypted = true;
            ShowToggleBar = true;
        }

        public bool SingleFileMode { get; set; }

        public bool Encrypted { get; set; }

        public bool ShowToggleBar { get; set; }

        public string FilePropertyName { get; set; }

        public string FileIdPropertyName { get; set; }

        public bool ViewMode { get; set; }

        public List<AttachmentInfoModel> Files { get; set; }

        public string FileTypeRegExp { get; set; }

        public string AttachmentSectionTitle { get; set; }
    }
}
