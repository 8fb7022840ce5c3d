using System.Web;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web.ViewModelConfiguration
{
	/// <summary>
	/// Sets how configurations are merged when several apply.
	/// </summary>
	public enum ViewModelInheritanceType
	{
		/// <summary>
		/// Первый приоритетней
		/// </summary>
		FirstWinUnion,
		/// <summary>
		/// Последний приоритетней
		/// </summary>
		LastWinUnion,
		/// <summary>
		/// Заменяет
		/// </summary>
		Final
	}
}
