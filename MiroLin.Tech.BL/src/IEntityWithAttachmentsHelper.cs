using MiroLin.Tech.BL.Attachments;
using System.Collections.Generic;

namespace MiroLin.Tech.BL
{
    /// <summary>
    /// Object with common methods to work with with owner's files (AttachedFileStore) 
    /// </summary>
    public interface IEntityWithAttachmentsHelper<TWithAttachment> : IFileAttachmentHelper
        where TWithAttachment : IEntityWithAttachment<AttachedFileStore>
    {
        /// <summary>
        /// Method compares 2 set of entity's files and save new files from "entity"
        /// </summary>
        /// <returns>The links of "prevVerEntity" whose files "entity" no longer has (the caller deletes them)</returns>
        IReadOnlyList<TWithAttachment> AttachFilesToEntity(IEntityWithAttachments<TWithAttachment> entity,
            IEntityWithAttachments<TWithAttachment> prevVerEntity);

        /// <summary>
        /// Removes the given file-store records; the caller decides which files are no longer
        /// referenced by the entity.
        /// </summary>
        void DeleteAttachments(IList<AttachedFileStore> filesToDelete);
    }
}
