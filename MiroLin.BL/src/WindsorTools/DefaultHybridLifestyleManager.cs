/*
 * Builds Windsor lifestyles that combine two inner lifestyle managers. HybridLifestyleManager
 * creates both inner managers itself through new(), and passes Init, Release and Dispose to both.
 * DefaultHybridLifestyleManager adds the choice: on every Resolve it checks ConditionForFirst and
 * uses the first lifestyle when that is true, otherwise the second one. The condition is checked
 * again on each call, so one component can come from either lifestyle depending on the context at
 * that moment.
 */
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Lifestyle;

namespace MiroLin.BL.WindsorTools
{
    public abstract class HybridLifestyleManager<TM1, TM2> : AbstractLifestyleManager
		where TM1 : ILifestyleManager, new()
		where TM2 : ILifestyleManager, new()
	{
		protected TM1 _lifestyle1 { get; } = new TM1();
		protected TM2 _lifestyle2 { get; } = new TM2();
		public override void Init(IComponentActivator componentActivator, IKernel kernel, ComponentModel model)
		{
			// Both inner managers must be initialized, because either one may serve a later
			// Resolve.
			_lifestyle1.Init(componentActivator, kernel, model);
			_lifestyle2.Init(componentActivator, kernel, model);
		}

		public abstract override object Resolve(CreationContext context, IReleasePolicy releasePolicy);

        public override bool Release(object instance)
		{
			// Both releases run before the results are combined. The hybrid does not record which
			// lifestyle made an instance, so it asks both and returns true if either released it.
			var lf1Releaze = _lifestyle1.Release(instance);
			var lf2Releaze = _lifestyle2.Release(instance);
			return lf1Releaze || lf2Releaze;
		}

		public override void Dispose()
		{
			_lifestyle1.Dispose();
			_lifestyle2.Dispose();
		}
	}

	/// <summary>
	/// Subclasses supply only ConditionForFirst; the two lifestyle types are fixed by the type
	/// arguments.
	/// </summary>
	public abstract class DefaultHybridLifestyleManager<TM1, TM2> : HybridLifestyleManager<TM1, TM2> where TM1 : ILifestyleManager, new() where TM2 : ILifestyleManager, new()
	{
		/// <summary>Returns TRUE when the first lifestyle has to be used, otherwise the second one is used</summary>
		protected abstract bool ConditionForFirst();

		public override object Resolve(CreationContext context, IReleasePolicy releasePolicy)
		{
			if (!ConditionForFirst()) return _lifestyle2.Resolve(context, releasePolicy);
			return _lifestyle1.Resolve(context, releasePolicy);
		}
	}
}
