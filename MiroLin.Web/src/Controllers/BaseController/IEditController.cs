using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.BatchUpdate;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// Creates, saves and batch-edits entities wrapped together with their extenders, and also
	/// validates uniqueness.
	/// </summary>
	public interface IEditController<T, TId> : IBaseEditController<TId>, IValidateUniqueController
		where T : class, IEntity<TId>
		where TId : IEquatable<TId>
	{
		/// <summary>
		/// Creates the specified entity.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <returns></returns>
		ActionResult Create(EntityWithExtenders<T,TId> entity);

		/// <summary>
		/// Create and open current entity for editing
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <returns></returns>
		ActionResult SaveAndEdit(EntityWithExtenders<T,TId> entity);

		/// <summary>
		/// Создает новую запись на основе текущей
		/// </summary> 
		/// <param name="entity">
		/// The entity.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult SaveAndNew(EntityWithExtenders<T,TId> entity);

		/// <summary>
		/// Сохраняет текущую запись и открывет карточку с клоном записи
		/// </summary>
		/// <param name="entity">
		/// The entity.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult SaveAndClone(EntityWithExtenders<T,TId> entity);

		/// <summary>
		/// Изменяет все или несколько записей для поля Вид массового изменения = SetValue
		/// </summary>
		/// <param name="entity">Entity, из которой берутся копии для каждой записи для массового редактирования</param>
		/// <param name="model">Описание массового редактирования</param>
		/// <returns></returns>
		ActionResult ChangeByBatchConfirm(EntityWithExtenders<T, TId> entity, BatchUpdateModel<TId> model);
	}
}
