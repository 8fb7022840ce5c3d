using System;
using System.Web.Mvc;
using MiroLin.BL.Localization;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// The attributes supply the localized action captions from SR.
	/// </summary>
	public interface IEntityActivableController<in TId> where TId : IEquatable<TId>
	{
		/// <summary>
		/// Активизирует выбранную запись
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		[DisplayEntityName( "Activate", typeof( SR ) )]
		ActionResult ActivateEntity( TId id );

		/// <summary>
		/// Деактивизирует выбранную запись
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		[DisplayEntityName( "Deactivate", typeof( SR ) )]
		ActionResult DeactivateEntity( TId id );
	}
}
