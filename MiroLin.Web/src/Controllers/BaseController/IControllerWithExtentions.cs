using System.Collections;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// The extensions are returned untyped, so callers must cast them.
	/// </summary>
	public interface IControllerWithExtentions
	{
		/// <summary>
		/// Получение списка расширений
		/// </summary>
		/// <returns></returns>
		IEnumerable GetExtentions();
	}
}
