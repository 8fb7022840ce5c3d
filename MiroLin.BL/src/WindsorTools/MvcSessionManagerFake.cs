/*
 * Session manager that hands out transient storage whatever the context is, and tracks no objects.
 */
using System.Collections;
using System.Linq;

namespace MiroLin.BL.WindsorTools
{
	public class MvcSessionManagerFake : IMvcSessionManager
	{
		public IGenericSessionStore GetStorage()
		{
            return IocContainer.Get<ITransientGenericSessionStorage>();
		}

		public IEnumerable GetTrackedObjects()
		{
			return Enumerable.Empty<object>();
		}
	}
}
