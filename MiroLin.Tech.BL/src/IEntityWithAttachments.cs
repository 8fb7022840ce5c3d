using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.Attachments;

namespace MiroLin.Tech.BL
{
    /// <summary>
    /// Id and path suffix that identify a saved projection setting for an entity.
    /// </summary>
    public interface IBaseEntityProjectionSetting
    {
        string EntityPathSuffix { get; }
        long Id { get; }
    }

    /// <inheritdoc cref="IEntityWithAttachmentsHelper{T}"/>
	public interface IEntityWithAttachments<T> where T : IEntityWithAttachment<AttachedFileStore>
	{
		/// <summary>
		/// Каждый сущности с вложениями был добавлен новое не мапплируемое свойство Files, где хранятся все связи в с файловым хранилищем
		/// </summary>
		ISet<T> Files { get; set; }
	}

 
}
