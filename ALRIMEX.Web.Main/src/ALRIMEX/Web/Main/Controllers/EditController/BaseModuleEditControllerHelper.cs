/*
 * Generic edit-controller helper that adds no behaviour of its own. The constructor passes the
 * lazily resolved session helper, MVC session storage, repository and view repository straight to
 * the base helper.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Web.ViewModels;
using System;

namespace ALRIMEX.Web.Main.Controllers.EditController
{
  public class BaseModuleEditControllerHelper<TEntity, TVMEntity, TId> : BaseEditControllerHelper<TEntity, TVMEntity, TId>
    where TEntity: class, IEntity<TId>, new()
    where TVMEntity : Entity<TId>, new()
    where TId : IEquatable<TId>
  {
    public BaseModuleEditControllerHelper([NotNull] Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage,  Lazy<IRepository<TEntity, TId>> repository, Lazy<IViewRepository<TVMEntity, TId>> viewRepository) : base(sessionHelper, mvcSessionStorage, repository, viewRepository)
    {
    }

  }
}
