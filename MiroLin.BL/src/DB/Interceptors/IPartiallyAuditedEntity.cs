namespace MiroLin.BL.DB.Interceptors
{
	/// <summary>
	/// Entity in which some properties are excluded from auditing.
	/// </summary>
	public interface IPartiallyAuditedEntity : IEntity
	{
		bool IsOnlyAuditExcludedPropertiesDirty();

		/// <summary>
		/// При создании не попадает в AuditFSTORE запись ,не смотря на
		/// AuditTable(AuditTableAttribute.IsAuditFSTOREContentExcluded), пример: <see cref="MiroLin.BL.DocLine"/>
		/// </summary>
		/// <returns></returns>
		bool IsAuditFSTOREContentExcludedAtCreation();

		/// <summary>
		/// Receives the state arrays as index-aligned arrays: currentState[i] and previousState[i]
		/// belong to propertyNames[i].
		/// </summary>
		void SetOnlyAuditExcludedPropertiesDirty(object[] currentState, object[] previousState,
			string[] propertyNames);
	}
}
