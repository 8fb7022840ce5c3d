/*
 * Registers entity clones as shadow copies, restores entities, and records mappings between
 * shadow-copy details and entity detail ids.
 */
using System;
using MiroLin.BL.Security;

namespace MiroLin.BL.ShadowCopy
{
	public interface IShadowCopyManager
	{
		void Restore(object entity);
		void Restore(object entity, Type entityType);

		void RegisterShadowCopy(IEntity entityClone);
		bool IsRegisteredToSaveAsShadowCopy(object obj);
		
		void AddDetailCorrespondance(object entityDetailId, object shadowCopyDetail);

		/// <summary>
		/// Try-style lookup: the bool result says whether obj counts as a shadow-copy detail, and
		/// the detail id comes back through entityDetailId.
		/// </summary>
		bool IsShadowCopyDetail(object obj, out object entityDetailId);
		void SaveCorrespondance(string shadowCopyDetailId, string entityDetailId, Type type);

		object GetCorrespondanceId(object shadowCopyDetailId, Type detailType);
	}
}
