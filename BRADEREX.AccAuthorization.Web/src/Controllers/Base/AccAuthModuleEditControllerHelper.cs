/*
 * Account-authorization edit controller helper. It passes its four lazily resolved dependencies
 * straight to the base edit helper. For index pages it registers the base scripts and then the
 * "accAuthGrid" grid script.
 */
using System;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.AccAuthorization.Web.Controllers.Base
{
	public class AccAuthModuleEditControllerHelper<TEntity, TVMEntity, TId>: BaseModuleEditControllerHelper<TEntity, TVMEntity, TId>
		where TEntity : class, IEntity<TId>, new()
		where TVMEntity : Entity<TId>, new()
		where TId : IEquatable<TId>
	{
		public AccAuthModuleEditControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage, 
			Lazy<IRepository<TEntity, TId>> repository, Lazy<IViewRepository<TVMEntity, TId>> viewRepository)
			: base(sessionHelper, mvcSessionStorage, repository, viewRepository)
		{
		}

		public override void InitializeScriptsForIndex(ViewDataDictionary viewData)
		{
			base.InitializeScriptsForIndex(viewData);
			// The base call comes first, so the module grid script is added after whatever the
			// base registers in the view data.
			viewData.AddGridScript("accAuthGrid");
		}
	}
}
