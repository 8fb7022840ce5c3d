/*
 * A scoped Windsor lifestyle that gives each thread its own scope through a ThreadScopeAccessor
 * and disposes that accessor after the base scope.
 */
using Castle.MicroKernel.Lifestyle;

namespace MiroLin.BL.WindsorTools
{
	public class PerThreadLifestyleManager : ScopedLifestyleManager
	{
		private readonly ThreadScopeAccessor _accsr;

		public PerThreadLifestyleManager() : this(new ThreadScopeAccessor())
		{
		}

		public PerThreadLifestyleManager(ThreadScopeAccessor accsr) : base(accsr)
		{
			_accsr = accsr;
		}

		public override void Dispose()
		{
			base.Dispose();
			_accsr?.Dispose();
		}
	}
}
