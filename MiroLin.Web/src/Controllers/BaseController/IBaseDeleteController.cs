using System;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// The id type must be equatable, and it is contravariant so that a more general key type can
	/// be supplied.
	/// </summary>
	public interface IBaseDeleteController<in TId> where TId : IEquatable<TId>
	{
		/// <summary>
		/// Удаляет выделенную запись
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult DeleteSingle( TId id );
	}
}
