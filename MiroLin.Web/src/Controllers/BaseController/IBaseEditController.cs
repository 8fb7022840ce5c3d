using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;


namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// Every editing controller also deletes, since this interface extends IBaseDeleteController.
	/// </summary>
	public interface IBaseEditController<in TId> : IBaseDeleteController<TId> where TId : IEquatable<TId>
	{
		/// <summary>
		/// Редактирует выбранную запись
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult Edit( TId id );

		/// <summary>
		/// Копирует выбранную запись
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult Clone( TId id );

		/// <summary>
		/// Массовое редактирование записей
		/// </summary>
		/// <param name="ids">
		/// The ids.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult ChangeByBatch( TId[] ids );
	}
}
