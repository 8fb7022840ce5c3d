using MiroLin.BL.Validation;
using MiroLin.BL.XEye;

namespace MiroLin.BL
{
	/// <summary>
	/// Entity с предупреждениями и инфо
	/// </summary>
	public class EntityWithWarnAndXEye<TId> :
		EntityVersioned<TId>,
		IEntityWithWarnAndXEye
		where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// Set when the record carries validation warnings.
		/// </summary>
		public virtual bool HasWarnings { set; get; }

		public virtual XEyeState XEyeState { set; get; }
	}
}
