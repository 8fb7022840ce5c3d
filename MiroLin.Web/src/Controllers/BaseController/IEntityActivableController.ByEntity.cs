using System;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>The activation controller of the entities TEntity: the service the container resolves it by.</summary>
	public interface IEntityActivableController<TEntity, in TId> : IEntityActivableController<TId> where TId : IEquatable<TId>
	{
	}
}
