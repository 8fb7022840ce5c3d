namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	using System.Web.Mvc;

	/// <summary>
	/// Status and active-process queries for entities, keyed by TId.
	/// </summary>
	public interface IXEyesController<TId> where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// Получить имя активного процесса по id сущности
		/// </summary>
		/// <param name="id">id сущности</param>
		/// <returns>Информацию о том есть ли активный процесс у сущности с данным id и его имя</returns>
		ActionResult GetActiveProcessDescription(TId id);

		/// <summary>
		/// Получить последние статусы по идентификаторам сущностей
		/// </summary>
		/// <param name="ids">Идентификаторы сущностей</param>
		/// <returns>Последние статусы по идентификаторам сущностей</returns>
		ActionResult GetLastXEyeStatuses(TId[] ids);
	}
}
