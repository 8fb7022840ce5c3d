namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	using System.Web.Mvc;

	using MiroLin.Web.Controllers.BaseController;
	using ALRIMEX.Web.Main.Models.Comments;

	/// <summary>
	/// Extends the base comments contract with single-record and bulk operations.
	/// </summary>
	public interface ICommentsController<TId> : IBaseCommentsController<TId>
		where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// Returns only the most recent comment for one entity id.
		/// </summary>
		ActionResult GetLastComment(TId id);

		/// <summary>
		/// Обновление множества комментариев
		/// </summary>
		/// <param name="data">Комментарии</param>
		/// <param name="message">Комментарий</param>
		/// <returns>Множества обновленных комментариев</returns>
		ActionResult UpdateMultipleComments(MultipleCommentDTO[] data, string message);

		/// <summary>
		/// Удаление множества комментариев
		/// </summary>
		/// <param name="data">Комментарии</param>
		/// <returns>Множества обновленных комментариев</returns>
		ActionResult DeleteMultipleComments(MultipleCommentDTO[] data);

		/// <summary>Очистить комментарии для набора ИД-шников</summary>
		/// <param name="ids">ИД-шники</param>
		/// <returns>Результат</returns>
		ActionResult ClearAllComments(TId[] ids);
	}
}
