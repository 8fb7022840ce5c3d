/*
 * Contracts for per-type dirty-check tuning and for entities with an integer version.
 */
using System;
using static MiroLin.BL.Extensions.ReflectionHelper;

namespace MiroLin.BL
{
	public interface IDirtyStateCheckTuner
	{
		void Initialize(Type entityType);
	}

	public interface IEntityVersioned : IEntity
	{
		int Ver { get; set; }
	}
}
