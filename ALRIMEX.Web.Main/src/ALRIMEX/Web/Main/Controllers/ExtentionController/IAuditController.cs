namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	using System.Web.Mvc;

	/// <summary>
	/// Audit endpoints for one entity type. viewId tells the action which view made the call.
	/// </summary>
	public interface IAuditController<TId> where TId : System.IEquatable<TId>
	{
		/// <summary>Аудит</summary>
		/// <param name="ids">Ids сущностей c точки входа</param>
		/// <param name="viewId">Индентификатор вида для которого происходит вызов контроллера</param>
		/// <returns>Аудит</returns>
		ActionResult Audit(TId[] ids, string viewId);

		/// <summary>
		/// Аудит удаленных сущностей
		/// </summary>
		/// <param name="viewId">Идентификатор вида для которого происходит вызов контроллера</param>
		/// <returns>Аудит удаленных сущностей</returns>
		ActionResult DeletedAudit(string viewId);

		/// <summary>
		/// ids is passed as a single string (the audit grid's "1,2,"), not as a TId array like Audit, so the
		/// implementation has to split and parse it; viewSettingsId is the grid's view.
		/// </summary>
		ActionResult _RevisionsList(string ids, string viewSettingsId);

		/// <summary>
		/// Список удаленных ревизий
		/// </summary>
		/// <param name="viewId">Идентификатор вида для которого просходит вызов контроллера</param>
		/// <param name="page">page</param>
		/// <param name="pageSize">pageSize</param>
		/// <returns>Список удаленных ревизий</returns>
		ActionResult _DeletedRevisionsList(string viewId, int page, int pageSize);

		/// <summary>
		/// Список ревизий для иерархии над ТИ
		/// </summary>
		/// <param name="id">id Исходного ТИ</param>
		/// <param name="page">page</param>
		/// <param name="pageSize">pageSize</param>
		/// <returns>Список ревизий для иерархии над ТИ</returns>
		ActionResult _RevisionsForAuditHierarchy(TId id, int page, int pageSize);

		/// <summary>
		/// Детали по ревизии
		/// </summary>
		/// <param name="id">Id объекта</param>
		/// <param name="revisionId">RevisionId</param>
		/// <param name="revNumber">Номер ревизии</param>
		/// <param name="isSourceRevision"> ревизия источника</param>
		/// <returns>Детали по ревизии</returns>
		ActionResult RevisionDetails(TId id, int revisionId, int revNumber, bool isSourceRevision = false);
	}
}
