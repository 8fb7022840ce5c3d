/*
 * Comment actions keyed by an entity id of type TId; delete and update pick the comment by its
 * long data argument.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.BaseController
{
	public interface IBaseCommentsController<in TId> where TId : IEquatable<TId>
	{
		ActionResult GetComments( TId id );
		ActionResult AddComment( TId id, string message );
		ActionResult DeleteComment( TId id, long data );
		ActionResult UpdateComment( TId id, long data, string message );
	}
}
