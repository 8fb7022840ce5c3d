/*
 * Comment count for one entity, identified by name, class id and id.
 */
namespace ALRIMEX.Web.Main.Models.Comments
{
	using System;

	public interface IBaseCommentsModel
	{
		string EntityName { get; set; }

		Guid ClassId { get; set; }

		Object EntityId { get; set; }

		int CommentsCount { get; set; }
	}

	public interface IBaseCommentsModel<TId> : IBaseCommentsModel where TId : IEquatable<TId>
	{
		/// <summary>
		/// Hides the object-typed EntityId with a typed one, so implementers must supply both.
		/// </summary>
		new TId EntityId { get; set; }
	}
}
