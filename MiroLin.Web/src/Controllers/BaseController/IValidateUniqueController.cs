using System.Web.Mvc;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// Takes no parameters, so the values to check come from the request.
	/// </summary>
	public interface IValidateUniqueController
	{
		/// <summary>
		/// Валидация уникальности записи на клиенте
		/// </summary>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult ValidateUnique();
	}
}
