namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	using System.Web.Mvc;

	/// <summary>
	/// Gives access to warnings attached to an entity.
	/// </summary>
	public interface IWarningsController<TId> where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// получить последнее предупреждение
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult GetLastWarning(TId id);
	}
}
